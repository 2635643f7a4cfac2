/*
 * Combines an inflated EditText with a floating label that appears only in the error state, where
 * it shows the error text. The view acts as its own text watcher. Any edit made while in error
 * clears the error, and each text change is forwarded to OnTextChangedEvent through the UI
 * dispatcher. Child views are bound in OnFinishInflate, so the setters that touch the field or
 * label work only after inflation from a layout holding the edt_input and txt_floatingmessage ids.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Widget;

using Java.Lang;

using Pelmeto;
using Pelmeto.Mitemex.BL.Controllers;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Pelmeto.Mitemex.CustomControls
{
	public class View_Input_Register : RelativeLayout, ITextWatcher, INoCopySpan
	{
		TextView _floatingLabel;
		EditText _inputField;
		InputTypes _inputTypes;
		bool _isError;

		#region ITextWatcher implementation

		/// <summary>
		/// The signature matches ITextWatcher.OnTextChanged, so subscribers receive the same
		/// arguments.
		/// </summary>
		public delegate void OnTextChangedDelegate(ICharSequence s, int start, int before, int count);

		public event OnTextChangedDelegate OnTextChangedEvent;

		#endregion

		/// <summary>
		/// The hint is kept so ClearData can restore the label text after SetError has replaced it.
		/// </summary>
		string hint;

		public InputTypes InputTypes
		{
			get
			{
				return _inputTypes;
			}
			set
			{
				_inputTypes = value;
				_inputField.InputType = _inputTypes;
			}
		}

		public string FilledIntext
		{
			get
			{
				return _inputField.Text;
			}
			set
			{
				_inputField.Text = value;
			}
		}

		public void SetHintText(string Hint)
		{
			this.hint = Hint;
			_inputField.Hint = Hint;
			_floatingLabel.Text = Hint;
		}

		public void ClearData()
		{
			_inputField.Text = string.Empty;
			_inputField.ClearFocus();
			_floatingLabel.Text = hint;
			this._isError = false;
			setTextViewState();
		}

		/// <summary>
		/// Only the inner EditText is enabled or disabled. Its text is forced to white in both
		/// cases.
		/// </summary>
		public override bool Enabled
		{
			set
			{
				_inputField.Enabled = value;
				_inputField.SetTextColor(Android.Graphics.Color.White);
			}
		}
	public void SetProblemSkin()
		{
			_inputField.SetTextColor(Android.Graphics.Color.White);
			_inputField.SetBackgroundResource(global::Mitemex.Droid.Resource.Drawable.new_register_view_error);
			_inputField.SetHintTextColor(Android.Graphics.Color.White);
		}

		public View_Input_Register(Context context) : base(context)
		{
			Initialize();
		}

		public View_Input_Register(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public View_Input_Register(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		protected override void OnFinishInflate()
		{
			_floatingLabel = FindViewById<TextView>(global::Mitemex.Droid.Resource.Id.txt_floatingmessage);
			Android.Views.View inputview = FindViewById(global::Mitemex.Droid.Resource.Id.edt_input);
			// If edt_input is not an EditText, _inputField stays null and no watcher or focus
			// handler is attached.
			if (inputview is EditText)
			{
				_inputField = inputview as EditText;
				_inputField.AddTextChangedListener(this);
				_inputField.SetSingleLine(true);
				// Each focus change reapplies the label visibility from _isError.
				_inputField.FocusChange += (sender, e) => { setTextViewState(); };
			}
			_floatingLabel.Visibility = Android.Views.ViewStates.Gone;
			base.OnFinishInflate();
		}

		#region ITextWatcher implementation

		public void AfterTextChanged(IEditable s)
		{
		}

		public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
		{
			// Clearing the error here means the first keystroke after SetError hides the label.
			if (_isError)
			{
				this.SetError(false, "");
			}
		}

		public void OnTextChanged(ICharSequence s, int start, int before, int count)
		{
			// Subscribers run on the UI dispatcher and not directly inside the watcher callback.
			AppController.Instance.UIThreadDispatcher.Invoke(() =>
			{
				OnTextChangedEvent?.Invoke(s, start, before, count);
			});
		}

		#endregion

		public void SetError(bool isError, string ErrorText = "")
		{
			this._isError = isError;
			// The label text is replaced only when entering the error state. SetError(false) just
			// hides the label and keeps its text.
			if (isError)
			{
				_floatingLabel.Text = ErrorText;
			}
			setTextViewState();
		}

		private void setTextViewState()
		{
			if (_isError)
			{
				_floatingLabel.Visibility = Android.Views.ViewStates.Visible;
			}
			else
			{
				_floatingLabel.Visibility = Android.Views.ViewStates.Gone;
			}
		}

		public void SetMinHeightInDip(int minHeight)
		{
			// The value is converted from dip to pixels. For example, 48 dip at density 2 gives a
			// minimum of 96 px.
			_inputField.SetMinHeight((int)(minHeight * Resources.DisplayMetrics.Density));

			var parms = _inputField.LayoutParameters;
			parms.Height = LayoutParams.WrapContent;
			_inputField.LayoutParameters = parms;

			// Top gravity keeps the text at the top once the field is taller than one line.
			_inputField.Gravity = Android.Views.GravityFlags.Top;
		}

		public void SetSingleLine(bool singleLine)
		{
			_inputField.SetSingleLine(singleLine);
		}

		void Initialize()
		{
			
		}
}
}
