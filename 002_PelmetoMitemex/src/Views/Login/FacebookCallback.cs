/*
 * Adapts Facebook SDK login callbacks to optional C# delegates: each IFacebookCallback method
 * invokes its matching Action only when one is set, and OnSuccess casts the Java result to TResult
 * with JavaCast before passing it on.
 */
using System;
using Android.Runtime;
using Newtonsoft.Json;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace Pelmeto.Mitemex.Views.Login
{
	public class FacebookCallback<TResult> : Java.Lang.Object,IFacebookCallback where TResult:Java.Lang.Object
	{
		public Action HandleCancel { get; set; }
		public Action<FacebookException> HandleError { get; set; }
		public Action<TResult> HandleSuccess { get; set; }

		public void OnCancel()
		{
			if (HandleCancel != null)
				HandleCancel();
		}

		public void OnError(FacebookException error)
		{
			if (HandleError != null)
				HandleError(error);
		}

		public void OnSuccess(Java.Lang.Object result)
		{
			if (HandleSuccess != null)
				HandleSuccess(result.JavaCast<TResult>());
		}
	}
}
