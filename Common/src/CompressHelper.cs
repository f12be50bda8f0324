/*
 * Converts strings or byte arrays to and from raw Deflate-compressed bytes using the Ionic.Zlib
 * DeflateStream, with UTF-8 as the text encoding. The string methods only encode or decode text
 * and pass the work to the byte methods, so DecompressString reverses CompressString. Each byte
 * method copies between two memory streams through a 1024-byte buffer.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Ionic.Zlib;

namespace Common
{
    public static class CompressHelper
    {
        public static Byte[] CompressString(String str)
        {
            return CompressBytes(Encoding.UTF8.GetBytes(str));
        }

        public static Byte[] CompressBytes(byte[] str)
        {
            MemoryStream source = new MemoryStream(str);
            source.Position = 0;
            MemoryStream destination = new MemoryStream();
            // The leaveOpen argument true keeps destination usable after the compression stream is
            // disposed, and the using block must end before ToArray so the final compressed block
            // is flushed into destination.
            using (DeflateStream compressionStream = new DeflateStream(destination, CompressionMode.Compress, true))
            {
                byte[] buffer = new byte[1024];
                int bytesRead;
                while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    compressionStream.Write(buffer, 0, bytesRead);
                }
            }
            return destination.ToArray();
        }

        public static string DecompressString(Byte[] str)
        {
            return Encoding.UTF8.GetString(DecompressBytes(str));
        }

        public static Byte[] DecompressBytes(byte[] str)
        {
            MemoryStream source = new MemoryStream(str);
            source.Position = 0;
            MemoryStream destination = new MemoryStream();
            // Here the Deflate stream wraps the input rather than the output, and the loop copies
            // the inflated chunks into destination until Read returns 0.
            using (DeflateStream decompressionStream = new DeflateStream(source, CompressionMode.Decompress, true))
            {
                byte[] buffer = new byte[1024];
                int bytesRead;
                while ((bytesRead = decompressionStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    destination.Write(buffer, 0, bytesRead);
                }
            }
            return destination.ToArray();
        }
    }
}
