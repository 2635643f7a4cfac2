// Stand-in for Mono.Android's android.widget text views (Android.Widget: TextView, EditText, Button, CompoundButton...): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>A view that keeps its text (and the rest of its text state) and tells its text watchers when it changes.</summary>
    public class TextView : View
    {
        ICharSequence text = new Java.Lang.String("");
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        ColorStateList textColors = ColorStateList.ValueOf(Color.Black);

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        protected virtual bool DefaultEditable => false;

        public virtual string Text
        {
            get => text?.ToString() ?? "";
            set => SetText(new Java.Lang.String(value ?? ""), BufferType.Normal);
        }
        public ICharSequence TextFormatted
        {
            get => text;
            set => SetText(value, BufferType.Normal);
        }
        public void SetText(string value, BufferType type) => SetText(new Java.Lang.String(value ?? ""), type);
        public virtual void SetText(ICharSequence value, BufferType type)
        {
            if (value == null) value = new Java.Lang.String("");
            var old = text;
            int oldLen = old?.Length() ?? 0, newLen = value.Length();
            if (watchers.Count > 0 || BeforeTextChanged != null) SendBeforeTextChanged(old, 0, oldLen, newLen);
            if (DefaultEditable || type == BufferType.Editable) value = value as IEditable ?? new SpannableStringBuilder(value);
            else if (type == BufferType.Spannable && !(value is ISpannable)) value = new SpannableString(value);
            text = value;
            OnTextChanged(value, 0, oldLen, newLen);
            SendOnTextChanged(value, 0, oldLen, newLen);
            SendAfterTextChanged();
            RequestLayout();
        }
        void SendBeforeTextChanged(ICharSequence s, int start, int before, int after)
        {
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(s, start, before, after);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(s, start, before, after));
        }
        void SendOnTextChanged(ICharSequence s, int start, int before, int after)
        {
            foreach (var w in watchers.ToArray()) w.OnTextChanged(s, start, before, after);
            TextChanged?.Invoke(this, new TextChangedEventArgs(s, start, before, after));
        }
        void SendAfterTextChanged()
        {
            if (watchers.Count == 0 && AfterTextChanged == null) return;
            // A view whose text is not editable hands its watchers a new SpannableStringBuilder
            // copy here, so changes they make to it never reach the view. Android instead makes
            // the view's own buffer editable once watchers are attached, so their edits show in
            // the view.
            var editable = text as IEditable ?? new SpannableStringBuilder(text);
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
        }
        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        public void AddTextChangedListener(ITextWatcher watcher) { if (watcher != null) watchers.Add(watcher); }
        public int Length() => text?.Length() ?? 0;

        public virtual string Hint { get; set; }
        public ColorStateList HintTextColors { get; private set; }
        public void SetHintTextColor(Color color) { HintTextColors = ColorStateList.ValueOf(color); }

        /// <summary>
        /// Reading TextSize gives back exactly the number last set, starting at a fixed 14. In
        /// Android a value set through this property counts as sp and reading it gives pixels, with
        /// the starting size coming from the theme.
        /// </summary>
        public virtual float TextSize { get; set; } = 14f;
        public virtual void SetTextSize([GeneratedEnum] ComplexUnitType unit, float size) { TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics); }
        public ColorStateList TextColors => textColors;
        public virtual void SetTextColor(Color color) { textColors = ColorStateList.ValueOf(color); }
        public virtual Typeface Typeface { get; set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        /// <summary>
        /// Only stores both values. Android builds a styled typeface from tf and style, faking any
        /// bold or italic the font lacks, so its Typeface getter returns that derived face rather
        /// than tf.
        /// </summary>
        public virtual void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }
        public virtual GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public virtual InputTypes InputType { get; set; } = InputTypes.Null;
        public string ImeActionLabel { get; private set; }
        public ImeAction ImeActionId { get; private set; }
        public void SetImeActionLabel(string label, [GeneratedEnum] ImeAction actionId) { ImeActionLabel = label; ImeActionId = actionId; }
        public virtual int MaxLines { get; private set; } = int.MaxValue;
        public virtual int MinLines { get; private set; }
        public virtual void SetLines(int lines) { MaxLines = MinLines = lines; }
        public virtual void SetSingleLine() => SetSingleLine(true);
        /// <summary>
        /// Only the line counts and the flag change here. Android's single-line mode also installs
        /// a single-line transformation method and adjusts the input type, and this stub leaves
        /// both untouched.
        /// </summary>
        public virtual void SetSingleLine(bool singleLine) { SingleLine = singleLine; if (singleLine) SetLines(1); else { MaxLines = int.MaxValue; MinLines = 0; } }
        public bool SingleLine { get; private set; }
        public virtual bool AllCaps { get; private set; }
        /// <summary>
        /// Only records the flag. Android also installs an all-caps transformation method, so the
        /// text is drawn in capitals and TransformationMethod changes; neither happens here.
        /// </summary>
        public virtual void SetAllCaps(bool allCaps) { AllCaps = allCaps; }
        public float LineSpacingExtra { get; private set; }
        public float LineSpacingMultiplier { get; private set; } = 1f;
        public void SetLineSpacing(float add, float mult) { LineSpacingExtra = add; LineSpacingMultiplier = mult; }
        public virtual IMovementMethod MovementMethod { get; set; }
        public virtual ITransformationMethod TransformationMethod { get; set; }
        public TextPaint Paint { get; } = new TextPaint();
        public int MinHeight { get; private set; }
        public void SetMinHeight(int minPixels) { MinHeight = minPixels; }
        protected int selStart, selEnd;
        /// <summary>Runs the editor (IME) action: the EditorAction handlers get it, as when the keyboard's action key is pressed.</summary>
        public virtual void OnEditorAction([GeneratedEnum] ImeAction actionCode) { EditorAction?.Invoke(this, new EditorActionEventArgs(true, actionCode, null)); }

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Init(); }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }
        void Init() { Focusable = true; FocusableInTouchMode = true; Clickable = true; InputType = InputTypes.ClassText; SetText("", BufferType.Editable); }
        protected override bool DefaultEditable => true;
        /// <summary>
        /// Clamps an out-of-range index into 0..Length(), so 9 on a 5-character text gives 5.
        /// Android's SetSelection throws IndexOutOfBoundsException instead.
        /// </summary>
        public void SetSelection(int index) { selStart = selEnd = System.Math.Max(0, System.Math.Min(index, Length())); }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; Focusable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;
        IOnCheckedChangeListener listener;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                RefreshDrawableState();
                listener?.OnCheckedChanged(this, value);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
        public virtual void Toggle() { Checked = !Checked; }
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }

        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ToggleButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ToggleButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
        public override bool Checked { get => base.Checked; set { base.Checked = value; var t = value ? TextOn : TextOff; if (t != null) Text = t; } }
    }
}
