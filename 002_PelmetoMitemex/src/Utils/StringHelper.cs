using Pelmeto.Extensions;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.Utils
{
    public static class StringHelper
    {
        public static string FirstLetterToUpper(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            return char.ToUpper(str[0]) + str.Substring(1);
        }

        /// <summary>
        /// True when there is no image or only the default poster.
        /// </summary>
        public static bool IsDefaultImage(this string imageUrl)
        {
            return string.IsNullOrEmpty(imageUrl) || imageUrl.EndsWith(GeneralConstants.DefaultPosterImageLocation);
        }

        /// <summary>
        /// Links to a movie or an event carry its id in the movieId or eventId query parameter.
        /// </summary>
        public static bool ContainsMovieIdParameter(this string url)
        {
            return !string.IsNullOrEmpty(url.GetMovieIdParameter());
        }

        public static string GetMovieIdParameter(this string url)
        {
            return url.GetQueryParameterValue("movieId");
        }

        public static bool ContainsEventIdParameter(this string url)
        {
            return !string.IsNullOrEmpty(url.GetEventIdParameter());
        }

        public static string GetEventIdParameter(this string url)
        {
            return url.GetQueryParameterValue("eventId");
        }
    }
}
