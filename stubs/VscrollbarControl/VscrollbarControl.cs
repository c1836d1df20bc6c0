// Stand-in for VscrollbarControl.VscrollbarControl (a custom vertical scroll bar): the course lists place it
// beside their list panel. Value runs from 0 to 100 (a percentage of the scrollable range); dragging the
// slider, clicking the track or turning the mouse wheel changes it and raises Scroll.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VscrollbarControl
{
    /// <summary>
    /// Draws its own track and slider. The slider's top is TravelHeight * Value / 100, so a control
    /// 200 pixels high with a 100-pixel slider has a travel of 100, and Value 40 puts the slider's
    /// top at 40. The mouse handlers map the pointer's Y back through the same scale, less the grab
    /// offset, and the Value setter clamps the result to 0..100. When the slider is as tall as the
    /// control, the travel is zero and a drag pins Value at 0. Scroll is raised only when Value
    /// changed, or with EndScroll when the button is released.
    /// </summary>
    public class VscrollbarControl : Control
    {
        private const int Maximum = 100;

        private int _value;
        private int _sliderHeight = 100;
        private double _sliderWidthPercent = 0.5;
        private bool _dragging;
        private bool _mouseOver;
        private int _dragOffset;

        public VscrollbarControl()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw, true);
            this.BottomColor = Color.FromArgb(51, 51, 59);
            this.SliderColor = Color.FromArgb(104, 104, 104);
            this.MouseOverSliderColor = Color.FromArgb(158, 158, 158);
            this.MouseDownSliderColor = Color.FromArgb(158, 158, 158);
            this.SmallChange = 5;
            this.Size = new Size(21, 200);
        }

        /// <summary>Raised when the user moves the slider.</summary>
        public event ScrollEventHandler Scroll;

        /// <summary>The track colour.</summary>
        public Color BottomColor { get; set; }

        public Color SliderColor { get; set; }

        public Color MouseOverSliderColor { get; set; }

        public Color MouseDownSliderColor { get; set; }

        /// <summary>The slider's length in pixels.</summary>
        public int SliderHeight
        {
            get { return _sliderHeight; }
            set
            {
                _sliderHeight = Math.Max(1, value);
                this.Invalidate();
            }
        }

        /// <summary>The slider's width as a part of the control's width (0 to 1).</summary>
        public double SliderWidthPercent
        {
            get { return _sliderWidthPercent; }
            set
            {
                _sliderWidthPercent = Math.Max(0, Math.Min(1, value));
                this.Invalidate();
            }
        }

        /// <summary>How much one mouse-wheel notch moves Value.</summary>
        public int SmallChange { get; set; }

        /// <summary>The position, 0 (top) to 100 (bottom). Setting it in code raises no event.</summary>
        public int Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(0, Math.Min(Maximum, value));
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush track = new SolidBrush(this.BottomColor))
            {
                e.Graphics.FillRectangle(track, this.ClientRectangle);
            }
            Color color = _dragging ? this.MouseDownSliderColor : (_mouseOver ? this.MouseOverSliderColor : this.SliderColor);
            using (Brush slider = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(slider, this.SliderBounds);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Rectangle slider = this.SliderBounds;
            _dragging = true;
            _dragOffset = slider.Contains(e.Location) ? e.Y - slider.Top : slider.Height / 2;
            this.Capture = true;
            this.MoveSliderTo(e.Y, ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool over = this.SliderBounds.Contains(e.Location);
            if (over != _mouseOver)
            {
                _mouseOver = over;
                this.Invalidate();
            }
            if (_dragging)
            {
                this.MoveSliderTo(e.Y, ScrollEventType.ThumbTrack);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_dragging)
            {
                _dragging = false;
                this.Capture = false;
                this.MoveSliderTo(e.Y, ScrollEventType.EndScroll);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseOver = false;
            this.Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int old = _value;
            this.Value = _value - Math.Sign(e.Delta) * this.SmallChange;
            this.RaiseScroll(e.Delta > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement, old);
        }

        private int TravelHeight
        {
            get { return Math.Max(0, this.Height - Math.Min(_sliderHeight, this.Height)); }
        }

        private Rectangle SliderBounds
        {
            get
            {
                int width = Math.Max(1, (int)(this.Width * _sliderWidthPercent));
                int top = this.TravelHeight * _value / Maximum;
                return new Rectangle((this.Width - width) / 2, top, width, Math.Min(_sliderHeight, this.Height));
            }
        }

        private void MoveSliderTo(int y, ScrollEventType type)
        {
            int old = _value;
            int travel = this.TravelHeight;
            this.Value = travel == 0 ? 0 : (int)Math.Round((double)(y - _dragOffset) * Maximum / travel);
            this.RaiseScroll(type, old);
        }

        private void RaiseScroll(ScrollEventType type, int oldValue)
        {
            ScrollEventHandler handler = this.Scroll;
            if (handler != null && (oldValue != _value || type == ScrollEventType.EndScroll))
            {
                handler(this, new ScrollEventArgs(type, oldValue, _value, ScrollOrientation.VerticalScroll));
            }
        }
    }
}
