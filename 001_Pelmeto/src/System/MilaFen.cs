/*
 * Collects general helpers and two base classes. The extension methods strip or wrap HTML, put a
 * timeout on tasks, replace items in sequences, convert bool to int and double to string with the
 * current culture, and map or filter sequences. BzLogging turns log calls and exceptions into text
 * that it raises through its LogEvent event and hands to an optional reporter. BaseServiceAccess
 * needs InitService before any request. Each PerformRequest then builds headers, fetching and
 * caching an OAuth client-credentials token when NeedsAccessToken is true, and passes the call to
 * the service object. BaseDatabaseRepository maps rows from a shared database through a caller's
 * factory, and the two table classes describe key/value SQLite tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace System
{
    public static class StringExtensions
    {
        /// <summary>
        /// One shared compiled pattern. The lazy ".*?" matches from each '&lt;' to the nearest
        /// '&gt;', so a tag ends at its first closing bracket.
        /// </summary>
        static System.Text.RegularExpressions.Regex _htmlRegex = new System.Text.RegularExpressions.Regex("<.*?>");

        public static string ClearHTMLTags(this string str)
        {
            // For example, "a<b>c</b>" becomes "ac". A null string makes Regex.Replace throw
            // ArgumentNullException.
            return _htmlRegex.Replace(str, string.Empty);
        }

        public static string SetAsHTMLBody(this string str)
        {
            // For example, "x" becomes "<html><head></head>x</html>". The text is appended as it
            // is, with no escaping.
            string bodytag = "<html><head></head>";
            str = bodytag + str;
            str += "</html>";
            return str;
        }
    }

    public static class SOExtensions
    {
        public static System.Threading.Tasks.Task<T> WithTimeout<T>(this System.Threading.Tasks.Task<T> task, int duration = 15000)
        {
            // Runs the wait on a pool thread, which stays blocked for up to the full duration. The
            // duration is in milliseconds, so the default is 15 seconds.
            return Task.Factory.StartNew<T>(delegate
            {
                // If the inner task faults, Wait throws, and the returned task faults as well
                // instead of yielding a value.
                bool completed = task.Wait(duration);
                if (completed)
                    return task.Result;
                else
                    return default(T);
            });
        }

        /// <summary>
        /// Changes only the first match, in place, and returns its index, or -1 when nothing
        /// matched. For a variable typed as a list, overload resolution picks this method over the
        /// IEnumerable one, so the list is mutated and no sequence is returned.
        /// </summary>
        public static int Replace<T>(this System.Collections.Generic.IList<T> source, T oldValue, T newValue)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            int index = source.IndexOf(oldValue);
            if (index != -1)
                source[index] = newValue;
            return index;
        }

        /// <summary>
        /// Replaces all <paramref name="oldValue"/>s to <paramref name="newValue"/>s and returns a new IEnumerable.
        /// </summary>
        /// <param name="source">the original instance of IEnumerable</param>
        /// <param name="oldValue">the old value</param>
        /// <param name="newValue">the new value</param>
        public static System.Collections.Generic.IEnumerable<T> Replace<T>(this System.Collections.Generic.IEnumerable<T> source, T oldValue, T newValue)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            // Lazy and non-mutating. Every element equal to oldValue under the default comparer is
            // swapped as the result is enumerated.
            return source.Select(x => System.Collections.Generic.EqualityComparer<T>.Default.Equals(x, oldValue) ? newValue : x);
        }
    }
}

namespace System {
    public class BzLogging {
        /// <summary>
        /// Gates all debug output, including SendException and the reporter. Live logs bypass it.
        /// </summary>
        public static bool IsDebug = true;

        /// <summary>
        /// The static methods route their output through this single instance.
        /// </summary>
        static BzLogging bzLog = new BzLogging();
        public static Pelmeto.BL.Interfaces.ILogException ReporterDelegate { get; set; }
        public static event Action<string> LogEvent;

        protected string EXCEPTIONFOLDER = "PelmetoLog";
        protected string exceptionPath = "";

        public static void Log(object log, string tag = "DEBUG", bool live = false, bool save = false)
        {
            // A live message is printed even when IsDebug is false. Log("hi", "NET") produces
            // "[NET Log] - hi", and a null log produces "[DEBUG Log] - ".
            if (live)
                bzLog.printLog("[" + tag + " Log] - " + log?.ToString());
            else
            {
                if (IsDebug)
                    bzLog.printLog("[" + tag + " Log] - " + log?.ToString());
            }
            // Saving is independent of printing. In this class addLog does nothing.
            if (save)
            {
                bzLog.addLog(log?.ToString());
            }
        }

        /// <summary>
        /// Does nothing when IsDebug is false or ex is null. Otherwise it logs the added message,
        /// the message, the stack trace and the inner-exception chain, then calls saveException and
        /// the reporter, in that order.
        /// </summary>
        public static void SendException(Exception ex, string addedMessage = "")
        {
            if (IsDebug)
            {
                if (ex != null)
                {
                    try
                    {
                        Log(addedMessage, "DEBUG");
                        Log(ex.Message, "DEBUG");
                        Log(ex.StackTrace, "DEBUG");
                        LogInnerExceptionIfAny(ex.InnerException);
                        bzLog.saveException(ex, addedMessage);
                        if (ReporterDelegate != null)
                            ReporterDelegate.Report(ex, addedMessage);
                    }
                    catch (Exception excep)
                    {
                        Log("error logging exception: " + excep.StackTrace, "DEBUG");
                    }
                }
            }
        }

        /// <summary>
        /// Recurses down the InnerException chain until it reaches null. Each level is indented by
        /// one more tab, so the first inner exception gets one tab and its own inner exception gets
        /// two.
        /// </summary>
        static void LogInnerExceptionIfAny(Exception ex, string addedMessage = "", int depth = 1)
        {
            if (IsDebug)
            {
                if (ex != null)
                {
                    try
                    {
                        string tabs = "";
                        for (int i = 0; i < depth; i++)
                        {
                            tabs += "\t";
                        }
                        Log(tabs + addedMessage, "DEBUG");
                        Log(tabs + ex.Message, "DEBUG");
                        Log(tabs + ex.StackTrace, "DEBUG");
                        LogInnerExceptionIfAny(ex.InnerException, "", depth + 1);
                    }
                    catch (Exception excep)
                    {
                        Log("error logging exception: " + excep.StackTrace, "DEBUG");
                    }
                }
            }
        }

        public virtual void printLog(string output)
        {
            // With no subscribers the output is dropped.
            if (LogEvent != null)
                LogEvent(output);
        }

        public virtual void addLog(string log)
        {

        }

        public virtual void saveException(Exception ex, string addedMessage)
        {
        }
    }
    public static class BooleanExtensions
    {
        /// <summary>
        /// true gives 1 and false gives 0. IntToBool is the inverse for those two values.
        /// </summary>
        public static int BoolToInt(this bool b)
        {
            if (b)
                return 1;
            return 0;
        }
        public static bool IntToBool(this int b)
        {
            if (b == 0)
                return false;
            else if (b == 1)
                return true;
            else
                throw new ArgumentException("Integer is too high to cast to a boolean");
        }
    }

    public static class NumberExtensions
    {
        /// <summary>
        /// Captured once, when the class is first used. Later changes to the thread's culture do
        /// not affect parsing or formatting here.
        /// </summary>
        static System.Globalization.CultureInfo beCultureInfo = System.Globalization.CultureInfo.CurrentCulture;

        /// <summary>
        /// Returns a double as a valid 0 type in comparison to errors
        /// </summary>
        public static double Epsilon(this double customDouble) { return 1E-10; }

        /// <summary>
        /// Compare doubles. Returns true if they are about 0
        /// </summary>
        public static bool Equals0(this double customDouble) { return Math.Abs(customDouble) < Epsilon(customDouble); }

        /// <summary>
        /// Determine if a double is higher than another, with amount of decimals
        /// </summary>
        public static bool IsHigher(this double doubleValue, double comparisonValue, int decimals = 3)
        {
            int doubleTest = Convert.ToInt32(doubleValue * decimals);
            int comparisonTest = Convert.ToInt32(comparisonValue * decimals);

            if (doubleTest > comparisonTest)
                return true;

            return false;
        }

        public static double ToDouble(this string toParse)
        {
            double result = 0.0;
            try
            {
                // TryParse does not throw on bad input; it sets result to 0, so unparsable or null
                // text yields 0.0. NumberStyles.Any accepts group separators, currency symbols and
                // exponents in the captured culture.
                double.TryParse(toParse, System.Globalization.NumberStyles.Any, beCultureInfo, out result);
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex);
            }
            return result;
        }

        /// <summary>
        /// convert a double to string, add decimals to include if needed, -1 to ignore
        /// </summary>
        public static string ToString(this double toPars, int decimals = -1)
        {
            string result = "";
            try
            {
                if (decimals == -1)
                    result = toPars.ToString("G", beCultureInfo);
                else
                    result = Math.Round(toPars, decimals).ToString("G", beCultureInfo);
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex);
            }
            return result;
        }
    }

    /// <summary>
    /// Extensions for conversion of different types
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Builds the whole result eagerly into a new list, calling Create once per source element
        /// in order. Both type parameters must be reference types; ConvertType below has the same
        /// body without that constraint.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> Convert<T, U>(this System.Collections.Generic.IEnumerable<U> rootList, Func<U, T> Create) where T : class
                                                                                                                                     where U : class
        {
            Collections.Generic.List<T> returnList = new Collections.Generic.List<T>();
            for (int i = 0; i < System.Linq.Enumerable.Count(rootList); i++)
            {
                returnList.Add(Create(rootList.ElementAt(i)));
            }
            return returnList;
        }

        public static System.Collections.Generic.IEnumerable<T> ConvertType<T, U>(this System.Collections.Generic.IEnumerable<U> rootList, Func<U, T> Create)
        {
            Collections.Generic.List<T> returnList = new Collections.Generic.List<T>();
            for (int i = 0; i < System.Linq.Enumerable.Count(rootList); i++)
            {
                returnList.Add(Create(rootList.ElementAt(i)));
            }
            return returnList;
        }

        public static System.Collections.Generic.IEnumerable<TSource> DistinctBy<TSource, TKey>(this System.Collections.Generic.IEnumerable<TSource> source,
                                                                                        Func<TSource, TKey> keySelector)
        {
            // HashSet.Add returns false for a key already seen, so only the first element for each
            // key is yielded, in source order. The filtering is lazy and runs again on each
            // enumeration.
            Collections.Generic.HashSet<TKey> seenKeys = new Collections.Generic.HashSet<TKey>();

            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// ForEach for all the IEnumerable
        /// </summary>
        public static void ForEach<T>(this System.Collections.Generic.IEnumerable<T> enumeration, Action<T> action)
        {
            // Runs eagerly, right away. An exception from action stops the loop at that item.
            foreach (T item in enumeration)
            {
                action(item);
            }
        }
    }
}

namespace Pelmeto.SAL
{
    /// <summary>
    /// Subclasses supply the base URL handling, the client credentials and the concrete service.
    /// Requests need InitService first, and an authenticated subclass overrides NeedsAccessToken so
    /// that every request carries a token header.
    /// </summary>
    public abstract class BaseServiceAccess
    {
        /// <summary>
        /// The token class that holds the 'Oauth2.0' access token
        /// </summary>
        public class AccessToken
        {
            /// <summary>
            /// The 'Oauth2.0' access token string
            /// </summary>
            public string access_token { get; set; }

            /// <summary>
            /// The refresh token string. To refresh an expired access token
            /// </summary>
            public string refresh_token { get; set; }

            /// <summary>
            /// The type of the token received
            /// </summary>
            public string token_type { get; set; }

            /// <summary>
            /// The time in seconds till expiration of the token around the creationDateTime
            /// </summary>
            public int expires_in { get; set; }

            /// <summary>
            /// The creation datetime always appended as string in the format ("yyyyMMddHHmmss"). EG: "20160422151326"
            /// </summary>
            public string creationDateTime { get; set; }

            /// <summary>
            /// True if the access token is expired, false if not
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public bool Expired
            {
                get
                {
                    // A token without both strings counts as expired, and so does the empty
                    // AccessToken that GetAccessToken stores after a failed fetch.
                    if (string.IsNullOrEmpty(access_token) || string.IsNullOrEmpty(refresh_token))
                    {
                        return true;
                    }
                    else
                    {
                        // Uses local time and the current culture. Created at 15:13:26 with
                        // expires_in 3600, the token expires after 16:13:26. A null
                        // creationDateTime makes ParseExact throw.
                        if (DateTime.ParseExact(creationDateTime, "yyyyMMddHHmmss", null).AddSeconds(expires_in) < DateTime.Now)
                            return true;
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// PerformRequest turns each value into the matching asyncGet, asyncPost, asyncPut or
        /// asyncDelete call on the service.
        /// </summary>
        public enum Method
        {
            GET,
            POST,
            PUT,
            DELETE
        }

        /// <summary>
        /// Gets the token of the 'Oauth2.0' access token, if the token is not yet there it waits for it.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task<string> GetAccessToken()
        {
            CheckInitialized();
            // A new token is fetched only when none is cached, it is empty, or it has expired.
            // Otherwise the cached string is returned at once.
            if (_accessToken == null || string.IsNullOrEmpty(_accessToken.access_token) || _accessToken.Expired)
            {
                if (!_collectingAccesToken)
                {
                    // Marks a fetch in progress, so concurrent callers take the polling branch
                    // below instead of issuing a second token request.
                    _collectingAccesToken = true;

                    //create postdata for access token
                    List<Pelmeto.SL.PelmetoBaseService.ServiceVariable> postData = new List<Pelmeto.SL.PelmetoBaseService.ServiceVariable>();
                    postData.Add(new Pelmeto.SL.PelmetoBaseService.ServiceVariable("client_id", ClientId));
                    postData.Add(new Pelmeto.SL.PelmetoBaseService.ServiceVariable("client_secret", ClientSecret));
                    postData.Add(new Pelmeto.SL.PelmetoBaseService.ServiceVariable("grant_type", "client_credentials"));

                    try
                    {
                        // Sends the client credentials as form fields with a one-minute timeout
                        // and blocks on the result. A failure surfaces as an exception caught by
                        // the outer handler.
                        string responseString = _service.asyncRawGetRequest("oauth/v2/token", postData, Pelmeto.SL.ContentType.XFORM, new TimeSpan(0, 1, 0)).Result;
                        //convert to the token object
                        try
                        {
                            // If the JSON does not parse, _accessToken keeps its previous value,
                            // which may be null or an older expired token.
                            _accessToken = Newtonsoft.Json.JsonConvert.DeserializeObject<BaseServiceAccess.AccessToken>(responseString);
                        }
                        catch (Exception ex)
                        {
                            BzLogging.SendException(ex, "LordeToServiceAccess GetAccessToken | error getting token json: " + responseString);
                        }
                        responseString = null;
                    }
                    catch (Exception ex)
                    {
                        BzLogging.SendException(ex);
                    }

                    _collectingAccesToken = false;
                }
                else
                    await Task.Run(() =>
                    {
                        // Polls every 30 ms on a pool thread until the other caller has finished
                        // and some token object exists.
                        while (_accessToken == null || _collectingAccesToken)
                            Task.Delay(30).Wait();
                    });
            }

            if (_accessToken != null)
                return _accessToken.access_token;
            else
                _accessToken = new AccessToken();
            return "";
        }

        #region Properties

        /// <summary>
        /// When not empty, it is prefixed to every request path; "v1" and "users" become
        /// "v1/users".
        /// </summary>
        protected abstract string UrlAddendum { get; }
        protected abstract string ClientId { get; }
        protected abstract string ClientSecret { get; }

        protected virtual bool NeedsAccessToken => false;

        protected AccessToken _accessToken { get; set; }

        protected Pelmeto.SL.PelmetoBaseService _service;

        #endregion

        #region Service Initializers

        /// <summary>
        /// Called by InitService with the base URL. The returned object carries out every request
        /// and token fetch.
        /// </summary>
        protected abstract Pelmeto.SL.PelmetoBaseService GenerateNewExtension(string baseUrl);

        public virtual void InitService(string baseUrl)
        {
            // Resetting the flag lets a new initialization start a token fetch even if an earlier
            // one was left marked as in progress.
            _service = null;
            _collectingAccesToken = false;

            _service = GenerateNewExtension(baseUrl);
            if (NeedsAccessToken)
            {
                // Forces the next authenticated request to fetch a fresh token for the new
                // service.
                _accessToken = null;
            }
            // Set last. Until this runs, GetAccessToken and PerformRequest throw through
            // CheckInitialized.
            _initialized = true;
        }

        bool _initialized = false;

        protected void CheckInitialized()
        {
            if (!_initialized)
            {
                throw new Exception("Services are not yet initialized! Call InitService before making any requests.");
            }
        }

        #endregion

        #region Requests

        /// <summary>
        /// Perform a request with specific variable
        /// </summary>
        protected virtual System.Threading.Tasks.Task<string> PerformRequest(object variable, Method method, string url, Pelmeto.SL.ContentType type = Pelmeto.SL.ContentType.XFORM)
        {
            CheckInitialized();

            // Built first. For authenticated services this can block while a token is fetched.
            System.Net.WebHeaderCollection headers = generateHeader();

            if (!string.IsNullOrEmpty(UrlAddendum))
                url = UrlAddendum + "/" + url;

            // Null unless variable is a sequence of ServiceVariable. In that case GET and the
            // XFORM branches pass null on.
            System.Collections.Generic.IEnumerable<Pelmeto.SL.PelmetoBaseService.ServiceVariable> serviceVar = (variable as System.Collections.Generic.IEnumerable<Pelmeto.SL.PelmetoBaseService.ServiceVariable>);

            if (method == Method.GET)
            {
                try
                {
                    // GET always sends the variables, whatever the content type.
                    return _service.asyncGetRequest(url, serviceVar, type, null, headers);
                }
                catch (Exception ex)
                {
                    // Only exceptions thrown while starting the call land here and become a
                    // completed task with "error: " plus the message. Faults inside the returned
                    // task reach the awaiting caller.
                    return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
                }
            }
            else if (method == Method.POST)
            {
                try
                {
                    // Form content sends the variable list. Any other type sends
                    // variable.ToString() as the body, and a null variable there throws inside
                    // this try and becomes an "error: " result.
                    if (type == Pelmeto.SL.ContentType.XFORM)
                        return _service.asyncPostRequest(url, serviceVar, type, null, headers);
                    else
                        return _service.asyncPostRequest(url, variable.ToString(), type, null, headers);
                }
                catch (Exception ex)
                {
                    return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
                }
            }
            else if (method == Method.PUT)
            {
                try
                {
                    if (type == Pelmeto.SL.ContentType.XFORM)
                        return _service.asyncPutRequest(url, serviceVar, type, null, headers);
                    else
                        return _service.asyncPutRequest(url, variable.ToString(), type, null, headers);
                }
                catch (Exception ex)
                {
                    return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
                }
            }
            else if (method == Method.DELETE)
            {
                try
                {
                    if (type == Pelmeto.SL.ContentType.XFORM)
                        return _service.asyncDeleteRequest(url, serviceVar, type, null, headers);
                    else
                        return _service.asyncDeleteRequest(url, variable.ToString(), type, null, headers);
                }
                catch (Exception ex)
                {
                    return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
                }
            }
            // Only reached for a value outside the four enum members. The caller then gets null
            // rather than a task.
            return null;
        }

        protected virtual System.Net.WebHeaderCollection generateHeader()
        {
            System.Net.WebHeaderCollection headers = new System.Net.WebHeaderCollection();
            if (NeedsAccessToken)
            {
                string accessToken = GetAccessToken().Result; //we can do this because theese are small calls, in a background thread
                // The raw token string is used as the whole header value, with no scheme prefix
                // added here, and it is "" when the fetch failed.
                headers["Authorization"] = accessToken;
            }

            return headers;
        }

        #endregion

        #region Access Token 

        /// <summary>
        /// Shared by every GetAccessToken call on this instance. True only while one caller is
        /// fetching a token.
        /// </summary>
        protected bool _collectingAccesToken = false;

        void WaitForToken()
        {
            while (_accessToken == null || _collectingAccesToken)
                Task.Delay(30).Wait();
        }

        #endregion
    }
}

namespace Pelmeto.DAL
{
    /// <summary>
    /// Subclasses map database row types to their own objects through the factories passed to the
    /// protected lookups.
    /// </summary>
    public abstract class BaseDatabaseRepository : Pelmeto.BL.Interfaces.IDatabaseRepository, System.IDisposable
    {
        protected Pelmeto.DL.BasePelmetoDatabase _database { get; private set; }

        protected abstract Pelmeto.BL.Controllers.BaseAppController _baseAppController { get; }

        protected BaseDatabaseRepository()
        {
            // A virtual call in the base constructor: a subclass override runs before the
            // subclass's own constructor body and field initializers.
            InitializeRepository();
        }

        /// <summary>
        /// Get instance of database controller
        /// </summary>
        public virtual void InitializeRepository()
        {
            // Keeps an existing database reference. After Dispose sets it to null, calling this
            // again takes the shared database once more.
            if (_database == null)
                _database = Pelmeto.BL.Controllers.BaseDatabaseController.Instance.GetDatabase;
        }

        #region Repository functions

        protected virtual U GetMatchingRecord<T, U>(Func<T, U> Create, string[] selection, params object[] parameters) where T : class, new() where U : class
        {
            // Selection and parameters are passed to the database unchanged. A null row gives
            // null, and Create is never called with null.
            T tempResult = _database.GetSingleRecordFromDatabase<T>(selection, parameters);

            if (tempResult != null)
            {
                return Create(tempResult);
            }

            return null;
        }

        protected virtual System.Collections.Generic.IList<U> GetAllMatchingRecords<T, U>(Func<T, U> Create, string[] selection, params object[] parameters) where T : class, new() where U : class
        {
            // Null rows are skipped. With no rows the result is an empty list, not null.
            System.Collections.Generic.IEnumerable<T> tempResults = _database.GetAllRecordsFromDatabase<T>(selection, parameters);
            System.Collections.Generic.IList<U> results = new System.Collections.Generic.List<U>();

            foreach (var item in tempResults)
            {
                if (item != null)
                {
                    results.Add(Create(item));
                }
            }
            return results;
        }
        #endregion

        public virtual void Dispose()
        {
            _database = null;
        }
    }
}

namespace Pelmeto.DAL.Tables
{
    /// <summary>
    /// SQLite attributes map this class to a key/value table with copyKey as the primary key. The
    /// parameterless constructor satisfies the new() constraint on the repository lookups.
    /// </summary>
    [SQLite.Table("tblCopy")]
    public class DBCopyTable : Pelmeto.BL.Interfaces.IDatabaseObject
    {
        public DBCopyTable() { }

        public DBCopyTable(string key)
        {
            Key = key;
        }

        public DBCopyTable(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// These names repeat the table and column names given in the attributes and must be
        /// changed together with them.
        /// </summary>
        public string tblName { get { return "tblCopy"; } }
        public string KeyName { get { return "copyKey"; } }
        public string ValueName { get { return "copyValue"; } }

        [SQLite.Column("copyKey") ,SQLite.PrimaryKey]
        public string Key { get; set; }
        [SQLite.Column("copyValue")]
        public string Value { get; set; }
    }
}

namespace Pelmeto.DAL.Tables
{
    /// <summary>
    /// The same key/value shape as tblCopy, mapped to tblSystem with columns "key" and "value" and
    /// the key as primary key.
    /// </summary>
    [SQLite.Table("tblSystem")]
    public class DBSystemTable : Pelmeto.BL.Interfaces.IDatabaseObject
    {
        public DBSystemTable() { }

        public DBSystemTable(string key)
        {
            Key = key;
        }

        public DBSystemTable(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// These names repeat the table and column names given in the attributes and must be
        /// changed together with them.
        /// </summary>
        public string tblName { get { return "tblSystem"; } }
        public string KeyName { get { return "key"; } }
        public string ValueName { get { return "value"; } }

        [SQLite.Column("key"), SQLite.PrimaryKey]
        public string Key { get; set; }
        [SQLite.Column("value")]
        public string Value { get; set; }
    }
}
