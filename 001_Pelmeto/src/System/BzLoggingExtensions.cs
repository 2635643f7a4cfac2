namespace System
{
    /// <summary>
    /// The levels a log line can be tagged with.
    /// </summary>
    public enum BzLogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR
    }

    /// <summary>
    /// BzLogging's calls in extension form, e.g. ex.SendException() and value.Log("TAG").
    /// </summary>
    public static class BzLoggingExtensions
    {
        public static void SendException(this Exception ex, string addedMessage = "")
        {
            BzLogging.SendException(ex, addedMessage);
        }

        public static void Log(this object log, string tag = "DEBUG", bool live = false, bool save = false)
        {
            BzLogging.Log(log, tag, live, save);
        }
    }

    public static class TextConversionExtensions
    {
        /// <summary>
        /// "1" and "true" (any case) are true; anything else, null included, is false.
        /// </summary>
        public static bool ToBool(this string str)
        {
            return str == "1" || string.Equals(str, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
