// Stand-in of the Android.Widget pickers and bars (Mono.Android): values the person sets with Host.Type.
using System;
using System.Globalization;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	/// <summary>
	/// Pickers and bars hold their values in plain properties. Each takes a value the person types
	/// through OnHostType, raises its change event, and shows its state as text through
	/// ScreenState.
	/// </summary>
	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context) { }
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public int Max { get; set; } = 100;
		/// <summary>
		/// The value is not clamped to 0..Max, whereas Android's setProgress clamps it.
		/// </summary>
		public virtual int Progress { get; set; }
		public bool Indeterminate { get; set; }
		internal override string ScreenState() => Indeterminate ? "(busy)" : $"{Progress}/{Max}";
	}
	public abstract class AbsSeekBar : ProgressBar
	{
		protected AbsSeekBar(Context context) : base(context) { }
		protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
	public class SeekBar : AbsSeekBar
	{
		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
		public SeekBar(Context context) : base(context) { }
		public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		/// <summary>
		/// Raised only from OnHostType: setting Progress in code raises nothing here, whereas
		/// Android also reports such changes with fromUser false.
		/// </summary>
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		internal override void OnHostType(string text) { Progress = int.TryParse(text, out var v) ? v : throw new Android.Host.CommandException("A number, please"); ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, true)); }
	}
	public class RatingBar : AbsSeekBar
	{
		public class RatingBarChangeEventArgs : EventArgs
		{
			public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
			public RatingBar RatingBar { get; }
			public float Rating { get; }
			public bool FromUser { get; }
		}
		public RatingBar(Context context) : base(context) { }
		public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		float rating;
		public float Rating
		{
			get => rating;
			// The rating is kept as given, not snapped to StepSize or limited to NumStars as
			// Android does.
			set { rating = value; RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, false)); }
		}
		public int NumStars { get; set; } = 5;
		public float StepSize { get; set; } = 0.5f;
		public bool IsIndicator { get; set; }
		public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;
		internal override void OnHostType(string text)
		{
			if (IsIndicator) throw new Android.Host.CommandException("This rating bar only shows a rating");
			rating = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var r) ? r : throw new Android.Host.CommandException("A rating such as 4.5, please");
			RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, rating, true));
		}
		internal override string ScreenState() => $"{rating.ToString(CultureInfo.InvariantCulture)}/{NumStars} stars";
	}

	public class DatePicker : FrameLayout
	{
		public class DateChangedEventArgs : EventArgs
		{
			public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
			public int Year { get; }
			public int MonthOfYear { get; }
			public int DayOfMonth { get; }
		}
		public DatePicker(Context context) : base(context) { var now = DateTime.Now; UpdateDate(now.Year, now.Month - 1, now.Day); }
		public DatePicker(Context context, IAttributeSet attrs) : this(context) { }
		public int Year { get; private set; }
		/// <summary>0-based month, as on Android.</summary>
		public int Month { get; private set; }
		public int DayOfMonth { get; private set; }
		public long MinDate { get; set; } = -2208988800000L; // Android's defaults: 1900-01-01 .. 2100-12-31
		public long MaxDate { get; set; } = 4133894400000L;
		public event EventHandler<DateChangedEventArgs> DateChanged;
		/// <summary>
		/// The date is not clamped to MinDate..MaxDate here, whereas Android keeps it within that
		/// range.
		/// </summary>
		public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth)); }
		/// <summary>"yyyy-MM-dd"; refused outside MinDate..MaxDate (milliseconds since 1970, as Android keeps them).</summary>
		internal override void OnHostType(string text)
		{
			if (!DateTime.TryParseExact(text.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) throw new Android.Host.CommandException("A date as yyyy-MM-dd, please");
			var ms = (long)(d - new DateTime(1970, 1, 1)).TotalMilliseconds;
			if (ms < MinDate - 86400000L || ms > MaxDate) throw new Android.Host.CommandException("The date is outside the picker's range");
			UpdateDate(d.Year, d.Month - 1, d.Day);
		}
		internal override string ScreenState() => $"{Year:0000}-{Month + 1:00}-{DayOfMonth:00}";
	}

	public class TimePicker : FrameLayout
	{
		public class TimeChangedEventArgs : EventArgs
		{
			public TimeChangedEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
			public int HourOfDay { get; }
			public int Minute { get; }
		}
		public TimePicker(Context context) : base(context) { }
		public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
		Java.Lang.Integer hour = new Java.Lang.Integer(DateTime.Now.Hour), minute = new Java.Lang.Integer(DateTime.Now.Minute);
		public Java.Lang.Integer CurrentHour { get => hour; set { hour = value; TimeChanged?.Invoke(this, new TimeChangedEventArgs(hour, minute)); } }
		public Java.Lang.Integer CurrentMinute { get => minute; set { minute = value; TimeChanged?.Invoke(this, new TimeChangedEventArgs(hour, minute)); } }
		public int Hour { get => hour; set => CurrentHour = new Java.Lang.Integer(value); }
		public int Minute { get => minute; set => CurrentMinute = new Java.Lang.Integer(value); }
		public bool Is24HourView { get; private set; }
		public void SetIs24HourView(Java.Lang.Boolean is24HourView) => Is24HourView = is24HourView;
		public event EventHandler<TimeChangedEventArgs> TimeChanged;
		/// <summary>"HH:mm".</summary>
		internal override void OnHostType(string text)
		{
			if (!TimeSpan.TryParseExact(text.Trim(), "h\\:mm", CultureInfo.InvariantCulture, out var t)) throw new Android.Host.CommandException("A time as HH:mm, please");
			hour = new Java.Lang.Integer(t.Hours);
			CurrentMinute = new Java.Lang.Integer(t.Minutes);
		}
		internal override string ScreenState() => $"{(int)hour:00}:{(int)minute:00}";
	}

	public enum NumberPickerScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
	public class NumberPicker : LinearLayout
	{
		public interface IOnScrollListener : Android.Runtime.IJavaObject { void OnScrollStateChange(NumberPicker view, NumberPickerScrollState scrollState); }
		public interface IOnValueChangeListener : Android.Runtime.IJavaObject { void OnValueChange(NumberPicker picker, int oldVal, int newVal); }
		public class ValueChangeEventArgs : EventArgs
		{
			public ValueChangeEventArgs(int oldVal, int newVal) { OldVal = oldVal; NewVal = newVal; }
			public int OldVal { get; }
			public int NewVal { get; }
		}
		public NumberPicker(Context context) : base(context) { }
		public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
		/// <summary>The divider drawable (the app sets its colour by reflection).</summary>
		Drawable mSelectionDivider;
		string[] displayed;
		IOnScrollListener scrollListener;
		IOnValueChangeListener valueListener;
		public int MinValue { get; set; }
		public int MaxValue { get; set; }
		/// <summary>
		/// The value is not clamped to MinValue..MaxValue, whereas Android's setValue clamps it, or
		/// wraps it when WrapSelectorWheel is on.
		/// </summary>
		public int Value { get; set; }
		public bool WrapSelectorWheel { get; set; }
		public event EventHandler<ValueChangeEventArgs> ValueChanged;
		public string[] GetDisplayedValues() => displayed;
		public void SetDisplayedValues(string[] values) => displayed = values;
		public void SetOnScrollListener(IOnScrollListener l) => scrollListener = l;
		public void SetOnValueChangedListener(IOnValueChangeListener l) => valueListener = l;
		/// <summary>The person turns the wheel to a value (a number, or one of the displayed values).</summary>
		internal override void OnHostType(string text)
		{
			var i = displayed == null ? -1 : Array.IndexOf(displayed, text.Trim());
			if (i < 0 && !int.TryParse(text.Trim(), out _))
				throw new Android.Host.CommandException("Not a value of this picker; its values: " + (displayed == null ? $"{MinValue}..{MaxValue}" : string.Join(", ", displayed)));
			var v = i >= 0 ? MinValue + i : int.Parse(text.Trim());
			if (v < MinValue || v > MaxValue) throw new Android.Host.CommandException($"The value must be {MinValue}..{MaxValue}");
			var old = Value;
			scrollListener?.OnScrollStateChange(this, NumberPickerScrollState.TouchScroll);
			Value = v;
			valueListener?.OnValueChange(this, old, v);
			ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, v));
			scrollListener?.OnScrollStateChange(this, NumberPickerScrollState.Idle);
		}
		internal override string ScreenState()
		{
			var i = Value - MinValue;
			return displayed != null && i >= 0 && i < displayed.Length ? $"= {displayed[i]}" : $"= {Value} ({MinValue}..{MaxValue})";
		}
	}
}
