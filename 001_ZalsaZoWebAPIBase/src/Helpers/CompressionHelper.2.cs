/*
 * Compresses and decompresses byte arrays with raw Deflate, using in-memory streams throughout.
 * Null input returns null in both directions. The output of DeflateByte is the input UnDeflateByte
 * expects.
 */
using System.IO;
using System.IO.Compression;

namespace ZalsaZo.WebAPI.Base.Helpers
{
    /// <summary>
    /// Deflate compression helpers for byte arrays
    /// </summary>
    public class CompressionHelper
    {
        #region Compression Helpers

        /// <summary>
        /// Return a Byte[] of the Compressed Input
        /// </summary>
        public static byte[] DeflateByte(byte[] str)
        {
            if (str == null)
            {
                return null;
            }
            using (MemoryStream output = new MemoryStream())
            {
                using (DeflateStream gzip =
                  new DeflateStream(output, CompressionMode.Compress))
                {
                    gzip.Write(str, 0, str.Length);
                }

                // This runs after the inner using block has disposed the DeflateStream, which
                // writes its final compressed block. ToArray still works on the closed
                // MemoryStream.
                return output.ToArray();
            }
        }
        /// <summary>
        /// Return a decompressed Byte[] of Input
        /// </summary>
        public static byte[] UnDeflateByte(byte[] str)
        {
            if (str == null)
            {
                return null;
            }
            using (MemoryStream output = new MemoryStream())
            {
                MemoryStream ms = new MemoryStream(str);
                using (DeflateStream gzip =
                  new DeflateStream(ms, CompressionMode.Decompress))
                {
                    // Reads until the end of the Deflate data. Input that is not valid Deflate
                    // data throws here.
                    gzip.CopyTo(output);
                    gzip.Close();
                    output.Position = 0;
                }

                return output.ToArray();
            }
        }

        #endregion
    }
}
