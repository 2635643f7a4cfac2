// Stand-in for the Android support library's android.support.v7.app (Xamarin.Android.Support.v7.AppCompat): only the members the app calls.
using System;
using System.Collections.Generic;

namespace Android.Support.V7.App
{
    using Android.App;
    using Android.Content;
    using Android.Runtime;
    using Android.Support.V4.App;
    using Android.Views;
    using Android.Widget;
    using Toolbar = Android.Support.V7.Widget.Toolbar;

    /// <summary>An activity with the AppCompat action bar; the bar can be a Toolbar of the layout (SetSupportActionBar).</summary>
    public class AppCompatActivity : FragmentActivity
    {
        ActionBar supportActionBar;

        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The action bar set by SetSupportActionBar; null before.</summary>
        public ActionBar SupportActionBar => supportActionBar;

        public virtual void SetSupportActionBar(Toolbar toolbar)
        {
            supportActionBar = toolbar == null ? null : new ToolbarActionBar(toolbar);
        }
    }

    /// <summary>The AppCompat action bar: its display options.</summary>
    public abstract class ActionBar : Java.Lang.Object
    {
        public const int DisplayHomeAsUp = 4;
        public const int DisplayShowTitle = 8;

        public abstract int DisplayOptions { get; set; }

        public abstract void SetHomeButtonEnabled(bool enabled);

        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => SetDisplayFlag(DisplayHomeAsUp, showHomeAsUp);

        public virtual void SetDisplayShowTitleEnabled(bool showTitle) => SetDisplayFlag(DisplayShowTitle, showTitle);

        void SetDisplayFlag(int flag, bool on) => DisplayOptions = on ? DisplayOptions | flag : DisplayOptions & ~flag;
    }

    /// <summary>An action bar that shows through a Toolbar.</summary>
    sealed class ToolbarActionBar : ActionBar
    {
        public ToolbarActionBar(Toolbar toolbar) { Toolbar = toolbar; }

        public Toolbar Toolbar { get; }
        public override int DisplayOptions { get; set; } = DisplayShowTitle;
        public bool HomeButtonEnabled { get; private set; }

        public override void SetHomeButtonEnabled(bool enabled) { HomeButtonEnabled = enabled; }
    }

    /// <summary>AppCompat's global switches.</summary>
    public abstract class AppCompatDelegate : Java.Lang.Object
    {
        /// <summary>Lets vector drawables be used from resources (kept; nothing is drawn).</summary>
        public static bool CompatVectorFromResourcesEnabled { get; set; }
    }

    /// <summary>
    /// The AppCompat alert dialog: a title, a message or custom view and up to three buttons.
    /// When first shown its window gets views for them, as AppCompat's layout does: a TextView
    /// android:id/title, a TextView android:id/message, the custom view, and a Button per button
    /// (android:id/button3 neutral, android:id/button2 negative, android:id/button1 positive). Show puts the window's
    /// root view on top of the activity's view tree; Hide and Dismiss take it away. Tapping a
    /// button, or PressButton, runs its handler and dismisses the dialog.
    /// </summary>
    public class AlertDialog : Dialog
    {
        const int TitleId = Android.Resource.Id.Title, MessageId = Android.Resource.Id.Message,
            Button1Id = Android.Resource.Id.Button1, Button2Id = Android.Resource.Id.Button2, Button3Id = Android.Resource.Id.Button3;

        readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        bool contentSet;

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public string TitleText { get; private set; }
        public string MessageText { get; private set; }
        public View CustomView { get; private set; }

        public override void SetTitle(string title) { TitleText = title; }
        public void SetMessage(string message) { MessageText = message; }
        public void SetView(View view) { CustomView = view; }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) { buttons[whichButton] = (text, handler); }

        /// <summary>The texts of the dialog's buttons by DialogInterface.ButtonPositive/Negative/Neutral.</summary>
        public IReadOnlyDictionary<int, string> ButtonTexts
        {
            get
            {
                var texts = new Dictionary<int, string>();
                foreach (var b in buttons) texts[b.Key] = b.Value.text;
                return texts;
            }
        }

        public override void SetContentView(View view)
        {
            contentSet = true;
            base.SetContentView(view);
        }

        /// <summary>Made once, before the first show: the window's views, unless the app set its own content.</summary>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (contentSet) return;
            var panel = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (!string.IsNullOrEmpty(TitleText)) panel.AddView(new TextView(Context) { Id = TitleId, Text = TitleText });
            if (!string.IsNullOrEmpty(MessageText)) panel.AddView(new TextView(Context) { Id = MessageId, Text = MessageText });
            if (CustomView != null)
            {
                (CustomView.Parent as ViewGroup)?.RemoveView(CustomView);
                panel.AddView(CustomView);
            }
            var bar = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
            foreach (var (which, id) in new[] { (DialogInterface.ButtonNeutral, Button3Id), (DialogInterface.ButtonNegative, Button2Id), (DialogInterface.ButtonPositive, Button1Id) })
            {
                if (!buttons.TryGetValue(which, out var b)) continue;
                var button = new Button(Context) { Id = id, Text = b.text ?? "" };
                button.Click += (sender, e) => PressButton(which);
                bar.AddView(button);
            }
            if (bar.ChildCount > 0) panel.AddView(bar);
            base.SetContentView(panel);
        }

        public override void Show()
        {
            base.Show();
            DialogOverlay.Show(this, Context);
        }

        public override void Hide()
        {
            base.Hide();
            DialogOverlay.Hide(this);
        }

        public override void Dismiss()
        {
            base.Dismiss();
            DialogOverlay.Hide(this);
        }

        /// <summary>The user taps a button (DialogInterface.ButtonPositive etc.): its handler runs, then the dialog is dismissed.</summary>
        public void PressButton(int whichButton)
        {
            if (buttons.TryGetValue(whichButton, out var b)) b.handler?.Invoke(this, new DialogClickEventArgs(whichButton));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int themeResId;
            string title, message;
            View view;
            readonly List<(int which, string text, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { this.context = context; }
            public Builder(Context context, int themeResId) { this.context = context; this.themeResId = themeResId; }

            public Context Context => context;

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Add((DialogInterface.ButtonPositive, text, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Add((DialogInterface.ButtonNegative, text, handler)); return this; }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context, themeResId);
                dialog.SetTitle(title);
                dialog.SetMessage(message);
                if (view != null) dialog.SetView(view);
                foreach (var b in buttons) dialog.SetButton(b.which, b.text, b.handler);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
