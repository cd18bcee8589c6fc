// Stand-in for the Yeast package (not served here): the yeast id encoding used for the
// Socket.IO "t" query value.
namespace Yeast
{
    public static class Yeast
    {
        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz-_";

        /// <summary>
        /// Writes the value in base 64 over 0-9A-Za-z-_, most significant digit first.
        /// </summary>
        public static string Encode(long value)
        {
            string encoded = string.Empty;
            do
            {
                encoded = Alphabet[(int)(value % 64)] + encoded;
                value /= 64;
            } while (value > 0);
            return encoded;
        }
    }
}
