/*
 * Adapts the Facebook SDK callback interface to three settable delegates and skips any delegate
 * that is null.
 */
using System;

using Android.Runtime;

using Java.Lang;

using Xamarin.Facebook;

namespace Pelmeto.Mitemex.Fragments {
	public class FacebookCallback<TResult>:
		Java.Lang.Object,
		IFacebookCallback
		where TResult:
		Java.Lang.Object {

		public Action HandleCancel { get; set; }
		public Action<FacebookException> HandleError { get; set; }
		public Action<TResult> HandleSuccess { get; set; }

		public void OnCancel() {
			this.HandleCancel?.Invoke();
		}

		public void OnError(FacebookException error) {
			this.HandleError?.Invoke(error);
		}

		public void OnSuccess(Java.Lang.Object result) {
			// The untyped Java result is converted with JavaCast before the handler gets it.
			this.HandleSuccess?.Invoke(result.JavaCast<TResult>());
		}
	}
}
