// Stand-in for the text, button, image and progress widgets of Android.Widget (Mono.Android): they keep their state and raise their events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        /// <summary>Reads android:text and android:hint ("@string/x" read from the app's values).</summary>
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a)
            {
                text = a.Text("text") ?? "";
                Hint = a.Text("hint");
            }
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Setting it raises TextChanged.</summary>
        public string Text
        {
            get => text;
            set
            {
                var before = text;
                text = value ?? "";
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text, 0, before.Length, text.Length));
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            // Spans set through TextFormatted are lost, because only the plain string is kept.
            get => new Java.Lang.String(text);
            set => Text = value?.ToString();
        }

        public string Hint { get; set; }

        public int MaxWidth { get; private set; } = int.MaxValue;

        public int MaxLines { get; private set; } = int.MaxValue;

        public float TextSize { get; private set; } = 14;

        public ColorStateList TextColors { get; private set; } = new ColorStateList(Color.Black.ToArgb());

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>
        /// The buffer type is ignored and any spans are lost, because only the ToString result is
        /// kept.
        /// </summary>
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();

        public void SetTextColor(Color color) => TextColors = new ColorStateList(color.ToArgb());

        public void SetTextColor(ColorStateList colors) => TextColors = colors;

        /// <summary>
        /// The unit is ignored and the size is stored as given. Android converts it to pixels, and
        /// TextSize reads back in pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetMaxWidth(int maxPixels) => MaxWidth = maxPixels;

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        /// <summary>The keyboard's action key: raises EditorAction.</summary>
        public virtual void OnEditorAction(ImeAction actionCode) => EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>A click toggles Checked and raises CheckedChange.</summary>
    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a)
                isChecked = a.Android("checked") == "true";
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// This always returns true. Android returns whatever the base PerformClick gives, and here
        /// the base gives false for a disabled button or one with no listener.
        /// </summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            public bool IsChecked { get; }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        /// <summary>Reads android:src as a drawable resource.</summary>
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a && a.IdValue("src") is int src)
                Drawable = Resources.GetDrawable(src);
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        public Drawable Drawable { get; private set; }

        public Matrix ImageMatrix { get; set; } = new Matrix();

        public ScaleType GetScaleType() => scaleType;
        ScaleType scaleType = ScaleType.FitCenter;

        public void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);

        public void SetImageResource(int resId) => Drawable = Resources.GetDrawable(resId);

        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;

            ScaleType(string name) { this.name = name; }

            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
            public static ScaleType Matrix { get; } = new ScaleType("MATRIX");

            public override string ToString() => name;
        }
    }

    public class ProgressBar : View
    {
        int progress;

        public ProgressBar(Context context) : base(context) { }

        /// <summary>Reads android:max and android:progress.</summary>
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a)
            {
                Max = int.TryParse(a.Android("max"), out var max) ? max : 100;
                progress = int.TryParse(a.Android("progress"), out var p) ? p : 0;
            }
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        /// <summary>
        /// Lowering Max leaves Progress above it in this stub. Android's SetMax clamps the progress
        /// down to the new max.
        /// </summary>
        public int Max { get; set; } = 100;

        /// <summary>Kept within 0..Max.</summary>
        public int Progress
        {
            get => progress;
            set => SetProgress(value, false);
        }

        internal virtual void SetProgress(int value, bool fromUser) => progress = Math.Clamp(value, 0, Max);
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;

        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

        internal override void SetProgress(int value, bool fromUser)
        {
            var before = Progress;
            base.SetProgress(value, fromUser);
            if (Progress != before)
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
        }

        /// <summary>What a finger does: start tracking, move to the value, stop tracking.</summary>
        internal void Drag(int value)
        {
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            SetProgress(value, true);
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }

            public int Progress { get; }

            public bool FromUser { get; }
        }

        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }

            public SeekBar SeekBar { get; }
        }

        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }

            public SeekBar SeekBar { get; }
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }
}
