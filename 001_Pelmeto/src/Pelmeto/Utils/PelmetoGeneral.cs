using System.Text.RegularExpressions;

namespace Pelmeto.Utils
{
    public static class PelmetoGeneral
    {
        static readonly Regex _emailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>
        /// One "@" with a name before it and a domain with a dot after it, no spaces.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && _emailRegex.IsMatch(email.Trim());
        }
    }
}
