// Stand-in for the Facebook Android SDK binding (Xamarin.Facebook, .Login, .Login.Widget, .AppEvents): sign-in answers with a made-up token that the stub server accepts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Facebook
{
    using Android.Content;
    using Android.OS;
    using Android.Runtime;

    public class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException() { }
        public FacebookException(string message) : base(message) { }
    }

    /// <summary>The SDK's global state.</summary>
    public sealed class FacebookSdk : Java.Lang.Object
    {
        FacebookSdk() { }

        public static bool IsInitialized { get; private set; }

        public static Context ApplicationContext { get; private set; }

        public static void SdkInitialize(Context applicationContext)
        {
            ApplicationContext = applicationContext ?? throw new ArgumentNullException(nameof(applicationContext));
            IsInitialized = true;
        }
    }

    /// <summary>A Facebook access token: what the app sends to its server to sign in.</summary>
    public sealed class AccessToken : Java.Lang.Object
    {
        public AccessToken(string accessToken, string applicationId, string userId, ICollection<string> permissions)
        {
            Token = accessToken ?? throw new ArgumentNullException(nameof(accessToken));
            ApplicationId = applicationId;
            UserId = userId;
            Permissions = new List<string>(permissions ?? new string[0]);
        }

        public string Token { get; }
        public string ApplicationId { get; }
        public string UserId { get; }
        public ICollection<string> Permissions { get; }

        /// <summary>The token of the signed-in user; null when signed out.</summary>
        public static AccessToken CurrentAccessToken { get; set; }
    }

    public interface IFacebookCallback : IJavaObject
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }

    /// <summary>Routes the results of Facebook's activities to the callbacks registered for them.</summary>
    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public sealed class CallbackManagerFactory : Java.Lang.Object
    {
        CallbackManagerFactory() { }

        public static ICallbackManager Create() => new CallbackManagerImpl();
    }

    /// <summary>Keeps a callback per request code; a result for a code goes to its callback.</summary>
    sealed class CallbackManagerImpl : Java.Lang.Object, ICallbackManager
    {
        public const int LoginRequestCode = 64206;

        readonly Dictionary<int, IFacebookCallback> callbacks = new Dictionary<int, IFacebookCallback>();
        readonly Dictionary<int, Action<IFacebookCallback>> pendingResults = new Dictionary<int, Action<IFacebookCallback>>();

        public void RegisterCallback(int requestCode, IFacebookCallback callback)
        {
            lock (callbacks) callbacks[requestCode] = callback;
        }

        /// <summary>The result of a Facebook activity, waiting for OnActivityResult.</summary>
        public void SetPendingResult(int requestCode, Action<IFacebookCallback> deliver)
        {
            lock (callbacks) pendingResults[requestCode] = deliver;
        }

        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            IFacebookCallback callback;
            Action<IFacebookCallback> deliver;
            lock (callbacks)
            {
                if (!pendingResults.TryGetValue(requestCode, out deliver)) return false;
                pendingResults.Remove(requestCode);
                callbacks.TryGetValue(requestCode, out callback);
            }
            if (callback != null) deliver(callback);
            return true;
        }
    }
}

namespace Xamarin.Facebook.Login
{
    using Android.App;
    using Android.OS;
    using Xamarin.Facebook;

    /// <summary>The outcome of a successful sign-in.</summary>
    public sealed class LoginResult : Java.Lang.Object
    {
        public LoginResult(AccessToken accessToken, ICollection<string> recentlyGrantedPermissions, ICollection<string> recentlyDeniedPermissions)
        {
            AccessToken = accessToken;
            RecentlyGrantedPermissions = recentlyGrantedPermissions;
            RecentlyDeniedPermissions = recentlyDeniedPermissions;
        }

        public AccessToken AccessToken { get; }
        public ICollection<string> RecentlyGrantedPermissions { get; }
        public ICollection<string> RecentlyDeniedPermissions { get; }
    }

    /// <summary>
    /// Signs in and out. The stand-in user always accepts: a sign-in makes the access token
    /// "fb-" + a fixed user id (the stub server accepts any such token, the same token being the
    /// same account) and, on the main queue, hands the result to the callback registered last
    /// (through its callback manager, as the activity result would).
    /// </summary>
    public sealed class LoginManager : Java.Lang.Object
    {
        public const string ApplicationId = "000000000000001";
        public const string UserId = "100000000000001";
        public const string Token = "fb-standin-" + UserId;

        static readonly Lazy<LoginManager> instance = new Lazy<LoginManager>(() => new LoginManager());
        readonly object gate = new object();
        CallbackManagerImpl callbackManager;

        LoginManager() { }

        public static LoginManager Instance => instance.Value;

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            var impl = callbackManager as CallbackManagerImpl ?? throw new FacebookException("Unexpected CallbackManager, please use the provided Factory.");
            impl.RegisterCallback(CallbackManagerImpl.LoginRequestCode, callback);
            lock (gate) this.callbackManager = impl;
        }

        /// <summary>The login activity's answer: the user signs in and grants the permissions asked for.</summary>
        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            var granted = new List<string>(permissions ?? new string[0]);
            var token = new AccessToken(Token, ApplicationId, UserId, granted);
            var result = new LoginResult(token, granted, new List<string>());
            CallbackManagerImpl target;
            lock (gate) target = callbackManager;
            new Handler(Looper.MainLooper).Post(() =>
            {
                AccessToken.CurrentAccessToken = token;
                if (target == null) return;
                target.SetPendingResult(CallbackManagerImpl.LoginRequestCode, callback => callback.OnSuccess(result));
                target.OnActivityResult(CallbackManagerImpl.LoginRequestCode, (int)Result.Ok, null);
            });
        }

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }
    }
}

namespace Xamarin.Facebook.Login.Widget
{
    using System.Threading;
    using Android.App;
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Widget;

    /// <summary>
    /// The "Log in with Facebook" button: a tap runs the listener the app set and signs in through
    /// LoginManager with the read permissions set here. A tap signs in once, also when the app's
    /// listener taps the button again (CallOnClick) while handling it.
    /// </summary>
    public class LoginButton : Button
    {
        int logins;

        public LoginButton(Context context) : base(context) { Initialize(); }
        public LoginButton(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }
        public LoginButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Initialize(); }
        protected LoginButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        void Initialize()
        {
            if (string.IsNullOrEmpty(Text)) Text = "Log in with Facebook";
        }

        public IList<string> ReadPermissions { get; private set; } = new List<string>();

        public void SetReadPermissions(params string[] permissions)
        {
            ReadPermissions = new List<string>(permissions ?? new string[0]);
        }

        public override bool PerformClick()
        {
            int before = Volatile.Read(ref logins);
            base.PerformClick();
            if (Volatile.Read(ref logins) == before)
            {
                Interlocked.Increment(ref logins);
                Xamarin.Facebook.Login.LoginManager.Instance.LogInWithReadPermissions(Context as Activity, ReadPermissions);
            }
            return true;
        }
    }
}

namespace Xamarin.Facebook.AppEvents
{
    using Android.App;
    using Android.Content;

    /// <summary>Facebook app-event logging: only whether the app is in the foreground is kept.</summary>
    public sealed class AppEventsLogger : Java.Lang.Object
    {
        AppEventsLogger() { }

        public static bool IsAppActive { get; private set; }

        public static void ActivateApp(Application application) { IsAppActive = true; }

        public static void DeactivateApp(Context context) { IsAppActive = false; }
    }
}
