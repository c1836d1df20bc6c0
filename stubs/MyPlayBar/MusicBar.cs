// Stand-in for MyPlayBar.MusicBar (a slider control): the classrooms' courseware player uses it for the play
// position and the volume. Setting Value in code raises no event (the position timer sets it many times a
// second); a user's click or drag moves it and raises OnValueChanged once, when the mouse is released.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyPlayBar
{
    public class MusicBar : UserControl
    {
        private const int ThumbSize = 12;

        private int _barWidth = 4;
        private double _maxValue = 100;
        private double _value;
        private bool _dragging;
        private double _valueAtPress;

        public MusicBar()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            this.Size = new Size(200, 20);
        }

        /// <summary>Tells of a value the user chose.</summary>
        public delegate void ValueChanged(MusicBar sender, double value);

        /// <summary>Raised when the user has clicked or dragged the bar to a new value (never when code sets Value).</summary>
        public event ValueChanged OnValueChanged;

        /// <summary>The thickness of the track in pixels.</summary>
        [DefaultValue(4)]
        public int BarWidth
        {
            get { return _barWidth; }
            set
            {
                _barWidth = Math.Max(1, value);
                this.Invalidate();
            }
        }

        /// <summary>The value at the right end (the left end is 0).</summary>
        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = Math.Max(0, value);
                _value = Math.Min(_value, _maxValue);
                this.Invalidate();
            }
        }

        /// <summary>The position, 0 to MaxValue. Setting it moves the thumb and raises no event.</summary>
        public double Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(0, Math.Min(_maxValue, value));
                this.Invalidate();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle track = this.TrackBounds;
            int thumbX = this.ValueToX(_value);
            Color done = this.Enabled ? Color.FromArgb(247, 119, 25) : Color.Gray;
            using (Brush rest = new SolidBrush(Color.FromArgb(120, 120, 120)))
            using (Brush played = new SolidBrush(done))
            using (Brush thumb = new SolidBrush(this.Enabled ? Color.White : Color.LightGray))
            {
                e.Graphics.FillRectangle(rest, track);
                e.Graphics.FillRectangle(played, track.Left, track.Top, thumbX - track.Left, track.Height);
                e.Graphics.FillEllipse(thumb, thumbX - ThumbSize / 2, this.Height / 2 - ThumbSize / 2, ThumbSize, ThumbSize);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !this.Enabled)
            {
                return;
            }
            _dragging = true;
            _valueAtPress = _value;
            this.Capture = true;
            this.Value = this.XToValue(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging)
            {
                this.Value = this.XToValue(e.X);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_dragging)
            {
                return;
            }
            _dragging = false;
            this.Capture = false;
            this.Value = this.XToValue(e.X);
            ValueChanged handler = this.OnValueChanged;
            if (handler != null && _value != _valueAtPress)
            {
                handler(this, _value);
            }
        }

        private Rectangle TrackBounds
        {
            get { return new Rectangle(ThumbSize / 2, (this.Height - _barWidth) / 2, Math.Max(1, this.Width - ThumbSize), _barWidth); }
        }

        private int ValueToX(double value)
        {
            Rectangle track = this.TrackBounds;
            return track.Left + (_maxValue <= 0 ? 0 : (int)Math.Round(track.Width * value / _maxValue));
        }

        private double XToValue(int x)
        {
            Rectangle track = this.TrackBounds;
            double ratio = Math.Max(0, Math.Min(1, (double)(x - track.Left) / track.Width));
            return ratio * _maxValue;
        }
    }
}
