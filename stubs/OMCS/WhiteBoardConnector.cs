// Stand-in for OMCS.Passive.WhiteBoard.WhiteBoardConnector (the OMCS SDK's shared-whiteboard control) and its
// WhiteBoardZoomFactor: the classrooms host it and CustomToolbar drives it. There is no OMCS server here, so it
// is a plain local whiteboard: it draws the images inserted and the shapes of the chosen view type on its
// Canvas (in page coordinates, scaled by ZoomFactor), and BeginConnect ends with ConnectEnded(Succeed).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using ESBasic;
using OMCS.Engine.Paint.Views;

namespace OMCS.Passive.WhiteBoard
{
    /// <summary>The zoom of the page on the canvas. The classroom designer names 100 % as _100.</summary>
    public enum WhiteBoardZoomFactor
    {
        Percent_100 = 100,
        _100 = Percent_100,
        Percent_150 = 150
    }

    public class WhiteBoardConnector : UserControl
    {
        private readonly WhiteBoardCanvas _canvas;
        private readonly List<PaintView> _views = new List<PaintView>();
        private ViewType _viewType = ViewType.Cursor;
        private Color _lineColor = Color.Black;
        private Color _filledColor = Color.Transparent;
        private int _lineWidth = 3;
        private bool _lineDash;
        private Font _textFont = new Font(FontFamily.GenericSansSerif, 16F);
        private Color _textColor = Color.Black;
        private Size _pageSize = new Size(1280, 720);
        private WhiteBoardZoomFactor _zoomFactor = WhiteBoardZoomFactor.Percent_100;
        private Image _backImageOfPage;
        private bool _laserPointer;
        private Point? _laserLocation;
        private ShapeView _drawing;
        private TextBox _textInput;

        public WhiteBoardConnector()
        {
            this.BackColor = Color.White;
            this.IsManager = true;
            this.AutoScroll = true;
            _canvas = new WhiteBoardCanvas(this);
            _canvas.Location = new Point(0, 0);
            _canvas.Size = _pageSize;
            this.Controls.Add(_canvas);
        }

        /// <summary>Raised on a pool thread when BeginConnect has finished.</summary>
        public event CbGeneric<ConnectResult> ConnectEnded;

        /// <summary>The control the page is drawn on and whose mouse events draw.</summary>
        public Control Canvas
        {
            get { return _canvas; }
        }

        /// <summary>Whether this user may draw (false: mouse input on the canvas draws nothing).</summary>
        public bool IsManager { get; set; }

        /// <summary>True: only watching, mouse input on the canvas draws nothing.</summary>
        public bool WatchingOnly { get; set; }

        /// <summary>The SDK's own toolbar; the stand-in has none, so this is only kept.</summary>
        public bool ToolBarVisiable { get; set; }

        /// <summary>The page size in page coordinates (unzoomed pixels).</summary>
        public Size PageSize
        {
            get { return _pageSize; }
            set
            {
                _pageSize = value;
                this.LayoutCanvas();
            }
        }

        /// <summary>Whether a grey frame is drawn round the page.</summary>
        public bool DisplayPageBorder { get; set; }

        public WhiteBoardZoomFactor ZoomFactor
        {
            get { return _zoomFactor; }
            set
            {
                _zoomFactor = value;
                this.LayoutCanvas();
            }
        }

        /// <summary>An image drawn under every view, at the page origin (null: plain white).</summary>
        public Image BackImageOfPage
        {
            get { return _backImageOfPage; }
            set
            {
                _backImageOfPage = value;
                _canvas.Invalidate();
            }
        }

        // Designer settings of the shared whiteboard (courseware, reconnection, time-outs, menus). The local
        // stand-in has no courseware channel or server, so they are only kept.
        public bool AutoAdaptiveCoursewareImageSize { get; set; }

        public bool AutoReconnect { get; set; }

        public bool ContextMenuEnglish { get; set; }

        public bool CoursewareEnabled { get; set; }

        public bool FocusOnNewViewByOther { get; set; }

        public Point CoursewareImageLocation { get; set; }

        public int Timeout4LoadContent { get; set; }

        public int WaitOwnerOnlineSpanInSecs { get; set; }

        /// <summary>Joins the whiteboard of roomId; ConnectEnded(Succeed) follows on a pool thread.</summary>
        public void BeginConnect(string roomId)
        {
            // The roomId argument is ignored and no server is contacted, so Succeed is always
            // reported. Every connector here shows only its own local page, whereas the SDK's
            // connector joins the named room's shared whiteboard.
            ThreadPool.QueueUserWorkItem(delegate
            {
                CbGeneric<ConnectResult> handler = this.ConnectEnded;
                if (handler != null)
                {
                    handler(ConnectResult.Succeed);
                }
            });
        }

        /// <summary>Leaves the whiteboard; what is drawn stays on the canvas.</summary>
        public void Disconnect()
        {
        }

        /// <summary>The tool that mouse input on the canvas uses from now on.</summary>
        public void SetCurrentViewType(ViewType viewType)
        {
            this.CommitTextInput();
            _viewType = viewType;
            _canvas.Cursor = (viewType == ViewType.Cursor || viewType == ViewType.None) ? Cursors.Default : Cursors.Cross;
        }

        public void SetLineColor(Color color)
        {
            _lineColor = color;
        }

        /// <summary>The fill of rectangles, ellipses and triangles (Transparent: not filled).</summary>
        public void SetFilledColor(Color color)
        {
            _filledColor = color;
        }

        public void SetLineWidth(int width)
        {
            _lineWidth = width;
        }

        public void SetLineDash(bool dash)
        {
            _lineDash = dash;
        }

        public void SetTextFormat(Font font, Color color)
        {
            _textFont = font;
            _textColor = color;
        }

        /// <summary>Inserts an image with its top-left corner at location (page coordinates).</summary>
        public void InsertImage(Image image, Point location)
        {
            if (image == null)
            {
                return;
            }
            this.AddView(new ImageView((Image)image.Clone(), new Rectangle(location, image.Size)));
        }

        /// <summary>Lets the user pick an image file and inserts it at the page origin, shrunk to the page.</summary>
        public void InsertImageFromFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.jpg;*.jpeg;*.png;*.gif|All files|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                Image image;
                using (Image loaded = Image.FromFile(dialog.FileName))
                {
                    image = new Bitmap(loaded);
                }
                this.AddView(new ImageView(image, this.FitToPage(image.Size)));
            }
        }

        /// <summary>Takes a picture of the primary screen and inserts it at the page origin, shrunk to the page.</summary>
        public void CaptureScreen()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            Bitmap screen = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(screen))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            this.AddView(new ImageView(screen, this.FitToPage(screen.Size)));
        }

        /// <summary>Removes the topmost view under location (page coordinates), if any.</summary>
        public void RemoveView(Point location)
        {
            for (int i = _views.Count - 1; i >= 0; i--)
            {
                if (_views[i].HitTest(location))
                {
                    _views[i].Dispose();
                    _views.RemoveAt(i);
                    _canvas.Invalidate();
                    return;
                }
            }
        }

        /// <summary>Turns the laser pointer (a red dot following the mouse over the canvas) on or off.</summary>
        public void ChangeLaserPointerState()
        {
            _laserPointer = !_laserPointer;
            _laserLocation = null;
            _canvas.Invalidate();
        }

        /// <summary>
        /// The page as drawn now (background, images and shapes, unzoomed), cut to area (page coordinates);
        /// null for an empty area.
        /// </summary>
        public Bitmap GetCurrentImage(Rectangle area)
        {
            if (area.Width <= 0 || area.Height <= 0)
            {
                return null;
            }
            Bitmap bitmap = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.TranslateTransform(-area.X, -area.Y);
                this.PaintPage(g, false);
            }
            return bitmap;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (PaintView view in _views)
                {
                    view.Dispose();
                }
                _views.Clear();
            }
            base.Dispose(disposing);
        }

        private float Zoom
        {
            get { return (int)_zoomFactor / 100f; }
        }

        private void LayoutCanvas()
        {
            _canvas.Size = new Size((int)(_pageSize.Width * this.Zoom), (int)(_pageSize.Height * this.Zoom));
            _canvas.Invalidate();
        }

        private Rectangle FitToPage(Size size)
        {
            double scale = Math.Min(1.0, Math.Min((double)_pageSize.Width / size.Width, (double)_pageSize.Height / size.Height));
            return new Rectangle(0, 0, (int)(size.Width * scale), (int)(size.Height * scale));
        }

        private void AddView(PaintView view)
        {
            // Views live only in this control's list. Nothing drawn, inserted or removed here
            // reaches other members of a room, unlike the SDK's shared whiteboard, which passes
            // them on through its server.
            _views.Add(view);
            _canvas.Invalidate();
        }

        private bool CanDraw
        {
            get { return this.IsManager && !this.WatchingOnly; }
        }

        private Point ToPage(Point canvasPoint)
        {
            return new Point((int)(canvasPoint.X / this.Zoom), (int)(canvasPoint.Y / this.Zoom));
        }

        private void PaintPage(Graphics g, bool withOverlay)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (_backImageOfPage != null)
            {
                g.DrawImage(_backImageOfPage, 0, 0, _backImageOfPage.Width, _backImageOfPage.Height);
            }
            foreach (PaintView view in _views)
            {
                view.Draw(g);
            }
            if (!withOverlay)
            {
                return;
            }
            if (_drawing != null)
            {
                _drawing.Draw(g);
            }
            if (this.DisplayPageBorder)
            {
                using (Pen pen = new Pen(Color.Gray))
                {
                    g.DrawRectangle(pen, 0, 0, _pageSize.Width - 1, _pageSize.Height - 1);
                }
            }
            if (_laserPointer && _laserLocation.HasValue)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(200, Color.Red)))
                {
                    g.FillEllipse(brush, _laserLocation.Value.X - 6, _laserLocation.Value.Y - 6, 12, 12);
                }
            }
        }

        private void OnCanvasPaint(PaintEventArgs e)
        {
            e.Graphics.ScaleTransform(this.Zoom, this.Zoom);
            this.PaintPage(e.Graphics, true);
        }

        private void OnCanvasMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !this.CanDraw)
            {
                return;
            }
            this.CommitTextInput();
            Point p = this.ToPage(e.Location);
            switch (_viewType)
            {
                case ViewType.FreePen:
                case ViewType.Line:
                case ViewType.UpArrow:
                case ViewType.DoubleArrow:
                case ViewType.Rectangle:
                case ViewType.Ellipse:
                case ViewType.Triangle:
                    _drawing = new ShapeView(_viewType, p, _lineColor, _filledColor, _lineWidth, _lineDash);
                    _canvas.Capture = true;
                    break;
                case ViewType.Text:
                    this.BeginTextInput(e.Location, p);
                    break;
            }
        }

        private void OnCanvasMouseMove(MouseEventArgs e)
        {
            Point p = this.ToPage(e.Location);
            if (_laserPointer)
            {
                _laserLocation = p;
                _canvas.Invalidate();
            }
            if (_drawing != null)
            {
                _drawing.MoveTo(p);
                _canvas.Invalidate();
            }
        }

        private void OnCanvasMouseUp(MouseEventArgs e)
        {
            if (_drawing == null)
            {
                return;
            }
            _drawing.MoveTo(this.ToPage(e.Location));
            ShapeView done = _drawing;
            _drawing = null;
            _canvas.Capture = false;
            if (done.IsVisible)
            {
                this.AddView(done);
            }
            else
            {
                _canvas.Invalidate();
            }
        }

        private void BeginTextInput(Point canvasLocation, Point pageLocation)
        {
            _textInput = new TextBox();
            _textInput.BorderStyle = BorderStyle.FixedSingle;
            _textInput.Font = new Font(_textFont.FontFamily, _textFont.Size * this.Zoom, _textFont.Style);
            _textInput.ForeColor = _textColor;
            _textInput.Location = canvasLocation;
            _textInput.Width = 200;
            _textInput.Tag = pageLocation;
            _textInput.KeyDown += delegate(object sender, KeyEventArgs ke)
            {
                if (ke.KeyCode == Keys.Enter)
                {
                    ke.SuppressKeyPress = true;
                    this.CommitTextInput();
                }
            };
            _textInput.LostFocus += delegate { this.CommitTextInput(); };
            _canvas.Controls.Add(_textInput);
            _textInput.Focus();
        }

        private void CommitTextInput()
        {
            TextBox input = _textInput;
            if (input == null)
            {
                return;
            }
            _textInput = null;
            if (input.Text.Length > 0)
            {
                this.AddView(new TextView(input.Text, (Font)_textFont.Clone(), _textColor, (Point)input.Tag));
            }
            _canvas.Controls.Remove(input);
            input.Dispose();
        }

        /// <summary>The drawing surface: a double-buffered control painting the connector's page.</summary>
        private class WhiteBoardCanvas : Control
        {
            private readonly WhiteBoardConnector _owner;

            public WhiteBoardCanvas(WhiteBoardConnector owner)
            {
                _owner = owner;
                this.BackColor = Color.White;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                _owner.OnCanvasPaint(e);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                _owner.OnCanvasMouseDown(e);
                base.OnMouseDown(e);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                _owner.OnCanvasMouseMove(e);
                base.OnMouseMove(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                _owner.OnCanvasMouseUp(e);
                base.OnMouseUp(e);
            }
        }

        /// <summary>One thing drawn on the page (page coordinates).</summary>
        private abstract class PaintView : IDisposable
        {
            public abstract void Draw(Graphics g);

            public abstract bool HitTest(Point p);

            public virtual void Dispose()
            {
            }
        }

        private class ImageView : PaintView
        {
            private readonly Image _image;
            private readonly Rectangle _bounds;

            public ImageView(Image image, Rectangle bounds)
            {
                _image = image;
                _bounds = bounds;
            }

            public override void Draw(Graphics g)
            {
                g.DrawImage(_image, _bounds);
            }

            public override bool HitTest(Point p)
            {
                return _bounds.Contains(p);
            }

            public override void Dispose()
            {
                _image.Dispose();
            }
        }

        private class TextView : PaintView
        {
            private readonly string _text;
            private readonly Font _font;
            private readonly Color _color;
            private readonly Point _location;
            private Rectangle _bounds;

            public TextView(string text, Font font, Color color, Point location)
            {
                _text = text;
                _font = font;
                _color = color;
                _location = location;
                _bounds = new Rectangle(location, TextRenderer.MeasureText(text, font));
            }

            public override void Draw(Graphics g)
            {
                using (Brush brush = new SolidBrush(_color))
                {
                    g.DrawString(_text, _font, brush, _location);
                }
            }

            public override bool HitTest(Point p)
            {
                return _bounds.Contains(p);
            }

            public override void Dispose()
            {
                _font.Dispose();
            }
        }

        private class ShapeView : PaintView
        {
            private readonly ViewType _type;
            private readonly List<Point> _points = new List<Point>();
            private readonly Color _lineColor;
            private readonly Color _fillColor;
            private readonly int _width;
            private readonly bool _dash;

            public ShapeView(ViewType type, Point start, Color lineColor, Color fillColor, int width, bool dash)
            {
                _type = type;
                _points.Add(start);
                _points.Add(start);
                _lineColor = lineColor;
                _fillColor = fillColor;
                _width = Math.Max(1, width);
                _dash = dash;
            }

            /// <summary>Whether the shape has any extent (a click without a drag draws nothing).</summary>
            public bool IsVisible
            {
                get { return this.Bounds.Width > 1 || this.Bounds.Height > 1; }
            }

            private Rectangle Bounds
            {
                get
                {
                    int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
                    foreach (Point p in _points)
                    {
                        left = Math.Min(left, p.X);
                        top = Math.Min(top, p.Y);
                        right = Math.Max(right, p.X);
                        bottom = Math.Max(bottom, p.Y);
                    }
                    return Rectangle.FromLTRB(left, top, right, bottom);
                }
            }

            public void MoveTo(Point p)
            {
                if (_type == ViewType.FreePen)
                {
                    _points.Add(p);
                }
                else
                {
                    _points[_points.Count - 1] = p;
                }
            }

            public override void Draw(Graphics g)
            {
                using (Pen pen = new Pen(_lineColor, _width))
                {
                    if (_dash)
                    {
                        pen.DashStyle = DashStyle.Dash;
                    }
                    Point a = _points[0];
                    Point b = _points[_points.Count - 1];
                    Rectangle box = this.Bounds;
                    switch (_type)
                    {
                        case ViewType.FreePen:
                            g.DrawLines(pen, _points.ToArray());
                            break;
                        case ViewType.Line:
                            g.DrawLine(pen, a, b);
                            break;
                        case ViewType.UpArrow:
                            pen.CustomEndCap = new AdjustableArrowCap(4, 4);
                            g.DrawLine(pen, a, b);
                            break;
                        case ViewType.DoubleArrow:
                            pen.CustomStartCap = new AdjustableArrowCap(4, 4);
                            pen.CustomEndCap = new AdjustableArrowCap(4, 4);
                            g.DrawLine(pen, a, b);
                            break;
                        case ViewType.Rectangle:
                            this.Fill(g, delegate(Brush brush) { g.FillRectangle(brush, box); });
                            g.DrawRectangle(pen, box);
                            break;
                        case ViewType.Ellipse:
                            this.Fill(g, delegate(Brush brush) { g.FillEllipse(brush, box); });
                            g.DrawEllipse(pen, box);
                            break;
                        case ViewType.Triangle:
                            Point[] corners = new Point[]
                            {
                                new Point(box.Left + box.Width / 2, box.Top),
                                new Point(box.Right, box.Bottom),
                                new Point(box.Left, box.Bottom)
                            };
                            this.Fill(g, delegate(Brush brush) { g.FillPolygon(brush, corners); });
                            g.DrawPolygon(pen, corners);
                            break;
                    }
                }
            }

            private void Fill(Graphics g, Action<Brush> fill)
            {
                if (_fillColor.A == 0)
                {
                    return;
                }
                using (Brush brush = new SolidBrush(_fillColor))
                {
                    fill(brush);
                }
            }

            public override bool HitTest(Point p)
            {
                Rectangle box = this.Bounds;
                box.Inflate(_width + 4, _width + 4);
                return box.Contains(p);
            }
        }
    }
}
