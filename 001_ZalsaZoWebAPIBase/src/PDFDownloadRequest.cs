namespace ZalsaZo.WebAPI.Base
{
    /// <summary>
    /// Model that is sent as request to download document PDFs
    /// </summary>
    public class PDFDownloadRequest
    {
        /// <summary>
        /// For encryption and decryption of PDFs
        /// </summary>
        public string Password { get; set; }
    }
}
