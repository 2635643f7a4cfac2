/*
 * Runs actions on the Android main thread by posting them to a main-looper Handler.
 */
using System;
using Android.OS;
using Pelmeto.BL.Interfaces;

namespace Pelmeto.Mitemex.Adapters
{
    public class DispatchAdapter : IDispatchOnUIThread
    {
        public DispatchAdapter()
        {

        }

        /// <summary>
        /// Returns right after posting; the action runs later.
        /// </summary>
        public void Invoke(Action action)
        {
            using (var handler = new Handler(Looper.MainLooper))
            {
                handler.Post(action);
            }
        }
    }
}
