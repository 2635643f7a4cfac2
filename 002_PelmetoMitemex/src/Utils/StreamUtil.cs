using System.IO;

namespace Pelmeto.Mitemex.Utils
{
    public static class StreamUtil
    {
        /// <summary>
        /// Reads the stream to its end.
        /// </summary>
        public static byte[] ConvertByteArray(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
