namespace ZalsaZo.WebAPI.Base
{
    /// <summary>
    /// Model that is sent as request to send document emails 
    /// </summary>
    public class EmailRequest
    {
        /// <summary>
        /// Backing I.D.s of Documents to be sent
        /// </summary>
        public int[] DocumentIDs { get; set; }
        /// <summary>
        /// Recipient name
        /// </summary>
        public string To { get; set; }
        /// <summary>
        /// Subject of email
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Type of request
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// For encryption and decryption of PDFs
        /// </summary>
        public string Password { get; set; }
    }
}
