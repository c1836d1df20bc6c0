/*
 * Shows a student's scheduled lessons as a month grid of day rows set against a 6:00–24:00 time
 * axis, one month at a time, chosen from a twelve-month picker that starts at the current month.
 * The constructor turns the teacher courses into colored palette buttons. It then sorts the
 * incoming lessons by year-month key and by day into minutes-from-midnight records. Selecting a
 * month first writes the buttons on screen back into those records, then rebuilds the row layout
 * and the two background bitmaps, then places one button per lesson. It reuses the previous
 * month's buttons and a hidden pool before creating new ones. All positions use one scale: 84
 * pixels per hour counted from 6:00, and 25 pixels per row.
 */
using LanriLor.Utility;
using LanriLor.WebReference;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using LanriLor.UI.Common;
using LanriLor.Model;
using LanriLor.Properties;
using ESBasic.Security;

namespace LanriLor.UI.Student
{
    using User = LanriLor.WebReference.User;

    public class FrmViewAllCourse : Form
    {
        /// <summary>
        /// Used in two ways: as extra scroll range below the grid, and as the threshold below which
        /// minutes get a leading zero.
        /// </summary>
        private const int DELETE_SIZE = 10;
        private const int BUTTON_HEIGHT = 20;
        /// <summary>
        /// Pixel offset of the half hour inside an hour column (84 / 2), used to draw taller ticks
        /// at the half hour.
        /// </summary>
        private const int MIN_WIDTH = 42;
        /// <summary>
        /// Pixel width of the time axis: 18 hours (6 to 24) × 84 px.
        /// </summary>
        private const int TIME_WIDTH = 1512;
        /// <summary>
        /// Pixels per hour, so one minute is 84 / 60 = 1.4 px; every pixel-to-time conversion uses
        /// this ratio.
        /// </summary>
        private const int HOUR_INTERVAL = 84;
        /// <summary>
        /// Tick spacing of 7 px, which is 5 minutes at 1.4 px per minute; also the vertical text
        /// offset inside a row.
        /// </summary>
        private const int TIME_INTERVAL = 7;
        /// <summary>
        /// Height of every day row and every week header row; all row tops are multiples of this
        /// value.
        /// </summary>
        private const int DAY_INTERVAL = 25;
        /// <summary>
        /// Vertical gap that puts a 20 px lesson button inside a 25 px row: 3 px above and 2 px
        /// below.
        /// </summary>
        private const int BUTTON_TOP = 3;
        private FrmHistoryLessons _frmHistoryLessons;
        /// <summary>
        /// Shared between the history fetch and the click handler: it carries the abort flag, the
        /// error text and the fetched list.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();
        /// <summary>
        /// Lessons keyed by year * 100 + month, then by day of month; a month's entry is rewritten
        /// each time the view leaves that month.
        /// </summary>
        private Dictionary<int, MonthTime> _monthTimeList = new Dictionary<int, MonthTime>();
        /// <summary>
        /// View state shared by the layout, drawing and placement methods.
        /// </summary>
        private Editor _editor = new Editor();
        /// <summary>
        /// Pool of hidden lesson buttons that stay parented to the grid panel until
        /// GetTimeSlotControl reuses them.
        /// </summary>
        private List<TimeSlotControl> _recoveryList = new List<TimeSlotControl>();
        /// <summary>
        /// Keyed by CourseSource instance; lessons and lesson buttons must hold the same instance
        /// to find their course name and color.
        /// </summary>
        private Dictionary<CourseSource, TeacherCourse> _teacherCourseList = new Dictionary<CourseSource, TeacherCourse>();
        /// <summary>
        /// Bitmaps of the current month's day column and time grid, replaced on every month switch.
        /// </summary>
        private Image _dayImage;
        private Image _timeImage;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pbRightVertical;
        private System.Windows.Forms.PictureBox pbLeftVertical;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pbDay;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.Panel pnTime;
        private System.Windows.Forms.PictureBox pbTime;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.FlowLayoutPanel pnlCourseList;
        private System.Windows.Forms.ComboBox cbYearMonth;
        /// <summary>
        /// Stays hidden; its Font is used for all text drawn onto the two bitmaps.
        /// </summary>
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button btnHistoryLessons;

        /// <summary>
        /// The order of steps matters. StartDate must be set before InitYearMonth, and
        /// InitTeacherCourse must run before InitLessons, which looks courses up by id. Setting
        /// SelectedIndex last fires the month handler, which draws the first month using all of the
        /// state built here.
        /// </summary>
        public FrmViewAllCourse(WebReference.TeacherCourse[] teacherCourseList, List<WebReference.Lessons> lessonsList)
        {
            InitializeComponent();
            // Midnight of today, so lessons that start earlier today still pass the StartDate
            // filter in InitLessons.
            this._editor.StartDate = System.DateTime.Now.Date;
            this._editor.StartYearMonth = this._editor.StartDate.Year * 100 + this._editor.StartDate.Month;
            List<int> yearMonthList = this.InitYearMonth();
            // Reparenting into pnTime puts the markers in grid coordinates, so SetStretchControl
            // can use row tops directly, and they scroll with the grid.
            this.pbLeftVertical.Parent = this.pnTime;
            this.pbLeftVertical.BringToFront();
            this.pbRightVertical.Parent = this.pnTime;
            this.pbRightVertical.BringToFront();
            this.label.Parent = this.pnTime;
            this.InitTeacherCourse(teacherCourseList);
            // First throws InvalidOperationException when no course was passed, so the course
            // array must not be empty.
            KeyValuePair<CourseSource, TeacherCourse> firstCourse = this._teacherCourseList.First<KeyValuePair<CourseSource, TeacherCourse>>();
            this._editor.Course = firstCourse.Value.Button;
            this.InitLessons(yearMonthList, lessonsList);
            // Fires cbYearMonth_SelectedIndexChanged while _editor.YearMonth is still 0, which
            // takes its first-display path.
            this.cbYearMonth.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the twelve combo items and their keys in the same order. It starts from the 1st
        /// so AddMonths never has to clamp a day; month 12 of year Y is followed by key
        /// (Y+1)*100+1. The month is padded to two digits, so removing the dash from an item gives
        /// back exactly its key.
        /// </summary>
        private List<int> InitYearMonth()
        {
            DateTime date = new DateTime(this._editor.StartDate.Year, this._editor.StartDate.Month, 1);
            List<int> yearMonthList = new List<int>();
            for (int index = 0; index < 12; index++)
            {
                int yearMonth = date.Year * 100 + date.Month;
                this.cbYearMonth.Items.Add(string.Format("{0}-{1}", date.Year.ToString(), date.Month.ToString().PadLeft(2, '0')));
                date = date.AddMonths(1);
                yearMonthList.Add(yearMonth);
            }
            return yearMonthList;
        }

        /// <summary>
        /// Makes a palette button for one course. Its Tag holds the CourseSource, and it is stored
        /// on the TeacherCourse so lesson buttons of that course can copy its BackColor.
        /// </summary>
        private Button CreateCourseControls(CourseSource courseSource, TeacherCourse teacherCourse, string courseName, Color color)
        {
            Button label = new Button();
            teacherCourse.Button = label;
            this.toolTip.SetToolTip(teacherCourse.Button, courseName);
            label.FlatStyle = FlatStyle.Flat;
            label.FlatAppearance.BorderSize = 0;
            label.ForeColor = System.Drawing.Color.White;
            label.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            label.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(234, 234, 234);
            label.BackColor = color;
            label.AutoSize = false;
            label.Width = 76;
            label.Height = DAY_INTERVAL + 7;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Tag = courseSource;
            label.Text = courseName;
            label.Visible = true;
            return label;
        }

        /// <summary>
        /// Colors cycle through the eight-entry palette, so the ninth course reuses the first
        /// color. Every source is created with IsWebSite false and keyed by its own instance.
        /// </summary>
        private void InitTeacherCourse(WebReference.TeacherCourse[] teacherCourseList)
        {
            Color[] colorList = new Color[8];
            colorList[0] = System.Drawing.Color.FromArgb(112, 126, 153);
            colorList[1] = System.Drawing.Color.FromArgb(209, 134, 94);
            colorList[2] = System.Drawing.Color.FromArgb(198, 90, 90);
            colorList[3] = System.Drawing.Color.FromArgb(252, 199, 123);
            colorList[4] = System.Drawing.Color.FromArgb(108, 160, 173);
            colorList[5] = System.Drawing.Color.FromArgb(164, 104, 104);
            colorList[6] = System.Drawing.Color.FromArgb(122, 166, 107);
            colorList[7] = System.Drawing.Color.FromArgb(179, 179, 119);
            int colorIndex = 0;
            foreach (WebReference.TeacherCourse teacherCourse in teacherCourseList)
            {
                TeacherCourse course = new TeacherCourse();
                CourseSource courseSource = new CourseSource();
                courseSource.TeacherCourseId = teacherCourse.TeacherCourseId;
                courseSource.IsWebSite = false;
                Button label = this.CreateCourseControls(courseSource, course, teacherCourse.Name, colorList[colorIndex]);
                course.Name = teacherCourse.Name;
                this.pnlCourseList.Controls.Add(label);
                this._teacherCourseList.Add(courseSource, course);
                colorIndex++;
                if (colorIndex == 8)
                {
                    colorIndex = 0;
                }
            }
        }

        private void InitLessons(List<int> yearMonthList, List<WebReference.Lessons> webLessonsList)
        {
            // These lookups map ids back to the exact CourseSource instances used as keys in
            // _teacherCourseList. Add throws if two courses share an id.
            Dictionary<int, CourseSource> webSiteIdCouseList = new Dictionary<int, CourseSource>();
            Dictionary<int, CourseSource> teacherCourseIdCouseList = new Dictionary<int, CourseSource>();
            foreach (CourseSource csr in this._teacherCourseList.Keys)
            {
                if (csr.IsWebSite)
                {
                    webSiteIdCouseList.Add(csr.TeacherCourseId, csr);
                }
                else
                {
                    teacherCourseIdCouseList.Add(csr.TeacherCourseId, csr);
                }
            }
            foreach (WebReference.Lessons lessons in webLessonsList)
            {
                int key = lessons.StartTime.Year * 100 + lessons.StartTime.Month;
                // Only lessons inside the twelve months listed in the combo box and from the start
                // date on (the rows laid out) are kept. The key
                // is year * 100 + month, so month 3 of year Y is Y*100+3.
                if (yearMonthList.Contains(key) && lessons.StartTime >= this._editor.StartDate)
                {
                    MonthTime monthTime;
                    if (this._monthTimeList.ContainsKey(key))
                    {
                        monthTime = this._monthTimeList[key];
                    }
                    else
                    {
                        monthTime = new MonthTime();
                        monthTime.Year = lessons.StartTime.Year;
                        monthTime.Month = lessons.StartTime.Month;
                        monthTime.DayList = new Dictionary<int, List<Lessons>>();
                        this._monthTimeList.Add(key, monthTime);
                    }
                    List<Lessons> lessonsList;
                    if (monthTime.DayList.ContainsKey(lessons.StartTime.Day))
                    {
                        lessonsList = monthTime.DayList[lessons.StartTime.Day];
                    }
                    else
                    {
                        lessonsList = new List<Lessons>();
                        monthTime.DayList.Add(lessons.StartTime.Day, lessonsList);
                    }
                    Lessons lessons1 = new Lessons();
                    // Converts the start to minutes from midnight, e.g. 7:30 becomes 450. A
                    // fractional LessonsHour such as 1.25 becomes 75 minutes.
                    lessons1.StartMinutes = lessons.StartTime.Hour * 60 + lessons.StartTime.Minute;
                    lessons1.LessonsMinutes = (int)(lessons.LessonsHour * 60);
                    if (lessons.IsWebSite)
                    {
                        // A web-site lesson with no matching web-site source is dropped. The day
                        // entry above may already have been created empty by then.
                        if (!webSiteIdCouseList.ContainsKey(lessons.WebSiteId))
                        {
                            continue;
                        }
                        lessons1.CourseSource = webSiteIdCouseList[lessons.WebSiteId];
                    }
                    else
                    {
                        // A non-web lesson's TeacherCourseId must belong to one of the given
                        // courses, or the indexer throws KeyNotFoundException.
                        lessons1.CourseSource = teacherCourseIdCouseList[lessons.TeacherCourseId];
                    }
                    // Clips lessons at midnight: a start of 23:00 (1380) with 120 minutes gives
                    // 1500 > 1440, so the length becomes 60.
                    if (lessons1.StartMinutes + lessons1.LessonsMinutes > 1440)
                    {
                        lessons1.LessonsMinutes = 1440 - lessons1.StartMinutes;
                    }
                    lessonsList.Add(lessons1);
                }
            }
        }

        /// <summary>
        /// Draws the 55 px day column: separators under week header rows and day rows, plus each
        /// day's number and weekday name at its row top. It reads the layout built by
        /// SetEachWeekAndDayTop, so that method must run first.
        /// </summary>
        private Image DrawLeftDay(int height)
        {
            Dictionary<DayOfWeek, string> weekNames = new Dictionary<DayOfWeek, string>();
            weekNames.Add(DayOfWeek.Monday, "周一");
            weekNames.Add(DayOfWeek.Tuesday, "周二");
            weekNames.Add(DayOfWeek.Wednesday, "周三");
            weekNames.Add(DayOfWeek.Thursday, "周四");
            weekNames.Add(DayOfWeek.Friday, "周五");
            weekNames.Add(DayOfWeek.Saturday, "周六");
            weekNames.Add(DayOfWeek.Sunday, "周日");
            // The 55 px width matches pnTime's x offset and the offset in hScrollBar_Scroll, so
            // labels line up beside the grid.
            Bitmap bitmap = new Bitmap(55, height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(System.Drawing.Color.FromArgb(64, 64, 72));
            Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(72, 72, 80));
            Pen pen = new System.Drawing.Pen(brush);
            foreach (int top in this._editor.TopKeyWeekList.Keys)
            {
                int keyTop = top + DAY_INTERVAL;
                graphics.DrawLine(pen, 0, keyTop, 54, keyTop);
            }
            foreach (int top in this._editor.TopKeyDayTimeList.Keys)
            {
                int keyTop = top + DAY_INTERVAL;
                graphics.DrawLine(pen, 0, keyTop, 54, keyTop);
                graphics.DrawLine(pen, 54, top, 54, keyTop);
            }
            brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(155, 155, 155));
            pen = new System.Drawing.Pen(brush);
            foreach (KeyValuePair<int, DayTimeSlot> pair in this._editor.TopKeyDayTimeList)
            {
                string weekName = weekNames[pair.Value.DayOfWeek];
                // Text sits 4 px below the row top (TIME_INTERVAL - 3). Days below 10 are padded
                // to two digits.
                graphics.DrawString(pair.Value.Day.ToString().PadLeft(2, '0') + " " + weekName, this.label.Font, brush, 5, pair.Key + TIME_INTERVAL - 3);
            }
            return bitmap;
        }

        /// <summary>
        /// Lays out the month from firstDate to month end. A week header row comes first, followed
        /// by one 25 px row per day, and a new header row is added after each Sunday. For example,
        /// a month whose 1st is a Wednesday puts the header at 0 and the days at 25..125; after
        /// Sunday, TopKeyWeekList[0] = 5 and the next header is at 150, with the next day at 175.
        /// </summary>
        private void SetEachWeekAndDayTop(System.DateTime firstDate)
        {
            _editor.TopKeyDayTimeList = new Dictionary<int, DayTimeSlot>();
            _editor.TopKeyWeekList = new Dictionary<int, int>();
            int weekKeyTop = 0;
            _editor.TopKeyWeekList.Add(weekKeyTop, 0);
            int dayKayTop = DAY_INTERVAL;
            DateTime firstOfMonth = new DateTime(firstDate.Year, firstDate.Month, 1);
            DateTime nextMonthDate = firstOfMonth.AddMonths(1);
            // Counts only the days from firstDate on, so the start month shows the remaining days
            // and other months show all of theirs.
            TimeSpan span = nextMonthDate - firstDate;
            System.DateTime currDate = firstDate;
            int weekSpace = 0;
            for (int i = 1; i <= span.Days; i++)
            {
                //一周为单位，决定在年月包含几行几列
                weekSpace++;
                DayTimeSlot dts = new DayTimeSlot();
                dts.TimeSlotList = new System.Collections.Generic.List<System.Windows.Forms.Button>();
                dts.Day = currDate.Day;
                dts.DayOfWeek = currDate.DayOfWeek;
                _editor.TopKeyDayTimeList.Add(dayKayTop, dts);
                dayKayTop += DAY_INTERVAL;
                // The `i < span.Days` test keeps an empty header row from being added when the
                // month ends on a Sunday.
                if (currDate.DayOfWeek == System.DayOfWeek.Sunday && i < span.Days)
                {
                    _editor.TopKeyWeekList[weekKeyTop] = weekSpace;
                    weekKeyTop = dayKayTop;
                    weekSpace = 0;
                    _editor.TopKeyWeekList.Add(weekKeyTop, 0);
                    dayKayTop += DAY_INTERVAL;
                }
                currDate = currDate.AddDays(1);
            }
            // Stores the day count of the last week, which the loop never closes itself.
            _editor.TopKeyWeekList[weekKeyTop] = weekSpace;
        }

        /// <summary>
        /// Draws the time grid for the current layout: hour numbers and 5-minute ticks on each week
        /// header row, then separators and hour lines on each day row. Width is 1512 + 20 so the
        /// "24" label near x 1508 fits.
        /// </summary>
        private Image DrawRightTime(int height)
        {
            Bitmap bitmap = new Bitmap(1532, height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(System.Drawing.Color.FromArgb(64, 64, 72));
            Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(155, 155, 155));
            Pen pen = new System.Drawing.Pen(brush);
            foreach (int top in this._editor.TopKeyWeekList.Keys)
            {
                //画时间
                for (int hour = 6; hour <= 24; hour++)
                {
                    int left;
                    // Hour 6 is drawn at -2 instead of the -4 offset used for the others, so its
                    // text does not start left of the bitmap.
                    if (hour == 6)
                    {
                        left = -2;
                    }
                    else
                    {
                        left = (hour - 6) * HOUR_INTERVAL - 4;
                    }
                    graphics.DrawString(hour.ToString(), this.label.Font, brush, left, top + TIME_INTERVAL - 4);
                }
                //画一行间的竖虚线
                int y2 = top + DAY_INTERVAL;
                // Ticks every 7 px (5 minutes). At i = 0, 84, 168… (hours) and i = 42, 126… (half
                // hours) they start at row top + 19, which makes them taller than the others,
                // which start at + 23.
                for (int i = 0; i <= TIME_WIDTH; i += TIME_INTERVAL)
                {
                    int addHeight;
                    int quotient = i % HOUR_INTERVAL;
                    if (quotient == 0 || quotient == MIN_WIDTH)
                    {
                        addHeight = 19;
                    }
                    else
                    {
                        addHeight = 23;
                    }
                    graphics.DrawLine(pen, i, top + addHeight, i, y2);
                }
            }
            //画每周的间隔行
            brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(72, 72, 80));
            pen = new System.Drawing.Pen(brush);
            // Separator under each week header row.
            foreach (int top in this._editor.TopKeyWeekList.Keys)
            {
                int y2 = top + DAY_INTERVAL;
                graphics.DrawLine(pen, 0, y2, TIME_WIDTH, y2);
            }
            //每天的横虚线
            foreach (KeyValuePair<int, DayTimeSlot> pair in this._editor.TopKeyDayTimeList)
            {
                int top = pair.Key;
                int bottom = top + DAY_INTERVAL;
                // One vertical line per hour at 0, 84, …, 1512 across each day row.
                for (int i = 0; i <= TIME_WIDTH; i += HOUR_INTERVAL)
                {
                    graphics.DrawLine(pen, i, top, i, bottom);
                }
                graphics.DrawLine(pen, 0, bottom, TIME_WIDTH, bottom);
            }
            return bitmap;
        }

        /// <summary>
        /// Rebuilds the layout, then sizes both bitmaps and the panels to 25 px per row plus 1. For
        /// a 30-day month whose 1st is a Wednesday there are 30 day rows and 5 week rows, so height
        /// = 25 × 35 + 1 = 876. The vertical scroll range becomes 876 − 535 + 10 = 351.
        /// </summary>
        private void DisplayMonthBackImage(System.DateTime firstDate)
        {
            SetEachWeekAndDayTop(firstDate);
            int monthHight = DAY_INTERVAL * this._editor.TopKeyDayTimeList.Count + DAY_INTERVAL * this._editor.TopKeyWeekList.Count + 1;
            this._editor.MonthHight = monthHight - 1;
            this._dayImage = this.DrawLeftDay(monthHight);
            this._timeImage = this.DrawRightTime(monthHight);
            pnTime.Height = monthHight;
            pbTime.Height = monthHight;
            pbTime.Width = this._timeImage.Width;
            pbTime.Image = this._timeImage;
            pbDay.Height = monthHight;
            pbDay.Width = this._dayImage.Width;
            pbDay.Image = this._dayImage;
            vScrollBar.Minimum = 0;
            vScrollBar.Maximum = monthHight - panel.Height + DELETE_SIZE;
        }

        /// <summary>
        /// Inverts TopKeyDayTimeList into day of month → row top, so stored lessons can find their
        /// row.
        /// </summary>
        private Dictionary<int, int> GetDayPositionList()
        {
            Dictionary<int, int> dayPositionList = new Dictionary<int, int>();
            foreach (KeyValuePair<int, DayTimeSlot> pair in this._editor.TopKeyDayTimeList)
            {
                dayPositionList.Add(pair.Value.Day, pair.Key);
            }
            return dayPositionList;
        }

        /// <summary>
        /// Hides the button instead of disposing it; it stays in pnTime and is reused by
        /// GetTimeSlotControl.
        /// </summary>
        private void RecoveryTimeSlotControl(TimeSlotControl timeSlotControl)
        {
            timeSlotControl.TimeSlot.Visible = false;
            _recoveryList.Add(timeSlotControl);
        }

        /// <summary>
        /// Rounds a pixel top down to its row top, e.g. a button at 178 (row 175 + 3) gives 175.
        /// </summary>
        private int GetDayTop(int top)
        {
            //计算进入这个日期
            int remainder = top % DAY_INTERVAL;
            if (remainder != 0)
            {
                top -= remainder;
            }
            return top;
        }

        /// <summary>
        /// Steps up one row at a time until it reaches a week header. The loop ends because a
        /// header always exists at 0 and row tops are multiples of 25, so the input should be a row
        /// top from GetDayTop.
        /// </summary>
        private int GetWeekTop(int top)
        {
            while (!_editor.TopKeyWeekList.ContainsKey(top))
            {
                top -= DAY_INTERVAL;
            }
            return top;
        }

        /// <summary>
        /// Puts the two 1 px markers at the selected button's left and right edges, spanning every
        /// day row of its week. For example, a week with its header at 150 and 7 day rows gives
        /// markers at top 175 with height 175.
        /// </summary>
        private void SetStretchControl(int top)
        {
            int weekTop = GetWeekTop(top);
            int row = this._editor.TopKeyWeekList[weekTop];
            pbLeftVertical.Top = weekTop + DAY_INTERVAL;
            pbLeftVertical.Left = _editor.TimeSlot.Left;
            pbLeftVertical.Height = row * DAY_INTERVAL;
            pbRightVertical.Top = weekTop + DAY_INTERVAL;
            pbRightVertical.Left = _editor.TimeSlot.Left + _editor.TimeSlot.Width;
            pbRightVertical.Height = row * DAY_INTERVAL;
        }

        /// <summary>
        /// Records the pressed button as the selection and shows the markers; TimeSlotMouseUp hides
        /// them again. The selection is cleared on each month switch.
        /// </summary>
        void TimeSlotMouseDown(object sender, MouseEventArgs e)
        {
            Button label = (Button)sender;
            _editor.TimeSlot = label;
            int top = GetDayTop(_editor.TimeSlot.Top);
            SetStretchControl(top);
            pbLeftVertical.Visible = true;
            pbRightVertical.Visible = true;
        }

        void TimeSlotMouseUp(object sender, MouseEventArgs e)
        {
            pbLeftVertical.Visible = false;
            pbRightVertical.Visible = false;
        }

        /// <summary>
        /// Creates a lesson button inside pnTime. Its Tag points back to its TimeSlotControl, which
        /// the placement, display and collect methods cast to. The caller sets the final width and
        /// position.
        /// </summary>
        private TimeSlotControl CreateTimeSlotControl()
        {
            TimeSlotControl timeSlotcontrols = new TimeSlotControl();
            Button label = new Button();
            label.Width = HOUR_INTERVAL;
            label.Height = BUTTON_HEIGHT;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label.Parent = pnTime;
            label.Tag = timeSlotcontrols;
            label.BringToFront();
            label.MouseDown += TimeSlotMouseDown;
            label.MouseUp += TimeSlotMouseUp;
            label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            label.Visible = true;
            timeSlotcontrols.TimeSlot = label;
            return timeSlotcontrols;
        }

        /// <summary>
        /// Takes the first pooled button if there is one, otherwise creates one. isNew is true
        /// exactly when a pooled button is reused. Pooled buttons were hidden, so only they need
        /// Visible restored; fresh ones are already visible.
        /// </summary>
        private TimeSlotControl GetTimeSlotControl(int left, int top, int width)
        {
            TimeSlotControl timeslotControl;
            bool isNew = _recoveryList.Count > 0;
            if (_recoveryList.Count > 0)
            {
                timeslotControl = _recoveryList[0];
                _recoveryList.Remove(timeslotControl);
            }
            else
            {
                timeslotControl = CreateTimeSlotControl();
            }
            timeslotControl.TimeSlot.Left = left;
            timeslotControl.TimeSlot.Top = top + BUTTON_TOP;
            timeslotControl.TimeSlot.Width = width;
            if (isNew)
            {
                timeslotControl.TimeSlot.Visible = true;
            }
            return timeslotControl;
        }

        /// <summary>
        /// Hour at a pixel offset: left 126 gives 126 / 84 + 6 = 7.
        /// </summary>
        private int GetHour(int left)
        {
            return (left / HOUR_INTERVAL + 6);
        }

        /// <summary>
        /// Minutes within the hour at 1.4 px per minute, truncated: left 126 leaves 42 px, which is
        /// 30 minutes; 7 px is 5 minutes. It is also applied to widths.
        /// </summary>
        private int GetMinutes(int left)
        {
            float reminder = left % HOUR_INTERVAL;
            float reduce = HOUR_INTERVAL / 60F;
            return (int)(reminder / reduce);
        }

        /// <summary>
        /// Sets the button text and tooltip from its pixel geometry. Example: left 126 and width
        /// 105 give the start 7:30; 105 ≥ 84 gives " (1时15分)"; the right edge 231 gives the end
        /// 8:45. The width is not over 120, so the text is " 7:30 (1时15分)" and the tooltip is the
        /// course name plus " 7:30-8:45".
        /// </summary>
        private void DisplayTime(Button timeSlot)
        {
            int hour = this.GetHour(timeSlot.Left);
            int minutes = this.GetMinutes(timeSlot.Left);
            string displayMintes = "";
            if (minutes < DELETE_SIZE)
            {
                displayMintes = "0" + minutes;
            }
            else
            {
                displayMintes = minutes.ToString();
            }
            string course = string.Format(" {0}:{1}", hour.ToString(), displayMintes);
            string time = course + "-";

            // Under an hour only the bare minute count is added, e.g. width 56 adds " 40".
            if (timeSlot.Width < HOUR_INTERVAL)
            {
                int displayMintes1 = this.GetMinutes(timeSlot.Width);
                course += string.Format(" {0}", displayMintes1.ToString());
            }
            else
            {
                int hour1 = timeSlot.Width / HOUR_INTERVAL;
                int minutes1 = this.GetMinutes(timeSlot.Width);
                if (minutes1 == 0)
                {
                    course += string.Format(" ({0}时)", hour1.ToString());
                }
                else
                {
                    course += string.Format(" ({0}时{1}分)", hour1.ToString(), minutes1.ToString());
                }
            }

            int right = timeSlot.Left + timeSlot.Width;
            int hour2 = right / HOUR_INTERVAL + 6;
            int minutes2 = this.GetMinutes(right);
            string time2 = "";
            if (minutes2 < DELETE_SIZE)
            {
                time2 = "0" + minutes2;
            }
            else
            {
                time2 = minutes2.ToString();
            }
            time += string.Format("{0}:{1}", hour2.ToString(), time2);
            // The end time is added to the text only above 120 px, about 85 minutes.
            if (timeSlot.Width > 120)
            {
                course += string.Format(" {0}:{1}", hour2.ToString(), time2);
            }
            timeSlot.Text = course;
            TimeSlotControl timeSlotControl = (TimeSlotControl)timeSlot.Tag;
            // The button's CourseSource must already be set; DisplayMonthTimeSlot assigns it
            // before calling this method.
            string courseName = string.Format("{0}", this._teacherCourseList[timeSlotControl.CourseSource].Name);
            this.toolTip.SetToolTip(timeSlot, courseName + time);
        }

        /// <summary>
        /// Places one button per stored lesson of _editor.YearMonth into the fresh layout. It
        /// reuses the passed buttons first, then the pool, then new ones; passed buttons left over
        /// are hidden into the pool. It must run after DisplayMonthBackImage has built the rows.
        /// </summary>
        private void DisplayMonthTimeSlot(List<Button> noNeedControlList)
        {
            if (this._monthTimeList.ContainsKey(_editor.YearMonth))
            {
                //day,top
                Dictionary<int, int> dayPositionList = this.GetDayPositionList();
                float reduce = HOUR_INTERVAL / 60F;
                MonthTime month = this._monthTimeList[_editor.YearMonth];
                foreach (KeyValuePair<int, List<Lessons>> pair in month.DayList)
                {
                    // Every stored day needs a row. The start month lays out rows only from today,
                    // and InitLessons keeps earlier days of that month out.
                    int top = dayPositionList[pair.Key];
                    DayTimeSlot dayTimeSlot = _editor.TopKeyDayTimeList[top];
                    foreach (Lessons lessons in pair.Value)
                    {
                        // For 7:30 (450 minutes) lasting 75 minutes: left = (450 − 360) × 1.4 =
                        // 126, and width = 75 × 1.4 = 105.
                        float left = (lessons.StartMinutes - 360) * reduce;
                        float width = lessons.LessonsMinutes * reduce;
                        int leftInt = (int)left;
                        int widthInt = (int)width;
                        TimeSlotControl timeSlotControl;
                        if (noNeedControlList.Count > 0)
                        {
                            Button timeSlot = noNeedControlList[0];
                            noNeedControlList.Remove(timeSlot);
                            timeSlotControl = (TimeSlotControl)timeSlot.Tag;
                            timeSlotControl.TimeSlot.Top = top + BUTTON_TOP;
                            timeSlotControl.TimeSlot.Left = leftInt;
                            timeSlotControl.TimeSlot.Width = widthInt;
                            timeSlotControl.TimeSlot.Visible = true;
                        }
                        else
                        {
                            timeSlotControl = GetTimeSlotControl(leftInt, top, widthInt);
                        }
                        TeacherCourse teacherCourse = _teacherCourseList[lessons.CourseSource];
                        timeSlotControl.CourseSource = lessons.CourseSource;
                        timeSlotControl.TimeSlot.BackColor = teacherCourse.Button.BackColor;
                        timeSlotControl.TimeSlot.FlatAppearance.BorderColor = timeSlotControl.TimeSlot.BackColor;
                        DisplayTime(timeSlotControl.TimeSlot);
                        // Registering the button on its day row lets CollectDayTimeSlot find it
                        // when the view leaves this month.
                        dayTimeSlot.TimeSlotList.Add(timeSlotControl.TimeSlot);
                    }
                }
            }
            if (noNeedControlList.Count > 0)
            {
                foreach (Button timeSlot in noNeedControlList)
                {
                    TimeSlotControl timeSlotControl = (TimeSlotControl)timeSlot.Tag;
                    RecoveryTimeSlotControl(timeSlotControl);
                }
            }
        }

        /// <summary>
        /// Writes the current month's buttons back into _monthTimeList, replacing that month's day
        /// lists. It converts pixels to minutes with the inverse of the placement formula. It
        /// returns every button so the next month can reuse them.
        /// </summary>
        private List<Button> CollectDayTimeSlot()
        {
            MonthTime monthTime;
            if (_monthTimeList.ContainsKey(this._editor.YearMonth))
            {
                monthTime = _monthTimeList[this._editor.YearMonth];
                monthTime.DayList.Clear();
            }
            else
            {
                monthTime = new MonthTime();
                monthTime.Year = this._editor.YearMonth / 100;
                monthTime.Month = this._editor.YearMonth % 100;
                monthTime.DayList = new Dictionary<int, List<Lessons>>();
                _monthTimeList.Add(this._editor.YearMonth, monthTime);
            }
            List<Button> buttonList = new List<Button>();
            float reduce = HOUR_INTERVAL / 60f;
            foreach (DayTimeSlot dayTimeSlot in _editor.TopKeyDayTimeList.Values)
            {
                foreach (Button timeSlot in dayTimeSlot.TimeSlotList)
                {
                    TimeSlotControl timeSlotControl = (TimeSlotControl)timeSlot.Tag;
                    float left = timeSlot.Left / reduce;
                    float width = timeSlot.Width / reduce;
                    Lessons lessons = new Lessons();
                    lessons.CourseSource = timeSlotControl.CourseSource;
                    // Left 126 → 126 / 1.4 = 90 → 450 minutes (7:30). The cast truncates toward
                    // zero.
                    lessons.StartMinutes = (int)left + 360;
                    lessons.LessonsMinutes = (int)width;
                    List<Lessons> lessonsList;
                    if (monthTime.DayList.ContainsKey(dayTimeSlot.Day))
                    {
                        lessonsList = monthTime.DayList[dayTimeSlot.Day];
                    }
                    else
                    {
                        lessonsList = new List<Lessons>();
                        monthTime.DayList.Add(dayTimeSlot.Day, lessonsList);
                    }
                    lessonsList.Add(lessons);
                    buttonList.Add(timeSlot);
                }
            }
            return buttonList;
        }

        /// <summary>
        /// Switching months saves the shown month, rebuilds the layout for the new one and places
        /// its lessons. Reselecting the same month does nothing.
        /// </summary>
        private void cbYearMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An item for month 3 of year Y becomes the integer Y*100+3, the same key used by
            // _monthTimeList.
            int yearMonth = Convert.ToInt32(cbYearMonth.SelectedItem.ToString().Replace("-", string.Empty));
            if (yearMonth == this._editor.YearMonth)
            {
                return;
            }
            // First display: there are no buttons to collect yet, and the first combo item is the
            // start month, so the layout starts at today.
            if (this._editor.YearMonth == 0)
            {
                List<Button> noNeedControl1 = new List<Button>();
                this._editor.YearMonth = yearMonth;
                DisplayMonthBackImage(this._editor.StartDate);
                DisplayMonthTimeSlot(noNeedControl1);
                return;
            }
            // The selected button is about to be reused for another lesson, so the selection is
            // dropped.
            this._editor.TimeSlot = null;
            // Must run before YearMonth changes, because it saves under the old key and reads the
            // old rows.
            List<Button> noNeedControl = CollectDayTimeSlot();
            this._editor.YearMonth = yearMonth;
            // The start month is laid out from today; every other month from its 1st.
            if (yearMonth == this._editor.StartYearMonth)
            {
                DisplayMonthBackImage(this._editor.StartDate);
            }
            else
            {
                int year = yearMonth / 100;
                int month = yearMonth % 100;
                DateTime date = new DateTime(year, month, 1);
                DisplayMonthBackImage(date);
            }
            DisplayMonthTimeSlot(noNeedControl);
        }

        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Both are moved by the same amount so day labels stay beside their grid rows.
            pbDay.Top = -vScrollBar.Value;
            pnTime.Top = -vScrollBar.Value;
        }

        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // 25 × 2 + 5 = 55, the width of the day column, so the grid starts just right of it.
            pnTime.Left = -hScrollBar.Value + DAY_INTERVAL * 2 + 5;
        }

        private void cbYearMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks typing, so the text is always one of the generated items and stays parseable
            // as a key.
            e.Handled = true;
        }

        private void cbYearMonth_MouseLeave(object sender, EventArgs e)
        {
            // Moves focus to the first course's palette button.
            _editor.Course.Focus();
        }

        private void btnHistoryLessons_Click(object sender, EventArgs e)
        {
            FrmWebRequest frmWaiting = new FrmWebRequest();
            // The waiting dialog is given the fetch method and the cancel method.
            frmWaiting.SetEven(GetLessonListByStudentId, CancelWebRequest);
            DialogResult dr = frmWaiting.ShowDialog();
            switch (dr)
            {
                // Abort returns without a message, No shows the recorded error, and any other
                // result opens the history dialog with the fetched list.
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
                default:
                    _frmHistoryLessons = new FrmHistoryLessons();
                    _frmHistoryLessons.SetStudentLessons(_webRequest.StudentHistoryLessonList);
                    _frmHistoryLessons.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Sets the flag that GetLessonListByStudentId reads when it catches an exception.
        /// </summary>
        private void CancelWebRequest()
        {
            this._webRequest.IsAbort = true;
        }

        /// <summary>
        /// Fetches the history for the current user and stores it on _webRequest. It returns false
        /// when WebUtility.Check rejects the result, or when an exception occurs without an abort.
        /// </summary>
        private bool GetLessonListByStudentId()
        {
            try
            {
                // Resets the flag so a cancel from an earlier request does not affect this one.
                _webRequest.IsAbort = false;
                User user = PubUtility.USER;
                MyWebService myWebService = new MyWebService();
                // Passes 0 and the logged-in user's id.
                MultStudentHistoryCourseResult result = myWebService.GetHistoryCoursesByStudentId(0,user.UserId);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.StudentHistoryLessonList = new List<StudentHistoryCourse>(result.StudentHistoryCourseList);
            }
            catch (Exception ex)
            {
                // After a cancel the exception is swallowed and the method returns true.
                if (!this._webRequest.IsAbort)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both images exist by this point because the constructor's selection draws the first
        /// month.
        /// </summary>
        private void FrmViewAllCourse_FormClosed(object sender, FormClosedEventArgs e)
        {
            this._dayImage.Dispose();
            this._timeImage.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: panel is the 1075 × 535 viewport at y 75 that clips pbDay (x 0) and pnTime (x
        /// 55), and the two scroll bars sit beside it. Only the hidden label, the markers and the
        /// history button are set up here beyond plain placement.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.pnTime = new System.Windows.Forms.Panel();
            this.pbTime = new System.Windows.Forms.PictureBox();
            this.panel = new System.Windows.Forms.Panel();
            this.pbDay = new System.Windows.Forms.PictureBox();
            this.pnlCourseList = new System.Windows.Forms.FlowLayoutPanel();
            this.cbYearMonth = new System.Windows.Forms.ComboBox();
            this.label = new System.Windows.Forms.Label();
            this.pbRightVertical = new System.Windows.Forms.PictureBox();
            this.pbLeftVertical = new System.Windows.Forms.PictureBox();
            this.btnHistoryLessons = new System.Windows.Forms.Button();
            this.pnTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTime)).BeginInit();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftVertical)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.BackColor = System.Drawing.Color.FromArgb(39, 41, 49);
            this.toolTip.ForeColor = System.Drawing.Color.FromArgb(155, 155, 155);
            this.toolTip.ShowAlways = true;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(55, 612);
            this.hScrollBar.Maximum = 535;
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(1015, 15);
            this.hScrollBar.TabIndex = 227;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.FromArgb(39, 41, 49);
            this.toolTip1.ForeColor = System.Drawing.Color.FromArgb(155, 155, 155);
            this.toolTip1.ShowAlways = true;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Location = new System.Drawing.Point(1075, 75);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(15, 533);
            this.vScrollBar.TabIndex = 226;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // pnTime
            // 
            this.pnTime.Controls.Add(this.pbTime);
            this.pnTime.Location = new System.Drawing.Point(55, 0);
            this.pnTime.Name = "pnTime";
            this.pnTime.Size = new System.Drawing.Size(1532, 450);
            this.pnTime.TabIndex = 21;
            // 
            // pbTime
            // 
            this.pbTime.Location = new System.Drawing.Point(0, 0);
            this.pbTime.Name = "pbTime";
            this.pbTime.Size = new System.Drawing.Size(1532, 450);
            this.pbTime.TabIndex = 2;
            this.pbTime.TabStop = false;
            // 
            // panel
            // 
            this.panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel.Controls.Add(this.pbDay);
            this.panel.Controls.Add(this.pnTime);
            this.panel.Location = new System.Drawing.Point(0, 75);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1075, 535);
            this.panel.TabIndex = 225;
            // 
            // pbDay
            // 
            this.pbDay.Location = new System.Drawing.Point(0, 0);
            this.pbDay.Name = "pbDay";
            this.pbDay.Size = new System.Drawing.Size(55, 450);
            this.pbDay.TabIndex = 22;
            this.pbDay.TabStop = false;
            // 
            // pnlCourseList
            // 
            this.pnlCourseList.AutoScroll = true;
            this.pnlCourseList.Location = new System.Drawing.Point(88, 19);
            this.pnlCourseList.Name = "pnlCourseList";
            this.pnlCourseList.Size = new System.Drawing.Size(876, 45);
            this.pnlCourseList.TabIndex = 239;
            // 
            // cbYearMonth
            // 
            this.cbYearMonth.BackColor = System.Drawing.Color.FromArgb(38, 40, 48);
            this.cbYearMonth.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbYearMonth.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbYearMonth.ForeColor = System.Drawing.Color.DimGray;
            this.cbYearMonth.FormattingEnabled = true;
            this.cbYearMonth.Location = new System.Drawing.Point(12, 25);
            this.cbYearMonth.Name = "cbYearMonth";
            this.cbYearMonth.Size = new System.Drawing.Size(70, 25);
            this.cbYearMonth.TabIndex = 228;
            this.cbYearMonth.TabStop = false;
            this.cbYearMonth.SelectedIndexChanged += new System.EventHandler(this.cbYearMonth_SelectedIndexChanged);
            this.cbYearMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbYearMonth_KeyPress);
            this.cbYearMonth.MouseLeave += new System.EventHandler(this.cbYearMonth_MouseLeave);
            // 
            // label
            // 
            this.label.BackColor = System.Drawing.Color.White;
            this.label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label.Location = new System.Drawing.Point(593, 613);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(10, 20);
            this.label.TabIndex = 223;
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label.Visible = false;
            // 
            // pbRightVertical
            // 
            this.pbRightVertical.BackColor = System.Drawing.Color.FromArgb(248, 119, 25);
            this.pbRightVertical.Location = new System.Drawing.Point(502, 617);
            this.pbRightVertical.Name = "pbRightVertical";
            this.pbRightVertical.Size = new System.Drawing.Size(1, 20);
            this.pbRightVertical.TabIndex = 231;
            this.pbRightVertical.TabStop = false;
            this.pbRightVertical.Visible = false;
            // 
            // pbLeftVertical
            // 
            this.pbLeftVertical.BackColor = System.Drawing.Color.FromArgb(248, 119, 25);
            this.pbLeftVertical.Location = new System.Drawing.Point(340, 617);
            this.pbLeftVertical.Name = "pbLeftVertical";
            this.pbLeftVertical.Size = new System.Drawing.Size(1, 20);
            this.pbLeftVertical.TabIndex = 229;
            this.pbLeftVertical.TabStop = false;
            this.pbLeftVertical.Visible = false;
            // 
            // btnHistoryLessons
            // 
            this.btnHistoryLessons.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHistoryLessons.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnHistoryLessons.ForeColor = System.Drawing.Color.FromArgb(193, 98, 36);
            this.btnHistoryLessons.Location = new System.Drawing.Point(976, 25);
            this.btnHistoryLessons.Name = "btnHistoryLessons";
            this.btnHistoryLessons.Size = new System.Drawing.Size(99, 32);
            this.btnHistoryLessons.TabIndex = 240;
            this.btnHistoryLessons.Text = "查看历史课程";
            this.btnHistoryLessons.UseVisualStyleBackColor = true;
            this.btnHistoryLessons.Click += new System.EventHandler(this.btnHistoryLessons_Click);
            // 
            // FrmViewAllCourse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(38, 40, 48);
            this.ClientSize = new System.Drawing.Size(1094, 643);
            this.Controls.Add(this.btnHistoryLessons);
            this.Controls.Add(this.pbRightVertical);
            this.Controls.Add(this.pbLeftVertical);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.pnlCourseList);
            this.Controls.Add(this.cbYearMonth);
            this.Controls.Add(this.label);
            this.Name = "FrmViewAllCourse";
            this.Text = "课时编辑";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmViewAllCourse_FormClosed);
            this.pnTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbTime)).EndInit();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightVertical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftVertical)).EndInit();
            this.ResumeLayout(false);
        }

        #region Class
        /// <summary>
        /// Adds the fetched history list to the shared request state.
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            public List<StudentHistoryCourse> StudentHistoryLessonList;
        }

        /// <summary>
        /// One day row: its day number, its weekday, and the lesson buttons currently placed on it.
        /// </summary>
        private class DayTimeSlot
        {
            public int Day;
            public List<Button> TimeSlotList;
            public System.DayOfWeek DayOfWeek;
        }

        /// <summary>
        /// Shared state of the view. YearMonth is 0 until the first display. MonthHight is the grid
        /// height minus 1. TimeSlot is the pressed lesson button, and Course is the focus target.
        /// TopKeyDayTimeList maps day row tops to days, and TopKeyWeekList maps week header tops to
        /// day counts.
        /// </summary>
        private class Editor
        {
            public int StartYearMonth;
            public int MonthHight;
            public DateTime StartDate;
            public Button Course;
            public Button TimeSlot;
            public int YearMonth;
            public Dictionary<int, DayTimeSlot> TopKeyDayTimeList;
            public Dictionary<int, int> TopKeyWeekList;
        }

        /// <summary>
        /// One lesson as minutes from midnight and a length in minutes, tied to its course by the
        /// CourseSource instance.
        /// </summary>
        private class Lessons
        {
            public CourseSource CourseSource;
            public int StartMinutes;
            public int LessonsMinutes;
        }

        /// <summary>
        /// A month's lessons grouped by day of month.
        /// </summary>
        private class MonthTime
        {
            public int Year;
            public int Month;
            public Dictionary<int, List<Lessons>> DayList;
        }

        /// <summary>
        /// Links a lesson button to its course; the button's Tag points back to this object.
        /// </summary>
        private class TimeSlotControl
        {
            public CourseSource CourseSource;
            public Button TimeSlot;
        }

        /// <summary>
        /// Used as a dictionary key; with no equality override shown, lookups match by instance.
        /// </summary>
        private class CourseSource
        {
            public int TeacherCourseId;
            public bool IsWebSite;
        }

        /// <summary>
        /// A course's palette button, whose BackColor colors its lessons, and its display name.
        /// </summary>
        private class TeacherCourse
        {
            public Button Button;
            public string Name;
        }
        #endregion
    }
}
