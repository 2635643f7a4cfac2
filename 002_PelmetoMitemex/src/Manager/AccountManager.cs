/*
 * Reads and writes string values keyed by name in Android shared preferences, which are opened
 * once in the constructor from the application context and reused by every call. Writes and
 * removals go through a short-lived editor that commits synchronously and is then disposed. Reads
 * return an empty string for an absent key.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Pelmeto.BL.Interfaces;

namespace Pelmeto.Mitemex.Manager
{
    /// <summary>
    /// Stores account values as plain strings in the app-private "Mitemex" preferences file, which
    /// is shared by every instance.
    /// </summary>
    public sealed class AccountManager : IAccountManager
    {

        ISharedPreferences _sharedPref;

        public AccountManager()
        {
            var ctx = global::Android.App.Application.Context;
            _sharedPref = ctx.GetSharedPreferences("Mitemex", FileCreationMode.Private);
        }

        public string AccountManagerBaseName => throw new NotImplementedException();

        public void DisablePushNotifications()
        {
            throw new NotImplementedException();
        }

        public void EnablePushNotifications()
        {
            throw new NotImplementedException();
        }

        public void StoreCredential(string key, string value)
        {
            var editor = _sharedPref.Edit();
            editor.PutString(key, value);
            // Commit persists synchronously, so the calling thread blocks until the write
            // finishes.
            editor.Commit();
            editor.Dispose();
        }

        public string GetCredential(string key)
        {
            return _sharedPref.GetString(key, string.Empty);
        }

        public bool ContainsCredential(string key)
        {
            var data = _sharedPref.GetString(key, string.Empty);

            // A key whose stored value is the empty string counts as absent, because GetString's
            // default cannot be told apart from it.
            return string.IsNullOrEmpty(data) ? false : true;
        }

        public void RemoveCredential(string key)
        {
            if (ContainsCredential(key))
            {
                var editor = _sharedPref.Edit();
                editor.Remove(key);
                editor.Commit();
                editor.Dispose();
            }
        }
    }
}
