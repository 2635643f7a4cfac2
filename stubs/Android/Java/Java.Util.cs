// Stand-in for Mono.Android's java.util binding (Java.Util, Java.Util.Regex): only the members the app calls.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Android.Runtime;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country) { Language = (language ?? "").ToLowerInvariant(); Country = (country ?? "").ToUpperInvariant(); }
        public string Language { get; }
        public string Country { get; }
        public static Locale Default { get; set; } = FromCulture(CultureInfo.CurrentCulture);
        public static Locale FromCulture(CultureInfo c)
        {
            var parts = (c?.Name ?? "").Split('-');
            return new Locale(parts.Length > 0 && parts[0].Length > 0 ? parts[0] : "en", parts.Length > 1 ? parts[1] : "");
        }
        public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
        public override bool Equals(object obj) => obj is Locale l && l.Language == Language && l.Country == Country;
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public class Date : Java.Lang.Object, Java.Lang.IComparable
    {
        public Date() { Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        public Date(long date) { Time = date; }
        /// <summary>Milliseconds since the epoch.</summary>
        public long Time { get; set; }
        public bool Before(Date when) => Time < when.Time;
        /// <summary>
        /// A null or non-Date compares as time 0 here; Java's Date.compareTo throws on null.
        /// </summary>
        public int CompareTo(Java.Lang.Object another) => Time.CompareTo((another as Date)?.Time ?? 0);
        public override bool Equals(object obj) => obj is Date d && d.Time == Time;
        public override int GetHashCode() => Time.GetHashCode();
        /// <summary>
        /// The .NET "zzz" prints the offset, as +02:00, where Java's toString prints the zone's
        /// short name.
        /// </summary>
        public override string ToString() => DateTimeOffset.FromUnixTimeMilliseconds(Time).ToLocalTime().ToString("ddd MMM dd HH:mm:ss zzz yyyy", CultureInfo.InvariantCulture);
    }

    public enum CalendarField
    {
        Era = 0, Year = 1, Month = 2, WeekOfYear = 3, WeekOfMonth = 4, DayOfMonth = 5, DayOfYear = 6, DayOfWeek = 7, AmPm = 9, Hour = 10,
        HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14,
    }

    /// <summary>A Gregorian calendar in local time (months 0-based, as Java's).</summary>
    public class Calendar : Java.Lang.Object
    {
        DateTime value;
        protected Calendar() { value = DateTime.Now; }
        public static Calendar Instance => new Calendar();
        public Date Time
        {
            get => new Date(new DateTimeOffset(value).ToUnixTimeMilliseconds());
            set => this.value = DateTimeOffset.FromUnixTimeMilliseconds(value.Time).LocalDateTime;
        }
        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Era: return 1;
                case CalendarField.Year: return value.Year;
                case CalendarField.Month: return value.Month - 1;
                case CalendarField.DayOfMonth: return value.Day;
                case CalendarField.DayOfYear: return value.DayOfYear;
                case CalendarField.DayOfWeek: return (int)value.DayOfWeek + 1;
                case CalendarField.WeekOfYear: return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(value, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case CalendarField.AmPm: return value.Hour < 12 ? 0 : 1;
                case CalendarField.Hour: return value.Hour % 12;
                case CalendarField.HourOfDay: return value.Hour;
                case CalendarField.Minute: return value.Minute;
                case CalendarField.Second: return value.Second;
                case CalendarField.Millisecond: return value.Millisecond;
                // WeekOfMonth and the other unlisted fields give 0 here; Java computes
                // WEEK_OF_MONTH.
                default: return 0;
            }
        }
        public void Add(CalendarField field, int amount)
        {
            switch (field)
            {
                case CalendarField.Year: value = value.AddYears(amount); break;
                case CalendarField.Month: value = value.AddMonths(amount); break;
                case CalendarField.WeekOfYear: case CalendarField.WeekOfMonth: value = value.AddDays(7 * amount); break;
                case CalendarField.DayOfMonth: case CalendarField.DayOfYear: case CalendarField.DayOfWeek: value = value.AddDays(amount); break;
                case CalendarField.Hour: case CalendarField.HourOfDay: value = value.AddHours(amount); break;
                case CalendarField.Minute: value = value.AddMinutes(amount); break;
                case CalendarField.Second: value = value.AddSeconds(amount); break;
                case CalendarField.Millisecond: value = value.AddMilliseconds(amount); break;
            }
        }
    }
}

namespace Java.Util.Regex
{
    public sealed class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        Pattern(string pattern, RegexOptions options) { PatternString = pattern; regex = new System.Text.RegularExpressions.Regex(pattern, options); }
        public string PatternString { get; }
        /// <summary>
        /// An invalid pattern throws .NET's ArgumentException rather than Java's
        /// PatternSyntaxException, and .NET regex syntax applies.
        /// </summary>
        public static Pattern Compile(string regex) => new Pattern(regex, RegexOptions.None);
        /// <summary>
        /// A null input becomes an empty string; Java's Pattern.matcher throws
        /// NullPointerException.
        /// </summary>
        public Matcher Matcher(string input) => new Matcher(regex, input ?? "");
        public override string ToString() => PatternString;
    }

    public sealed class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        readonly string input;
        Match current;
        internal Matcher(System.Text.RegularExpressions.Regex regex, string input) { this.regex = regex; this.input = input; }
        /// <summary>True when the whole input matches.</summary>
        public bool Matches()
        {
            // In .NET "$" also matches before a final newline, so "ab\n" fully matches "ab" here,
            // unlike Java's matches().
            var m = new System.Text.RegularExpressions.Regex("^(?:" + regex + ")$", regex.Options).Match(input);
            if (m.Success) current = m;
            return m.Success;
        }
    }
}
