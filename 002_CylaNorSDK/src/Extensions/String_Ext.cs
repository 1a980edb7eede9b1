using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace CylaNor.SDK.Extensions
{
    /// <summary>
    /// Extends the functionality of a string.
    /// </summary>
    public static class String_Ext
    {
        /// <summary>
        /// Compresses the text (UTF-8, GZip) into a Base64 string.
        /// </summary>
        public static string Compress(this string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Gives back the text that Compress made.
        /// </summary>
        public static string Decompress(this string compressedText)
        {
            using (MemoryStream input = new MemoryStream(Convert.FromBase64String(compressedText)))
            using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
