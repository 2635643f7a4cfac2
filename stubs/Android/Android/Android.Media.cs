// Stand-in for Mono.Android's android.media (Android.Media): only the members the app calls.
using System;
using Android.Runtime;

namespace Android.Media
{
    public enum MediaError { Unknown = 1, ServerDied = 100 }

    public class MediaPlayer : Java.Lang.Object
    {
        public MediaPlayer() { }
        public interface IOnCompletionListener : IJavaObject { void OnCompletion(MediaPlayer mp); }
        public interface IOnPreparedListener : IJavaObject { void OnPrepared(MediaPlayer mp); }
    }
}
