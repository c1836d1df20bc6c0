/*
 * Edits a year of lesson slots on a scrollable timetable. Each displayed date is a 25-pixel row,
 * and each slot is a button whose left edge and width encode its start time and length, at 84
 * pixels per hour from 6:00. The constructor builds the row maps, paints the day column and time
 * ruler, creates course buttons and turns the server's lessons into slot buttons. Mouse handlers
 * then create, drag, resize, copy, delete and assign students to slots, snapping positions to
 * 7-pixel (five-minute) steps. Saving converts the pixel geometry back into times and sends it
 * through FrmWebRequest, which runs UpdateLessons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanriLor.WebReference;
using LanriLor.UI.Common;
using LanriLor.Model;
using System.Drawing;
using System.Drawing.Imaging;
using LanriLor.Utility;
using LanriLor.Properties;
namespace LanriLor.UI.Teacher
{
    using User = LanriLor.WebReference.User;
    public partial class FrmLessonsEdit : Form
    {
        /// <summary>
        /// Carries the inputs and results of the web calls started through FrmWebRequest; IsAbort
        /// and ErrorPrompt come from the base type and are set by the call methods and by
        /// CancelWebRequest.
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary>
            /// Course whose student list GetStudentListByTeacherCourseId fetches; set just before
            /// that dialog is shown.
            /// </summary>
            public CourseSource CourseSource;
            /// <summary>
            /// Ids of the students returned for CourseSource; copied into the course's cached array
            /// once the fetch succeeds.
            /// </summary>
            public List<int> StudentIdList;
            /// <summary>
            /// Lessons built by btnSave_Click, sorted by start time, then sent by UpdateLessons.
            /// </summary>
            public LessonsInfo[] LessonsList;
            public TeacherCourseInfo[] TeacherCourseList;
            /// <summary>
            /// Filled by GetLessonListByTeacherId and handed to FrmHistoryLessons.
            /// </summary>
            public List<TeacherHistoryCourse> TeacherHistoryLessonList;
        }
        /// <summary>
        /// One calendar row: its date, its weekday and the slot buttons currently placed on it. A
        /// button is moved between these lists when a slot is dragged to another day.
        /// </summary>
        private class DayTimeSlot
        {
            public DateTime Date;
            public List<Button> TimeSlotList;
            public DayOfWeek DayOfWeek;
        }
        /// <summary>
        /// Shared editing state that the mouse handlers read and write.
        /// </summary>
        private class Editor
        {
            /// <summary>
            /// Total height of the rows minus the one extra pixel added for the last ruler line;
            /// drags at or below this value are refused.
            /// </summary>
            public int MonthHight;
            /// <summary>
            /// First displayed date, and the earliest date a slot can be placed on.
            /// </summary>
            public DateTime StartDate;
            /// <summary>
            /// Last day of the twelfth displayed month; planned copies stop after this date.
            /// </summary>
            public DateTime EndDate;
            /// <summary>
            /// Course given to slots created by clicking on the ruler.
            /// </summary>
            public CourseSource CourseSource;
            /// <summary>
            /// Currently selected slot button; the handles, guide lines and copy button follow it.
            /// It is null after the selected slot is deleted.
            /// </summary>
            public Button TimeSlot;
        }
        /// <summary>
        /// Maps between pixel tops and calendar units. Every key is a multiple of DAY_INTERVAL, and
        /// date rows and week header rows never share a top.
        /// </summary>
        private class TopLocation
        {
            /// <summary>
            /// Row top of each date to its DayTimeSlot; header rows are not in this map.
            /// </summary>
            public Dictionary<int, DayTimeSlot> TopKeyDateList;
            /// <summary>
            /// Top of each week header row to the number of date rows under it, used to size the
            /// vertical guide lines.
            /// </summary>
            public Dictionary<int, int> TopKeyWeekList;
            /// <summary>
            /// Month number to the top the month selector scrolls to. This is the header at 0 for
            /// the start month, and otherwise the top reached after the month's previous last day,
            /// which is a week header when that day is a Sunday.
            /// </summary>
            public Dictionary<int, int> MonthKeyTopList;
            /// <summary>
            /// Date to row top, used to find the row of a lesson or of a planned copy.
            /// </summary>
            public Dictionary<DateTime, int> DateKeyTopList = new Dictionary<DateTime, int>();
        }
        /// <summary>
        /// Per-slot state shared by the slot button and its delete button, which both hold this
        /// object in their Tag.
        /// </summary>
        private class TimeSlotControl
        {
            public CourseSource CourseSource;
            public int LessonsId;
            /// <summary>
            /// True for a lesson already in progress. Such a slot cannot be dragged, has no delete
            /// button, and blocks moves that would put another slot right before it.
            /// </summary>
            public bool IsStart;
            /// <summary>
            /// True when the lesson's end time is past. Mouse-down on such a slot does nothing, and
            /// right-edge resizing refuses it.
            /// </summary>
            public bool IsStop;
            public bool IsAllStudent;
            /// <summary>
            /// Chosen student ids when IsAllStudent is false; null when the lesson is for every
            /// student of the course.
            /// </summary>
            public List<int> StudentIdList;
            public Button TimeSlot;
            public Button Delete;
        }
        /// <summary>
        /// Identifies a course and whether it comes from the website or the teacher's own list. It
        /// has no Equals override, so dictionaries keyed by it match by reference and need the
        /// exact instances created in InitTeacherCourse.
        /// </summary>
        private class CourseSource
        {
            public int TeacherCourseId;
            public bool IsWebSite;
        }
        /// <summary>
        /// Display data for a course button.
        /// </summary>
        private class TeacherCourse
        {
            public Button Button;
            public string Name;
            /// <summary>
            /// Ids of all students of the course. It is null for website courses until a
            /// right-click fetches them and caches the array here.
            /// </summary>
            public int[] StudentIdList;
            public string CourseImagePath;
        }
        private const int DELETE_SIZE = 10;
        private const int BUTTON_HEIGHT = 20;
        /// <summary>
        /// 30 minutes at 1.4 pixels per minute; the narrowest slot a resize or a click can produce.
        /// </summary>
        private const int MIN_WIDTH = 42;
        /// <summary>
        /// 18 hours times 84 pixels, from 6:00 to 24:00; no slot may extend past this x.
        /// </summary>
        private const int TIME_WIDTH = 1512;
        /// <summary>
        /// Pixels per hour. The code mostly uses the literal 84 and the derived 84f / 60f = 1.4
        /// pixels per minute.
        /// </summary>
        private const int HOUR_INTERVAL = 84;
        /// <summary>
        /// Snap step: 7 pixels is 5 minutes, so 12 steps make one hour.
        /// </summary>
        private const int TIME_INTERVAL = 7;
        /// <summary>
        /// Height of every date row and week header row.
        /// </summary>
        private const int DAY_INTERVAL = 25;
        /// <summary>
        /// Vertical offset of a slot button within its row. Code adds the literal 3 and recovers
        /// the row with GetDayTop.
        /// </summary>
        private const int BUTTON_TOP = 3;

        private FrmHistoryLessons _frmHistoryLessons;

        /// <summary>
        /// Mouse position inside the pressed control at mouse-down. Slot dragging, both resize
        /// handles and the copy handle subtract it from later moves.
        /// </summary>
        private Point _mouseOffset = new Point();
        private WebRequest _webRequest = new WebRequest();
        private TopLocation _topLocation = new TopLocation();
        private Editor _editor = new Editor();
        /// <summary>
        /// Pool of deleted slot controls. They stay parented to pnTime, hidden, until
        /// GetTimeSlotControl reuses them.
        /// </summary>
        private List<TimeSlotControl> _recoveryList = new List<TimeSlotControl>();
        /// <summary>
        /// Every course button's data, keyed by the CourseSource instance stored in the button's
        /// Tag.
        /// </summary>
        private Dictionary<CourseSource, TeacherCourse> _teacherCourseList = new Dictionary<CourseSource, TeacherCourse>();
        /// <summary>
        /// Names of the teacher's own students by id. It grows when a course's student list is
        /// fetched, so tooltips and the student chooser can show names.
        /// </summary>
        private Dictionary<int, string> _ownStudentCourseList = new Dictionary<int, string>();
        /// <summary>
        /// Names of website students by id, supplied by the caller and used for slots of website
        /// courses.
        /// </summary>
        private Dictionary<int, string> _webSiteStudentCourseList;

        private Image _dayImage;
        private Image _timeImage;

        #region 初始化

        /// <summary>
        /// 初始化学生
        /// </summary>
        /// <param name="students"></param>
        private void InitStudent(User[] studentList, Dictionary<int, string> webSiteStudentCourseList)
        {
            // Own student ids must be distinct, since Add throws on a repeated key.
            _webSiteStudentCourseList = webSiteStudentCourseList;
            //课程中的学生
            foreach (User u in studentList)
            {
                _ownStudentCourseList.Add(u.UserId, u.Name);
            }
        }

        /// <summary>
        /// Builds a fixed-size course button that holds courseSource in its Tag, so button_Click
        /// can tell which course was picked. It also stores the button on teacherCourse.
        /// </summary>
        private Button CreateCourseControls(CourseSource courseSource, TeacherCourse teacherCourse, string courseName, Color color)
        {
            //课程按钮
            Button classButton = new Button();
            teacherCourse.Button = classButton;
            toolTip.SetToolTip(teacherCourse.Button, courseName);
            classButton.FlatStyle = FlatStyle.Flat;
            classButton.FlatAppearance.BorderSize = 0;
            classButton.ForeColor = Color.White;
            classButton.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, (Byte)134);
            classButton.FlatAppearance.BorderColor = Color.FromArgb(234, 234, 234);
            classButton.BackColor = color;


            classButton.AutoSize = false;
            classButton.Width = 76;
            classButton.Height = 32;
            classButton.TextAlign = ContentAlignment.MiddleCenter;
            classButton.Tag = courseSource;

            classButton.Text = courseName;
            classButton.Visible = true;
            classButton.Click += new EventHandler(button_Click);
            return classButton;
        }
        /// <summary>
        /// 从自己的和网站的课程初始化课程
        /// </summary>
        /// <param name="courses"></param>
        private void InitTeacherCourse(WebReference.TeacherCourse[] teacherCourseList, List<Model.TeacherCourse> webSiteTeacherCourseList)
        {
            // Eight colours are handed out in rotation. The counter carries over from website to
            // own courses: with 10 website courses, the ninth and tenth reuse colours 0 and 1, and
            // the first own course gets colour 2.
            Color[] colorList = new Color[8];
            colorList[0] = Color.FromArgb(112, 126, 153);
            colorList[1] = Color.FromArgb(209, 134, 94);
            colorList[2] = Color.FromArgb(198, 90, 90);
            colorList[3] = Color.FromArgb(252, 199, 123);
            colorList[4] = Color.FromArgb(108, 160, 173);
            colorList[5] = Color.FromArgb(164, 104, 104);
            colorList[6] = Color.FromArgb(122, 166, 107);
            colorList[7] = Color.FromArgb(179, 179, 119);
            int i = 0;
            foreach (Model.TeacherCourse tc in webSiteTeacherCourseList)
            {
                TeacherCourse teacherCourse = new TeacherCourse();
                CourseSource courseSource = new CourseSource();
                courseSource.TeacherCourseId = tc.WebSitId;
                courseSource.IsWebSite = true;
                Button button = CreateCourseControls(courseSource, teacherCourse, tc.Name, colorList[i]);
                teacherCourse.Name = tc.Name;
                teacherCourse.CourseImagePath = tc.CourseImagePath;
                // Website courses start without a student list; TimeSlotMouseDown fetches it on
                // first right-click.
                teacherCourse.StudentIdList = null;
                pnlCourseList.Controls.Add(button);

                _teacherCourseList.Add(courseSource, teacherCourse);
                i++;
                if (i == 8)
                {
                    i = 0;
                }
            }
            foreach (WebReference.TeacherCourse tc in teacherCourseList)
            {
                TeacherCourse teacherCourse = new TeacherCourse();
                CourseSource courseSource = new CourseSource();
                courseSource.TeacherCourseId = tc.TeacherCourseId;
                courseSource.IsWebSite = false;
                Button button = CreateCourseControls(courseSource, teacherCourse, tc.Name, colorList[i]);
                teacherCourse.Name = tc.Name;
                // Own courses arrive with their student ids, so no fetch is needed for them.
                teacherCourse.StudentIdList = tc.StudentIdList;
                pnlCourseList.Controls.Add(button);
                _teacherCourseList.Add(courseSource, teacherCourse);
                i++;
                if (i == 8)
                {
                    i = 0;
                }
            }
        }
        /// <summary>
        /// 课程被单击
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            // Only the clicked course shows a 1-pixel border, which marks it as the course for new
            // slots.
            Button button = (Button)sender;
            foreach (TeacherCourse tc in _teacherCourseList.Values)
            {
                tc.Button.FlatAppearance.BorderSize = 0;
            }
            button.FlatAppearance.BorderSize = 1;
            CourseSource courseSource = (CourseSource)button.Tag;
            _editor.CourseSource = courseSource;
        }
        /// <summary>
        /// 模拟一个课程
        /// </summary>
        private void Temp()
        {
            //课程按钮
            TeacherCourse teacherCourse = new TeacherCourse();
            // Adds a fixed sample website course with id 40 and its own button. It is built the
            // same way as CreateCourseControls but sits at an explicit position.
            CourseSource courseSource = new CourseSource();
            courseSource.TeacherCourseId = 40;
            courseSource.IsWebSite = true;
            Button classButton = new Button();
            teacherCourse.Button = classButton;
            toolTip.SetToolTip(teacherCourse.Button, "来自样例平台的课程");
            classButton.Left = 400;
            classButton.Top = 10;
            classButton.FlatStyle = FlatStyle.Flat;
            classButton.FlatAppearance.BorderSize = 0;
            classButton.ForeColor = Color.White;
            classButton.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, (Byte)134);
            classButton.FlatAppearance.BorderColor = Color.FromArgb(234, 234, 234);
            classButton.BackColor = Color.Red;
            classButton.AutoSize = false;
            classButton.Width = 76;
            classButton.Height = 32;
            classButton.TextAlign = ContentAlignment.MiddleCenter;
            classButton.Tag = courseSource;
            classButton.Text = "来自样例平台的课程";
            classButton.Visible = true;
            classButton.Click += new EventHandler(button_Click);
            teacherCourse.Name = "来自样例平台的课程";
            teacherCourse.StudentIdList = null;
            pnlCourseList.Controls.Add(classButton);
            _teacherCourseList.Add(courseSource, teacherCourse);
        }

        /// <summary>
        /// 初始化上课时间段
        /// </summary>
        /// <param name="lessonsList"></param>
        private void InitLessons(List<int> yearMonthList, Lessons[] webLessonsList, StudentLessons[] webStudentLessonsList)
        {
            // Lookups from course id to the CourseSource instance, split by origin, because the
            // server's lessons carry ids while the dictionaries need the exact key instances.
            Dictionary<int, CourseSource> webSiteCourseList = new Dictionary<int, CourseSource>();
            Dictionary<int, CourseSource> ownCourseList = new Dictionary<int, CourseSource>();
            foreach (CourseSource cs in _teacherCourseList.Keys)
            {
                if (cs.IsWebSite)
                {
                    webSiteCourseList.Add(cs.TeacherCourseId, cs);
                }
                else
                {
                    ownCourseList.Add(cs.TeacherCourseId, cs);
                }

            }
            //按钮的宽度对应一分钟数
            float minutesSize = 84f / 60f;
            Dictionary<int, TimeSlotControl> tmpLessonsList = new Dictionary<int, TimeSlotControl>();
            foreach (Lessons lessonsInfo in webLessonsList)
            {
                // Website lessons whose course is not in the supplied website course list are
                // skipped and never shown.
                if (lessonsInfo.IsWebSite && !webSiteCourseList.ContainsKey(lessonsInfo.WebSiteId))
                {
                    continue;
                }
                DateTime dtDate = lessonsInfo.StartTime.Date;
                // Each lesson's date must be one of the displayed dates; the lookup throws
                // otherwise.
                int topKey = _topLocation.DateKeyTopList[dtDate];
                DayTimeSlot dayTime = _topLocation.TopKeyDateList[topKey];

                int iStartMinutes = lessonsInfo.StartTime.Hour * 60 + lessonsInfo.StartTime.Minute;
                // Lessons are cut off at midnight: a 120-minute lesson starting at 23:00 (1380
                // minutes) is shortened to 60. This changes the passed-in object.
                if (iStartMinutes + lessonsInfo.LessonsMinutes > 1440)
                {
                    lessonsInfo.LessonsMinutes = 1440 - iStartMinutes;
                }
                // Pixel geometry from minutes: 8:30 is 510 minutes, so left = (510 - 360) * 1.4 =
                // 210, and 45 minutes gives width 63.
                float fStartWidth = (iStartMinutes - 360) * minutesSize;
                float fWidth = lessonsInfo.LessonsMinutes * minutesSize;

                int iStartWidth = (int)fStartWidth;
                int iWidth = (int)fWidth;
                // A lesson that has already started gets no delete button.
                TimeSlotControl timeSlot = GetTimeSlotControl(iStartWidth, topKey, iWidth, !lessonsInfo.IsStart);
                timeSlot.IsStart = lessonsInfo.IsStart;
                timeSlot.LessonsId = lessonsInfo.LessonsId;
                timeSlot.IsAllStudent = lessonsInfo.IsAllStudent;
                // Ended is judged against the local clock when the form opens.
                if (lessonsInfo.EndTime <= DateTime.Now)
                {
                    timeSlot.IsStop = true;
                }
                else
                {
                    timeSlot.IsStop = false;
                }
                if (lessonsInfo.IsWebSite)
                {
                    timeSlot.CourseSource = webSiteCourseList[lessonsInfo.WebSiteId];

                }
                else
                {
                    timeSlot.CourseSource = ownCourseList[lessonsInfo.TeacherCourseId];
                }
                TeacherCourse tc = _teacherCourseList[timeSlot.CourseSource];
                timeSlot.TimeSlot.BackColor = tc.Button.BackColor;
                timeSlot.TimeSlot.FlatAppearance.BorderColor = timeSlot.TimeSlot.BackColor;
                // Ended slots are drawn grey without a border, overriding the course colour just
                // set.
                if (lessonsInfo.EndTime <= DateTime.Now)
                {
                    timeSlot.TimeSlot.BackColor = Color.FromArgb(145, 145, 145);
                    timeSlot.TimeSlot.FlatAppearance.BorderSize = 0;

                }
                // Lessons for selected students start with an empty list. The student rows below
                // fill it, and tmpLessonsList finds it by lesson id.
                if (!lessonsInfo.IsAllStudent)
                {
                    timeSlot.StudentIdList = new List<int>();
                    tmpLessonsList.Add(lessonsInfo.LessonsId, timeSlot);
                }
                // Student names are not known yet here. The loop after the student rows redraws
                // every slot so tooltips list the chosen students.
                DisplayTime(timeSlot.TimeSlot);
                dayTime.TimeSlotList.Add(timeSlot.TimeSlot);
            }
            foreach (StudentLessons sl in webStudentLessonsList)
            {
                // Each student row is matched to a lesson marked as not for all students. Rows of
                // lessons that were skipped above are ignored.
                TimeSlotControl timeSlot;
                if (!tmpLessonsList.TryGetValue(sl.LessonsId, out timeSlot))
                {
                    continue;
                }
                timeSlot.StudentIdList.Add(sl.StudentId);
            }
            // Second pass over all rows, run after the student lists are complete.
            foreach (DayTimeSlot dayTime in _topLocation.TopKeyDateList.Values)
            {
                foreach (Button button in dayTime.TimeSlotList)
                {
                    DisplayTime(button);
                }
            }
        }

        /// <summary>
        /// 初始化月份 从开始日期所在月起的十二个月
        /// 给时间赋值时 只需要赋年月日
        /// </summary>
        private List<int> InitYearMonth()
        {
            // Starts from the first of the start month, so AddMonths never lands on a day the
            // month lacks.
            DateTime dtMonth = new DateTime(_editor.StartDate.Year, _editor.StartDate.Month, 1);
            List<int> yearMonthList = new List<int>();
            for (int i = 0; i < 12; i++)
            {
                // Encoded as year * 100 + month; the constructor decodes the last entry with / 100
                // and % 100.
                int yearMonth = dtMonth.Year * 100 + dtMonth.Month;
                cbYearMonth.Items.Add(string.Format("{0}-{1}", dtMonth.Year.ToString(), dtMonth.Month.ToString().PadLeft(2, '0')));
                dtMonth = dtMonth.AddMonths(1);
                yearMonthList.Add(yearMonth);
            }
            return yearMonthList;
        }
        #endregion
        public FrmLessonsEdit(MultTeacherCourseAndTimeResult teacherCourseAndTime, List<Model.TeacherCourse> webSiteTeacherCourseList, Dictionary<int, string> webSiteUserList)
        {
            // The order below matters: the date range must exist before the rows are laid out, and
            // the rows before the images are drawn and lessons are placed.
            InitializeComponent();
            _editor.StartDate = teacherCourseAndTime.Today;
            List<int> yearMonthList = InitYearMonth();
            // The end date is the day before the month after the twelfth listed month, i.e. that
            // month's last day.
            int iYearMonth = yearMonthList[yearMonthList.Count - 1];
            DateTime dtEndMonth = new DateTime(iYearMonth / 100, iYearMonth % 100, 1);
            dtEndMonth = dtEndMonth.AddMonths(1);
            _editor.EndDate = dtEndMonth.AddDays(-1);

            // These overlays become children of pnTime, so they share its coordinates with the
            // slot buttons and scroll with it.
            pbLeftVertical.Parent = pnTime;
            pbLeftVertical.BringToFront();
            pbRightVertical.Parent = pnTime;
            pbRightVertical.BringToFront();
            lbLeft.Parent = pnTime;
            lbRight.Parent = pnTime;
            btnCopy.Parent = pnTime;
            toolTip.SetToolTip(btnCopy, "复制当前课时");


            InitStudent(teacherCourseAndTime.StudentList,webSiteUserList);

            InitTeacherCourse(teacherCourseAndTime.TeacherCourseList,webSiteTeacherCourseList);
            // The form needs at least one course, since First throws on an empty dictionary. The
            // first enumerated course starts selected.
            KeyValuePair<CourseSource, TeacherCourse> first = _teacherCourseList.First();
            _editor.CourseSource = first.Key;
            first.Value.Button.FlatAppearance.BorderSize = 1;

            //设置按周生成的默认值
            cbPlanWays.SelectedIndex = 0;
            //为每天Top赋值
            SetEachMonthWeekDateTop();
            // One 25-pixel band per date and per week header, plus one pixel so the last ruler
            // line at the bottom fits.
            int height = DAY_INTERVAL * _topLocation.TopKeyDateList.Count + DAY_INTERVAL * _topLocation.TopKeyWeekList.Count + 1;
            _editor.MonthHight = height - 1;
            //画图
            _dayImage = DrawLeftDay(height);
            _timeImage = DrawRightTime(height);

            pnTime.Height = height;
            pbTime.Height = height;
            pbTime.Width = _timeImage.Width;

            pbTime.Image = _timeImage;

            pbDay.Height = height;
            pbDay.Width = _dayImage.Width;
            pbDay.Image = _dayImage;

            vScrollBar.Minimum = 0;
            // Scroll range is the part of the timeline that does not fit in the visible panel;
            // only the second assignment takes effect.
            vScrollBar.Maximum = height - panel.Height + 10;
            vScrollBar.Maximum = height - panel.Height;
            //初始化时间段
            InitLessons(yearMonthList, teacherCourseAndTime.LessonsList, teacherCourseAndTime.StudentLessonsList);
            // Triggers cbYearMonth_SelectedIndexChanged, which scrolls to the start month at top
            // 0.
            cbYearMonth.SelectedIndex = 0;

            // Wheel input on both combo boxes is swallowed so scrolling the mouse cannot change
            // their selection.
            cbYearMonth.MouseWheel += cbYearMonth_MouseWheel;
            cbPlanWays.MouseWheel += cbYearMonth_MouseWheel;
        }

        void cbYearMonth_MouseWheel(object sender, MouseEventArgs e)
        {
            // WinForms passes HandledMouseEventArgs for wheel events; setting Handled stops the
            // default selection change.
            HandledMouseEventArgs eo = e as HandledMouseEventArgs;
            if (eo != null)
            {
                eo.Handled = true;
            }
        }

        #region 画左右边框
        private Image DrawLeftDay(int height)
        {
            Dictionary<DayOfWeek, string> weekList = new Dictionary<DayOfWeek, string>();
            weekList.Add(DayOfWeek.Monday, "一");
            weekList.Add(DayOfWeek.Tuesday, "二");
            weekList.Add(DayOfWeek.Wednesday, "三");
            weekList.Add(DayOfWeek.Thursday, "四");
            weekList.Add(DayOfWeek.Friday, "五");
            weekList.Add(DayOfWeek.Saturday, "六");
            weekList.Add(DayOfWeek.Sunday, "日");
            // Draws the 60-pixel day column: a line under every row, a short slanted mark at the
            // right of each date row, and a month/day label with a one-character weekday.
            int width = 60;
            Bitmap image = new Bitmap(width, height);//创建默认的图片标尺
            Graphics g = Graphics.FromImage(image);
            g.Clear(Color.FromArgb(64, 64, 72));
            Brush rulerBrush = new SolidBrush(Color.FromArgb(72, 72, 80));
            Pen rulerPen = new Pen(rulerBrush);

            // Week header keys are row tops, so each row's bottom line is at key + 25.
            foreach (int weekTop in _topLocation.TopKeyWeekList.Keys)
            {
                int iTop = weekTop + 25;
                g.DrawLine(rulerPen, 0, iTop, width - 1, iTop);
            }
            foreach (int dateTop in _topLocation.TopKeyDateList.Keys)
            {
                int iTop = dateTop + 25;
                g.DrawLine(rulerPen, 0, iTop, width - 1, iTop);
                g.DrawLine(rulerPen, 54, dateTop, 59, iTop);
            }
            rulerBrush = new SolidBrush(Color.FromArgb(155, 155, 155));
            rulerPen = new Pen(rulerBrush);
            foreach (KeyValuePair<int, DayTimeSlot> kv in _topLocation.TopKeyDateList)
            {
                string weekName = weekList[kv.Value.DayOfWeek];
                // Labels are placed 4 pixels below the row top, in the handle label's font.
                g.DrawString(kv.Value.Date.Month.ToString().PadLeft(2, '0') + "/" + kv.Value.Date.Day.ToString().PadLeft(2, '0') + " " + weekName, lbLeft.Font, rulerBrush, 5, kv.Key + 4);
            }
            return image;
        }

        private Image DrawRightTime(int height)
        {
            // 20 extra pixels leave room for the "24" label drawn past TIME_WIDTH.
            Bitmap image = new Bitmap(TIME_WIDTH + 20, height);//创建默认的图片标尺

            Graphics g = Graphics.FromImage(image);
            g.Clear(Color.FromArgb(64, 64, 72));
            Brush rulerBrush = new SolidBrush(Color.FromArgb(155, 155, 155));
            Pen rulerPen = new Pen(rulerBrush);
            foreach (int weekTop in _topLocation.TopKeyWeekList.Keys)
            {
                // Hour labels 6 to 24 go in every week header. Each label sits at (hour - 6) * 84,
                // shifted left 4 pixels to centre it on the tick; the first is shifted only 2 so
                // it is not cut off.
                for (int i = 6; i <= 24; i++)
                {
                    int iLeft = i == 6 ? -2 : ((i - 6) * 84 - 4);
                    g.DrawString(i.ToString(), lbLeft.Font, rulerBrush, iLeft, weekTop + 3);
                }
                int bottom = weekTop + DAY_INTERVAL;
                // A tick every 7 pixels (five minutes) rises from the header bottom. Whole and
                // half hours (x % 84 of 0 or 42) get 6-pixel ticks, and the rest get 2-pixel
                // ticks.
                for (int i = 0; i <= TIME_WIDTH; i += TIME_INTERVAL)
                {
                    int iTempVal = i % 84;
                    int iBottom;
                    if (iTempVal == 0 || iTempVal == (84 / 2))
                    {
                        iBottom = 25 - 6;
                    }
                    else
                    {
                        iBottom = 25 - 2;
                    }

                    g.DrawLine(rulerPen, i, weekTop + iBottom, i, bottom);
                }
            }

            // Second, darker pass: a line under each header, plus hour grid lines and a bottom
            // line in each date row.
            rulerBrush = new SolidBrush(Color.FromArgb(72, 72, 80));
            rulerPen = new Pen(rulerBrush);
            foreach (int weekTop in _topLocation.TopKeyWeekList.Keys)
            {
                int additionTop = weekTop + DAY_INTERVAL;
                g.DrawLine(rulerPen, 0, additionTop, TIME_WIDTH, additionTop);
            }
            //绘制小时线

            foreach (KeyValuePair<int, DayTimeSlot> kv in _topLocation.TopKeyDateList)
            {
                int dateTop = kv.Key;
                int bottom = dateTop + DAY_INTERVAL;
                for (int i = 0; i <= TIME_WIDTH; i += 84)
                {
                    g.DrawLine(rulerPen, i, dateTop, i, bottom);
                }
                g.DrawLine(rulerPen, 0, bottom, TIME_WIDTH, bottom);
            }
            return image;
        }
        #endregion

        #region 操作控件的库
        /// <summary>
        /// 为每天开始位置赋值
        /// </summary>
        private void SetEachMonthWeekDateTop()
        {
            // Layout starts with a week header at top 0, then one row per date. After every Sunday
            // except the last date, another header row is inserted. With a Wednesday start, the
            // dates Wednesday to Sunday take tops 25 to 125, a header takes 150 and holds count 5,
            // and Monday takes 175.
            _topLocation.TopKeyDateList = new Dictionary<int, DayTimeSlot>();
            _topLocation.TopKeyWeekList = new Dictionary<int, int>();
            _topLocation.MonthKeyTopList = new Dictionary<int, int>();
            int firstTop = 0;
            _topLocation.TopKeyWeekList.Add(firstTop, 0);
            // The start month scrolls to the very first header.
            _topLocation.MonthKeyTopList.Add(_editor.StartDate.Month, 0);
            int top = DAY_INTERVAL;
            DateTime dtEnd = _editor.StartDate;
            int iWeekCount = 0;
            // iWeekCount counts the dates placed under the current header.
            while (dtEnd <= _editor.EndDate)
            {
                iWeekCount++;
                DayTimeSlot dateTop = new DayTimeSlot();
                dateTop.TimeSlotList = new List<Button>();
                dateTop.Date = dtEnd;
                dateTop.DayOfWeek = dtEnd.DayOfWeek;
                
                _topLocation.TopKeyDateList.Add(top, dateTop);
                _topLocation.DateKeyTopList.Add(dtEnd, top);
                top += DAY_INTERVAL;
                DateTime dtTemp = dtEnd.AddDays(1);
                // The month entry uses the top already advanced past today's row. When today is a
                // Sunday, that same top becomes the next week header.
                if (dtTemp.Day == 1 && dtTemp < _editor.EndDate)
                {
                    _topLocation.MonthKeyTopList.Add(dtTemp.Month, top);
                }
                // The extra top advance reserves the new header's row before the next date is
                // placed.
                if (dtEnd.DayOfWeek == DayOfWeek.Sunday && dtEnd < _editor.EndDate)
                {
                    _topLocation.TopKeyWeekList[firstTop] = iWeekCount;
                    firstTop = top;
                    iWeekCount = 0;
                    _topLocation.TopKeyWeekList.Add(firstTop, 0);
                    top += DAY_INTERVAL;
                }

                dtEnd = dtEnd.AddDays(1);
            }
            // Stores the count for the last, possibly partial, week.
            _topLocation.TopKeyWeekList[firstTop] = iWeekCount;


        }

        /// <summary>
        /// 回收控件
        /// </summary>
        /// <param name="button"></param>
        private void RecoveryTimeSlotControl(TimeSlotControl timeSlotControl)
        {
            // The controls are hidden, not disposed, so they can be reused.
            timeSlotControl.TimeSlot.Visible = false;
            timeSlotControl.Delete.Visible = false;
            _recoveryList.Add(timeSlotControl);
        }

        /// <summary>
        /// 设置选中时间段的左右边线的各方面的值
        /// </summary>
        /// <param name="button"></param>
        private void SetStretchControl(int top)
        {
            // top must be a row top; GetWeekTop walks up to the header of its week. The guide
            // lines span every date row of that week, starting just under the header.
            int weekTop = GetWeekTop(top);
            int iWeekCount = _topLocation.TopKeyWeekList[weekTop];
            // The 25 is DAY_INTERVAL, which skips the header row itself.
            pbLeftVertical.Top = weekTop + 25;
            pbLeftVertical.Left = _editor.TimeSlot.Left;
            pbLeftVertical.Height = iWeekCount * DAY_INTERVAL;


            pbRightVertical.Top = weekTop + 25;
            pbRightVertical.Left = _editor.TimeSlot.Left + _editor.TimeSlot.Width;
            pbRightVertical.Height = iWeekCount * DAY_INTERVAL;

            lbLeft.Top = _editor.TimeSlot.Top;
            lbLeft.Left = _editor.TimeSlot.Left;

            lbRight.Top = _editor.TimeSlot.Top;
            lbRight.Left = _editor.TimeSlot.Left + _editor.TimeSlot.Width - lbRight.Width;

            lbLeft.BringToFront();
            lbRight.BringToFront();
            lbLeft.Visible = true;
            lbRight.Visible = true;

            // The copy handle sits 10 pixels down at the slot's right edge, under the delete
            // button, which occupies the slot's top right corner.
            btnCopy.Top = _editor.TimeSlot.Top + 10;
            btnCopy.Left = _editor.TimeSlot.Left + _editor.TimeSlot.Width;
            btnCopy.BringToFront();
            btnCopy.Visible = true;
        }
        /// <summary>
        /// 获取某课程的学生
        /// </summary>
        /// <returns></returns>
        private bool GetStudentListByTeacherCourseId()
        {
            try
            {
                // Cleared first so a cancel from an earlier call does not hide this call's error.
                _webRequest.IsAbort = false;
                MyWebService myService = new MyWebService();
                // The request passes the TeacherCourseId of the chosen course, even for website
                // courses.
                MultUserResult result = myService.GetStudentListByTeacherCourseId(0,_webRequest.CourseSource.TeacherCourseId);
                bool success = WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt);
                if (!success)
                {
                    return false;
                }
                // Students not seen before are added to the own-student name table so tooltips and
                // the chooser can show them.
                _webRequest.StudentIdList = new List<int>();
                foreach (User u in result.UserList)
                {
                    _webRequest.StudentIdList.Add(u.UserId);
                    if (!_ownStudentCourseList.ContainsKey(u.UserId))
                    {
                        _ownStudentCourseList.Add(u.UserId, u.Name);
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception after CancelWebRequest falls through to return true;
                // FrmWebRequest's dialog result then reflects the abort.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }
        private void CancelWebRequest()
        {
            // Only sets a flag that the call methods check when they catch an exception.
            _webRequest.IsAbort = true;
        }

        /// <summary>
        /// 关闭横竖拉线
        /// </summary>
        private void TimeSlotMouseUp(object sender, MouseEventArgs e)
        {
            pbLeftVertical.Visible = false;
            pbRightVertical.Visible = false;
        }
        /// <summary>
        /// 时间段单击
        /// </summary>
        private void TimeSlotMouseDown(object sender, MouseEventArgs e)
        {
            // Saved before the ended check, so a later drag still has a fresh offset.
            _mouseOffset = new Point(e.X, e.Y);
            Button button = (Button)sender;
            TimeSlotControl timeSlotControl = (TimeSlotControl)button.Tag;
            // Ended slots ignore both buttons, so they can never be selected or have their
            // students changed.
            if (timeSlotControl.IsStop)
            {
                return;
            }
            switch (e.Button)
            {
                // Left button selects the slot and shows its handles and week-high guide lines.
                case MouseButtons.Left:
                    _editor.TimeSlot = button;
                    // Returns the slot's row top, from which SetStretchControl finds the week
                    // header.
                    int weekTop = GetDayTop(_editor.TimeSlot.Top);
                    SetStretchControl(weekTop);
                    pbLeftVertical.Visible = true;
                    pbRightVertical.Visible = true;
                    break;
                case MouseButtons.Right:
                    TeacherCourse tc = _teacherCourseList[timeSlotControl.CourseSource];
                    // Right button edits the slot's students. The course's full student list must
                    // be known first, so for website courses it is fetched once and cached on the
                    // TeacherCourse.
                    if (tc.StudentIdList == null)
                    {
                        _webRequest.CourseSource = timeSlotControl.CourseSource;
                        FrmWebRequest frmWebRequest = new FrmWebRequest();
                        frmWebRequest.SetEven(GetStudentListByTeacherCourseId, CancelWebRequest);
                        // FrmWebRequest returns Abort when cancelled and No when the call reported
                        // an error, which is then shown from ErrorPrompt.
                        DialogResult dr = frmWebRequest.ShowDialog();
                        switch (dr)
                        {
                            case DialogResult.Abort:
                                return;
                            case DialogResult.No:
                                MessageBox.Show(_webRequest.ErrorPrompt);
                                return;

                        }
                        // Cached so later right-clicks on any slot of this course skip the fetch.
                        tc.StudentIdList = _webRequest.StudentIdList.ToArray();
                    }

                    // Name source follows the course origin, the same choice DisplayTime makes.
                    Dictionary<int, string> studentCourseList = timeSlotControl.CourseSource.IsWebSite ? _webSiteStudentCourseList : _ownStudentCourseList;
                    FrmStudentLessons frmStudentLessons = new FrmStudentLessons(timeSlotControl.IsAllStudent, studentCourseList, tc.StudentIdList, timeSlotControl.StudentIdList);
                    DialogResult drOk = frmStudentLessons.ShowDialog();
                    List<int> chooseStudent = frmStudentLessons.GetChooseStudentList();
                    frmStudentLessons.Dispose();
                    if (drOk != DialogResult.OK)
                    {
                        return;
                    }
                    // Choosing as many students as the course has is stored as "all students" with
                    // a null list. This is decided by count alone.
                    if (chooseStudent.Count == tc.StudentIdList.Length)
                    {
                        timeSlotControl.IsAllStudent = true;
                        timeSlotControl.StudentIdList = null;
                    }
                    else
                    {
                        timeSlotControl.IsAllStudent = false;
                        timeSlotControl.StudentIdList = chooseStudent;
                    }
                    // Refreshes the tooltip's student names.
                    DisplayTime(button);
                    break;
            }
        }
        /// <summary>
        /// 检测拉到的地方是否重叠
        /// </summary>
        /// <returns></returns>
        private bool IsTimeOverlap(DayTimeSlot dayTimeSlot, int left)
        {
            // Tests the selected slot's width placed at left against every other slot of the day.
            // Touching edges are allowed. With left 210 and width 63, a slot at 273 does not
            // overlap, but one starting at 272 does.
            foreach (Button button in dayTimeSlot.TimeSlotList)
            {
                if (button == _editor.TimeSlot)
                {
                    continue;
                }
                // Case 1: the moved span covers the other slot entirely.
                if (left <= button.Left && left + _editor.TimeSlot.Width >= button.Left + button.Width)
                {
                    return true;
                }
                // Case 2: the moved left edge falls inside the other slot.
                if (left >= button.Left && left < button.Left + button.Width)
                {
                    return true;
                }
                int iRight = left + _editor.TimeSlot.Width;
                // Case 3: the moved right edge falls strictly inside the other slot.
                if (iRight > button.Left && iRight < button.Left + button.Width)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 取移动到什么时间
        /// </summary>
        /// <returns></returns>
        private int GetDayTop(int top)
        {
            // Rounds down to a row top: 78 becomes 75, and a button top of row + 3 gives back its
            // row.
            int val = top % DAY_INTERVAL;
            if (val != 0)
            {
                top -= val;
            }
            return top;
        }
        /// <summary>
        /// 获取调整后的边界
        /// </summary>
        /// <param name="left"></param>
        /// <returns></returns>
        private int GetAdjustBoundary(int left)
        {
            // Rounds to the nearest multiple of 7. Remainders 0 to 3 round down and 4 to 6 round
            // up, so 59 becomes 56 and 60 becomes 63.
            int val = left % TIME_INTERVAL;
            //放在中间 则不调整
            if (val <= (TIME_INTERVAL / 2))//小于4
            {
                return left - val;
            }
            else if (val >= (TIME_INTERVAL / 2 + TIME_INTERVAL % 2))//大于4
            {
                return left + (TIME_INTERVAL - val);
            }
            return left;
        }
        /// <summary>
        /// 复制学生列表
        /// </summary>
        private List<int> CopyStudentList(List<int> sourceList)
        {
            // Null means all students and stays null in the copy; otherwise a new list is built so
            // later edits to one slot do not change the other.
            if (sourceList == null)
            {
                return null;
            }
            List<int> studentIdList = new List<int>();
            foreach (int i in sourceList)
            {
                studentIdList.Add(i);
            }
            return studentIdList;
        }
        /// <summary>
        /// 复制到当前日期
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        private bool CopyToEditorMonth(int top)
        {
            // Copies the selected slot to the same time on the row at top. It returns false, and
            // copies nothing, when that time overlaps an existing slot there.
            DayTimeSlot dayTimeSlot = _topLocation.TopKeyDateList[top];
            if (IsTimeOverlap(dayTimeSlot, _editor.TimeSlot.Left))
            {
                return false;
            }
            TimeSlotControl timeSlotControl = (TimeSlotControl)_editor.TimeSlot.Tag;
            // Copies never start in progress, so they always get a delete button and a fresh
            // IsStart of false.
            TimeSlotControl tsc = GetTimeSlotControl(_editor.TimeSlot.Left, top, _editor.TimeSlot.Width, true);
            TeacherCourse tc = _teacherCourseList[timeSlotControl.CourseSource];
            tsc.IsStart = false;
            tsc.CourseSource = timeSlotControl.CourseSource;
            tsc.TimeSlot.BackColor = tc.Button.BackColor;
            tsc.TimeSlot.FlatAppearance.BorderColor = tsc.TimeSlot.BackColor;
            tsc.TimeSlot.Text = _editor.TimeSlot.Text;
            tsc.IsAllStudent = timeSlotControl.IsAllStudent;
            // The lesson id is not copied, so the copy is saved as a new lesson.
            tsc.StudentIdList = CopyStudentList(timeSlotControl.StudentIdList);
            dayTimeSlot.TimeSlotList.Add(tsc.TimeSlot);
            return true;
        }
        /// <summary>
        /// 取得下一个时间段控件
        /// </summary>
        /// <returns></returns>
        private Button GetNextTimeSlot(DayTimeSlot dayTimeSlot, int left)
        {
            // Returns the slot nearest to the right whose left is at or past left, ignoring the
            // selected slot; null if there is none.
            Button nextButton = null;
            foreach (Button button in dayTimeSlot.TimeSlotList)
            {
                // Slots left of the bound, and the dragged slot itself, are not candidates.
                if (button == _editor.TimeSlot || button.Left < left)
                {
                    continue;
                }
                if (nextButton == null)
                {
                    nextButton = button;
                    continue;
                }
                if (nextButton.Left > button.Left)
                {
                    nextButton = button;
                }
            }
            return nextButton;
        }
        /// <summary>
        /// 后边的时间段是否为上课中
        /// </summary>
        /// <returns></returns>
        private bool BehindTimeSlotIsStart(DayTimeSlot dayTimeSlot, int left)
        {
            // True when the first slot starting at or after left is in progress. Moves use this to
            // refuse positions directly before an in-progress lesson, even when there is a gap
            // between them.
            Button nextButton = GetNextTimeSlot(dayTimeSlot, left);
            if (nextButton == null)
            {
                return false;
            }
            TimeSlotControl timeSlotControl = (TimeSlotControl)nextButton.Tag;
            return timeSlotControl.IsStart;
        }
        /// <summary>
        /// 时间段移动
        /// </summary>
        private void TimeSlotMouseMove(object sender, MouseEventArgs e)
        {
            // Drags only with the left button and only after TimeSlotMouseDown selected a slot.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (_editor.TimeSlot == null)
            {
                return;
            }
            // In-progress lessons cannot be moved.
            TimeSlotControl tsc = (TimeSlotControl)_editor.TimeSlot.Tag;
            if (tsc.IsStart)
            {
                return;
            }
            // New position of the slot: its old position plus how far the mouse moved from the
            // press point inside it.
            int iLeft = _editor.TimeSlot.Left + e.X - _mouseOffset.X;
            int iTop = _editor.TimeSlot.Top + e.Y - _mouseOffset.Y;
            // Positions above the first row, below the last row, left of 6:00 or ending past 24:00
            // are refused.
            if (iTop <= 0)
            {
                return;
            }
            if (iTop >= _editor.MonthHight)
            {
                return;
            }
            if (iLeft < 0)
            {
                return;
            }
            if (iLeft + _editor.TimeSlot.Width > TIME_WIDTH)
            {
                return;
            }
            int pbLeftVerticalTop;
            int pbLeftVerticalHeight;
            DayTimeSlot dayTimeSlot;
            //top的变化大于一天的间隔就表明是移到别的日期
            if (Math.Abs(iTop - _editor.TimeSlot.Top) > DAY_INTERVAL)
            {
                // A vertical move changes the day: snap to the target row and refuse week header
                // rows.
                iTop = GetDayTop(iTop);
                if (_topLocation.TopKeyWeekList.ContainsKey(iTop))
                {
                    return;
                }
                // A remainder of exactly 4 ends the move without rounding. Other remainders snap
                // as in GetAdjustBoundary, so left 60 goes to 63 and 59 to 56.
                int iVal = iLeft % TIME_INTERVAL;
                if (iVal == 4)
                {
                    return;
                }
                if (iVal <= (TIME_INTERVAL / 2))//小于4
                {
                    iLeft -= iVal;
                }
                else if (iVal >= (TIME_INTERVAL / 2 + TIME_INTERVAL % 2))//大于4
                {
                    iLeft += (TIME_INTERVAL - iVal);
                }
                if (iLeft + _editor.TimeSlot.Width > TIME_WIDTH)
                {
                    return;
                }
                dayTimeSlot = _topLocation.TopKeyDateList[iTop];
                if (IsTimeOverlap(dayTimeSlot, iLeft))
                {
                    return;
                }
                // The right edge after the move is the bound, so any in-progress lesson that would
                // come next blocks the move.
                if (BehindTimeSlotIsStart(dayTimeSlot, iLeft + _editor.TimeSlot.Width))
                {
                    return;
                }
                // The button moves from its old day's list to the new one, keeping both lists in
                // step with the screen.
                int iTempTop = GetDayTop(_editor.TimeSlot.Top);
                DayTimeSlot dayTempTimeSlot = _topLocation.TopKeyDateList[iTempTop];
                dayTempTimeSlot.TimeSlotList.Remove(_editor.TimeSlot);
                dayTimeSlot.TimeSlotList.Add(_editor.TimeSlot);
                // The guide lines are resized to the target week's height.
                int iWeekTop = GetWeekTop(iTop);
                int iWeekVal = _topLocation.TopKeyWeekList[iWeekTop];
                pbLeftVerticalTop = iWeekTop + 25;
                pbLeftVerticalHeight = iWeekVal * DAY_INTERVAL;

            }
            else//水平移动
            {
                // A horizontal move keeps the day; no change means nothing to do.
                if (iLeft == _editor.TimeSlot.Left)
                {
                    return;
                }
                // Snapped to a five-minute boundary before the overlap and width checks.
                iLeft = GetAdjustBoundary(iLeft);
                if (iLeft % TIME_INTERVAL != 0)
                {
                    return;
                }
                if (iLeft + _editor.TimeSlot.Width > TIME_WIDTH)
                {
                    return;
                }
                iTop = GetDayTop(_editor.TimeSlot.Top);
                dayTimeSlot = _topLocation.TopKeyDateList[iTop];
                if (IsTimeOverlap(dayTimeSlot, iLeft))
                {
                    return;
                }
                if (BehindTimeSlotIsStart(dayTimeSlot, iLeft + _editor.TimeSlot.Width))
                {
                    return;
                }
                // Same day: the guide lines keep their vertical extent.
                pbLeftVerticalTop = pbLeftVertical.Top;
                pbLeftVerticalHeight = pbLeftVertical.Height;

            }
            _editor.TimeSlot.Left = iLeft;
            // The 3 is the in-row offset every slot uses.
            _editor.TimeSlot.Top = iTop + 3;


            pbLeftVertical.SetBounds(iLeft, pbLeftVerticalTop, 1, pbLeftVerticalHeight);
            pbRightVertical.SetBounds(iLeft + _editor.TimeSlot.Width, pbLeftVerticalTop, 1, pbLeftVerticalHeight);
            lbLeft.SetBounds(iLeft, _editor.TimeSlot.Top, lbLeft.Width, BUTTON_HEIGHT);
            lbRight.SetBounds(iLeft + _editor.TimeSlot.Width - lbRight.Width, _editor.TimeSlot.Top, lbRight.Width, BUTTON_HEIGHT);
            tsc.Delete.SetBounds(iLeft + tsc.TimeSlot.Width, _editor.TimeSlot.Top, DELETE_SIZE, DELETE_SIZE);
            btnCopy.SetBounds(iLeft + tsc.TimeSlot.Width, _editor.TimeSlot.Top + DELETE_SIZE, DELETE_SIZE, DELETE_SIZE);
            DisplayTime(_editor.TimeSlot);
            //如果有上一个时间段 则显示上一个时间段的删除按钮
            Button priorButton = GetPriorTimeSlot(dayTimeSlot);
            // When the slot now touches the previous one, that slot's delete button, which sits at
            // its right edge, is brought above the moved slot so it stays clickable.
            if (priorButton != null && priorButton.Left + priorButton.Width == iLeft)
            {
                TimeSlotControl timeSlotControl = (TimeSlotControl)priorButton.Tag;
                timeSlotControl.Delete.BringToFront();
            }

        }
        private void DeleteClick(object sender, EventArgs e)
        {
            // The delete button's Tag is the same TimeSlotControl as its slot's, which gives the
            // row and the slot to remove.
            Button button = (Button)sender;
            TimeSlotControl timeSlotControl = (TimeSlotControl)button.Tag;
            int val = GetDayTop(timeSlotControl.TimeSlot.Top);
            // The controls are pooled first, then the button is dropped from its day list so save
            // and overlap checks no longer see it.
            RecoveryTimeSlotControl(timeSlotControl);
            DayTimeSlot dayTime = _topLocation.TopKeyDateList[val];
            dayTime.TimeSlotList.Remove(timeSlotControl.TimeSlot);
            // Deleting the selected slot also hides its handles, guide lines and copy button and
            // clears the selection, so handlers that require a selection stop acting on it.
            if (_editor.TimeSlot != null && _editor.TimeSlot == timeSlotControl.TimeSlot)
            {
                lbLeft.Visible = false;
                lbRight.Visible = false;
                btnCopy.Visible = false;
                pbLeftVertical.Visible = false;
                pbRightVertical.Visible = false;
                _editor.TimeSlot = null;
            }
        }
        /// <summary>
        /// 创建时间段空间对
        /// </summary>
        /// <returns></returns>
        private TimeSlotControl CreateTimeSlotControl(bool canDelete)
        {
            // Builds a slot button and its 10 by 10 delete button on pnTime, both tagged with one
            // TimeSlotControl so either handler can reach the pair.
            TimeSlotControl timeSlotControl = new TimeSlotControl();
            Button timeSlot = new Button();

            // Default one-hour width; GetTimeSlotControl always sets the real width afterwards.
            timeSlot.Width = 84;
            timeSlot.Height = BUTTON_HEIGHT;
            timeSlot.TextAlign = ContentAlignment.MiddleLeft;
            timeSlot.Font = new Font("宋体", 7.5f, FontStyle.Regular, GraphicsUnit.Point, (Byte)134);
            timeSlot.Parent = pnTime;
            timeSlot.Tag = timeSlotControl;
            timeSlot.BringToFront();

            timeSlot.MouseDown += TimeSlotMouseDown;
            timeSlot.MouseMove += TimeSlotMouseMove;
            timeSlot.MouseUp += TimeSlotMouseUp;
            timeSlot.FlatStyle = FlatStyle.Flat;
            timeSlot.Visible = true;

            Button delete = new Button();
            delete.FlatStyle = FlatStyle.Flat;
            delete.FlatAppearance.BorderSize = 0;
            delete.BackgroundImage = Resources.Common_Close;
            toolTip.SetToolTip(delete, "删除");
            delete.BackgroundImageLayout = ImageLayout.Stretch;
            delete.Width = 10;
            delete.Height = 10;
            delete.Parent = pnTime;
            // Shared tag lets DeleteClick find the slot belonging to this delete button.
            delete.Tag = timeSlotControl;
            delete.BringToFront();
            delete.Click += DeleteClick;
            delete.Visible = canDelete;

            timeSlotControl.TimeSlot = timeSlot;
            timeSlotControl.Delete = delete;

            return timeSlotControl;
        }
        /// <summary>
        /// 获取时间段空间
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private TimeSlotControl GetTimeSlotControl(int left, int top, int width, bool canDelete)
        {
            // Takes the first pooled control if there is one, otherwise creates a new pair. Reused
            // controls keep their old IsStart, LessonsId, CourseSource and Text, so callers set
            // whatever they rely on.
            TimeSlotControl timeSlotControl;
            bool isRecovery = false;
            if (_recoveryList.Count > 0)
            {
                isRecovery = true;
                // The student list and ended flag are reset, so a reused slot starts out "all
                // students" and editable.
                timeSlotControl = _recoveryList[0];
                timeSlotControl.StudentIdList = null;
                timeSlotControl.IsStop = false;
                _recoveryList.Remove(timeSlotControl);
            }
            else
            {
                timeSlotControl = CreateTimeSlotControl(canDelete);
            }
            // Positions are in pnTime coordinates: the slot sits 3 pixels below the row top, and
            // the delete button sits at its right edge.
            timeSlotControl.TimeSlot.Left = left;
            timeSlotControl.TimeSlot.Top = (top + 3);
            timeSlotControl.TimeSlot.Width = width;
            timeSlotControl.Delete.Left = left + width;
            timeSlotControl.Delete.Top = (top + 3);
            // New slots default to every student; InitLessons overwrites this from the server.
            timeSlotControl.IsAllStudent = true;
            timeSlotControl.Delete.Visible = canDelete;
            if (isRecovery)
            {
                timeSlotControl.TimeSlot.Visible = true;
                if (canDelete)
                {
                    timeSlotControl.Delete.Visible = true;
                }
            }
            return timeSlotControl;
        }

        /// <summary>
        /// 计算出left有几分
        /// </summary>
        /// <param name="left"></param>
        /// <returns></returns>
        private int GetMinutes(int left)
        {
            // Minutes within the hour: left 210 gives 210 % 84 = 42, and 42 / 1.4 = 30.
            float iTempVal = left % 84f;
            float iSpace = 84f / 60f;
            int iMinutes = (int)(iTempVal / iSpace);
            return iMinutes;
        }
        /// <summary>
        /// 计算出left有几小时
        /// </summary>
        /// <param name="left"></param>
        /// <returns></returns>
        private int GetHour(int left)
        {
            // Hour for an x position: 210 / 84 + 6 = 8, so with GetMinutes this gives 8:30.
            return left / 84 + 6;
        }
        /// <summary>
        /// 显示时间
        /// </summary>
        /// <returns></returns>
        private void DisplayTime(Button timeSlot)
        {
            // Builds the button text from the slot's geometry: a status prefix for ended or
            // in-progress slots, the start time, the length, and the end time on wide slots. The
            // tooltip shows the course name, start-end times and, for partial slots, student
            // names.
            TimeSlotControl timeSlotControl = (TimeSlotControl)timeSlot.Tag;
            string strDisplay;
            string strMinutes = "";

            // The three branches format the start time the same way and differ only in the prefix.
            if (timeSlotControl.IsStop)
            {
                strDisplay = "已结束 ";
                int iHour = GetHour(timeSlot.Left);
                int iMinutes = GetMinutes(timeSlot.Left);
                if (iMinutes < 10)
                {
                    strMinutes = "0" + iMinutes;
                }
                else
                {
                    strMinutes = iMinutes.ToString();
                }
                strDisplay += " 时间:" + string.Format("{0}:{1}", iHour.ToString(), strMinutes);
            }
            else if (timeSlotControl.IsStart)
            {
                strDisplay = "上课中 ";
                int iHour = GetHour(timeSlot.Left);
                int iMinutes = GetMinutes(timeSlot.Left);
                if (iMinutes < 10)
                {
                    strMinutes = "0" + iMinutes;
                }
                else
                {
                    strMinutes = iMinutes.ToString();
                }
                strDisplay += " 时间:" + string.Format("{0}:{1}", iHour.ToString(), strMinutes);
            }
            else
            {
                int iHour = GetHour(timeSlot.Left);
                int iMinutes = GetMinutes(timeSlot.Left);
                if (iMinutes < 10)
                {
                    strMinutes = "0" + iMinutes;
                }
                else
                {
                    strMinutes = iMinutes.ToString();
                }
                strDisplay = " 时间:" + string.Format("{0}:{1}", iHour.ToString(), strMinutes);
            }
            // The tooltip keeps start-end times, separate from the button text.
            string strStartTime = strDisplay + "-";

            // Under one hour the length is a bare minute count: width 63 appends " 45". Longer
            // slots show hours, plus minutes when not whole.
            if (timeSlot.Width < 84)
            {
                int iMinutes = GetMinutes(timeSlot.Width);
                strDisplay += string.Format(" {0}", iMinutes.ToString());
            }
            else
            {
                // A width of 126 is 1 hour with GetMinutes of 30, giving the hour-and-minute form.
                int iHour = timeSlot.Width / 84;
                int iMinutes = GetMinutes(timeSlot.Width);
                if (iMinutes == 0)
                {
                    strDisplay += string.Format(" ({0}时)", iHour.ToString());
                }
                else
                {
                    strDisplay += string.Format(" ({0}时{1}分)", iHour.ToString(), iMinutes.ToString());
                }
            }
            // End time from the right edge: left 210 plus width 63 is 273, which is hour 273 / 84
            // + 6 = 9 and minute 21 / 1.4 = 15, so 9:15.
            int iCurrLeft = timeSlot.Left + timeSlot.Width;
            int iCurrHour = iCurrLeft / 84 + 6;
            int iCurrMinutes = GetMinutes(iCurrLeft);
            string strCurrMinutes = "";
            if (iCurrMinutes < 10)
            {
                strCurrMinutes = "0" + iCurrMinutes;
            }
            else
            {
                strCurrMinutes = iCurrMinutes.ToString();
            }
            strStartTime += string.Format("{0}:{1}", iCurrHour.ToString(), strCurrMinutes);
            // Only slots wider than 120 pixels, about 86 minutes, show the end time on the button
            // itself.
            if (timeSlot.Width > 120)
            {
                strDisplay += string.Format(" {0}:{1}", iCurrHour.ToString(), strCurrMinutes);
            }
            timeSlot.Text = strDisplay;
            string strAllStudent = string.Empty;
            // Names are looked up in the table matching the course origin; each id in the list
            // must be present there.
            if (!timeSlotControl.IsAllStudent)
            {
                Dictionary<int, string> studentCourseList = timeSlotControl.CourseSource.IsWebSite ? _webSiteStudentCourseList : _ownStudentCourseList;
                foreach (int studentId in timeSlotControl.StudentIdList)
                {
                    strAllStudent += studentCourseList[studentId] + " ";
                }
                
            }
            // The tooltip for left 210, width 63 reads the course name, then " 时间:8:30-9:15".
            string courseName = _teacherCourseList[timeSlotControl.CourseSource].Name;
            toolTip.SetToolTip(timeSlot, courseName + " " + strStartTime + " " + strAllStudent);
        }
        #endregion
        #region 整月的操作
        /// <summary>
        /// 课程的点击
        /// </summary>
        private void CourseClick(object sender, EventArgs e)
        {
            // Handler for a course label; it reads the CourseSource from the label's Tag and makes
            // it the course for new slots.
            Label label = (Label)sender;
            CourseSource courseSource = (CourseSource)label.Tag;
            _editor.CourseSource = courseSource;
        }
        /// <summary>
        /// 垂直拖动时 改变位置
        /// </summary>
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The day column and the time panel scroll together so rows stay aligned.
            pbDay.Top = -vScrollBar.Value;
            pnTime.Top = -vScrollBar.Value;
        }
        /// <summary>
        /// 水平拖动 改变位置
        /// </summary>
        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Each scroll step shifts the timeline 10 pixels, starting from the 60-pixel day
            // column; at the maximum of 60 it shifts 600 pixels.
            pnTime.Left = -hScrollBar.Value * 10 + 60;
        }
        /// <summary>
        /// 安排
        /// </summary>
        private void btnPlan_Click(object sender, EventArgs e)
        {
            // tbCount accepts only digits and at most 3 characters, but an empty box still fails
            // the parse.
            int iCount;
            if (!int.TryParse(tbCount.Text.Trim(), out iCount))
            {
                MessageBox.Show("请输入次数！");
                return;
            }
            if (_editor.TimeSlot == null)
            {
                MessageBox.Show("未选择复制的课时！");
                return;
            }
            // First choice repeats daily, the other weekly; copies start one interval after the
            // selected slot's date.
            int iDayInterval = cbPlanWays.SelectedIndex == 0 ? 1 : 7;
            int topKey = GetDayTop(_editor.TimeSlot.Top);
            // The selected slot's row gives the date the copies are counted from.
            DateTime dtBefore = _topLocation.TopKeyDateList[topKey].Date;
            DateTime dtCurr = dtBefore;
            int iErrorCount = 0;
            int iCurrCount = 0;
            for (; iCurrCount < iCount; iCurrCount++)
            {
                // The loop stops at the first date past EndDate. With a count of 5, weekly, from a
                // date exactly three weeks before EndDate, three copies are made and 2 are
                // reported out of range.
                dtCurr = dtCurr.AddDays(iDayInterval);
                if (dtCurr > _editor.EndDate)
                {
                    break;
                }
                topKey = _topLocation.DateKeyTopList[dtCurr];
                bool success = CopyToEditorMonth(topKey);
                if (!success)
                {
                    iErrorCount++;
                }
            }
            // Copies refused for overlap count as errors but still use up the count.
            int iOutOfCount = iCount - iCurrCount;
            string strPrompt = string.Empty;
            if (iOutOfCount > 0)
            {
                strPrompt += string.Format("剩余 {0} 个超出时间范围无法安排！", iOutOfCount.ToString());
            }
            if (iErrorCount > 0)
            {
                strPrompt += string.Format("有 {0} 个与现有时段重叠无法安排！", iErrorCount.ToString());
            }
            if (!string.IsNullOrEmpty(strPrompt))
            {
                MessageBox.Show(strPrompt);
            }
        }

        /// <summary>
        /// 左边向左拉开始拉课时
        /// </summary>
        private void lbLeft_MouseDown(object sender, MouseEventArgs e)
        {
            // Shared by the left handle and, through the designer wiring, the copy button's
            // MouseDown, so both record the press offset here.
            _mouseOffset = new Point(e.X, e.Y);
            pbLeftVertical.Visible = true;
        }
        /// <summary>
        /// 取上一个时间段
        /// </summary>
        /// <returns></returns>
        private Button GetPriorTimeSlot(DayTimeSlot dayTimeSlot)
        {
            // Returns the nearest slot starting left of the selected slot; null if there is none.
            Button priorButton = null;
            foreach (Button button in dayTimeSlot.TimeSlotList)
            {
                if (button == _editor.TimeSlot || button.Left >= _editor.TimeSlot.Left)
                {
                    continue;
                }
                if (priorButton == null)
                {
                    priorButton = button;
                    continue;
                }
                if (priorButton.Left < button.Left)
                {
                    priorButton = button;
                }
            }
            return priorButton;
        }
        /// <summary>
        /// 左边向左边拉课时
        /// </summary>
        private void lbLeft_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging the left handle moves the slot's start while its right edge stays fixed at
            // the right handle.
            Control control = (Control)sender;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Handle's new left from its old position plus the mouse movement since the press.
            int iTempLeft = control.Left + e.X - _mouseOffset.X;
            if (iTempLeft == control.Left)
            {
                return;
            }
            if (iTempLeft < 0)
            {
                return;
            }
            // Snapped to five-minute steps before the width and neighbour checks.
            iTempLeft = GetAdjustBoundary(iTempLeft);

            if (iTempLeft % TIME_INTERVAL != 0)
            {
                return;
            }
            // Width runs from the new left to the right handle's far edge. Below 42 pixels (30
            // minutes) the move is refused.
            int iWidth = lbRight.Left - iTempLeft + lbRight.Width;
            if (iWidth < MIN_WIDTH)
            {
                return;
            }
            int top = GetDayTop(control.Top);
            DayTimeSlot dayTimeSlot = _topLocation.TopKeyDateList[top];

            // The start cannot move into the previous slot; touching its end is allowed.
            Button priorButton = GetPriorTimeSlot(dayTimeSlot);
            if (priorButton != null && iTempLeft < priorButton.Left + priorButton.Width)
            {
                return;
            }
            control.Left = iTempLeft;
            pbLeftVertical.Left = iTempLeft;
            _editor.TimeSlot.SetBounds(iTempLeft, _editor.TimeSlot.Top, iWidth, BUTTON_HEIGHT);


            // When the slots touch, the previous slot's delete button is raised above this one.
            if (priorButton != null && priorButton.Left + priorButton.Width == iTempLeft)
            {
                TimeSlotControl priorTimeSlotControl = (TimeSlotControl)priorButton.Tag;
                priorTimeSlotControl.Delete.BringToFront();
            }

            DisplayTime(_editor.TimeSlot);
        }
        /// <summary>
        /// 右边向右边拉课时
        /// </summary>
        private void lbRight_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging the right handle changes the slot's end while its start stays at the left
            // handle.
            Control control = (Control)sender;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            //已结束的课时不可调时长
            TimeSlotControl timeSlotControl = (TimeSlotControl)_editor.TimeSlot.Tag;
            if (timeSlotControl.IsStop)
            {
                return;
            }
            // The slot's end is the handle's left plus its 3-pixel width. Ends past 24:00 are
            // refused.
            int iTempLeft = control.Left + e.X - _mouseOffset.X;
            if (iTempLeft == control.Left)
            {
                return;
            }
            if (iTempLeft + lbRight.Width > TIME_WIDTH)
            {
                return;
            }
            // The right edge, not the handle's left, is snapped. The handle is then placed so its
            // far side matches the snapped edge.
            int iTempRight = GetAdjustBoundary(iTempLeft + lbRight.Width);
            if (iTempRight % TIME_INTERVAL != 0)
            {
                return;
            }

            // With lbLeft at 210 and a snapped right edge of 280, the width is 70 pixels, 50
            // minutes.
            iTempLeft = iTempRight - lbRight.Width;
            int iWidth = iTempLeft - lbLeft.Left + lbRight.Width;
            if (iWidth < MIN_WIDTH)
            {
                return;
            }
            int top = GetDayTop(control.Top);
            DayTimeSlot dayTimeSlot = _topLocation.TopKeyDateList[top];
            // The next slot after this one's start bounds the new end; touching it is allowed.
            Button nextButton = GetNextTimeSlot(dayTimeSlot, _editor.TimeSlot.Left);
            if (nextButton != null && iTempRight > nextButton.Left)
            {
                return;
            }
            control.Left = iTempLeft;
            _editor.TimeSlot.SetBounds(lbLeft.Left, _editor.TimeSlot.Top, iWidth, BUTTON_HEIGHT);
            // Delete and copy buttons follow the right edge.
            timeSlotControl.Delete.SetBounds(lbLeft.Left + iWidth, timeSlotControl.Delete.Top, DELETE_SIZE, DELETE_SIZE);
            btnCopy.SetBounds(lbLeft.Left + iWidth, btnCopy.Top, DELETE_SIZE, DELETE_SIZE);
            pbRightVertical.Left = lbLeft.Left + iWidth;
            DisplayTime(_editor.TimeSlot);
        }
        /// <summary>
        /// 取得周
        /// </summary>
        private int GetWeekTop(int top)
        {
            // Walks up one row at a time to the week header. top must be a non-negative multiple
            // of 25; header 0 always exists, so such a top always finds one.
            while (!_topLocation.TopKeyWeekList.ContainsKey(top))
            {
                top = top - 25;
            }
            return top;
        }
        /// <summary>
        /// 在时间标尺上点击 就产生一个相同时间的课时
        /// </summary>
        private void pbHour_MouseClick(object sender, MouseEventArgs e)
        {
            // pbTime sits at (0,0) inside pnTime, so the click position is already in the same
            // coordinates as the slot buttons and row tops.
            int top = GetDayTop(e.Y);
            // The start is floored to a five-minute boundary, never rounded up.
            int left = e.X;
            int iTempValue = left % TIME_INTERVAL;
            if (iTempValue != 0)
            {
                left = left - iTempValue;
            }
            // Clicks on week header rows create nothing.
            if (_topLocation.TopKeyWeekList.ContainsKey(top))
            {
                return;
            }
            DayTimeSlot dayTimeSlot = _topLocation.TopKeyDateList[top];
            int iNextLeft = 0;
            // Checks every slot of the day: a click inside a slot, edges included, is ignored.
            // Fewer than 42 pixels before the next slot is refused with a message. The loop also
            // records where the nearest later slot starts.
            foreach (Button button in dayTimeSlot.TimeSlotList)
            {
                // A click inside an existing slot, edges included, does nothing.
                if (button.Left <= left && button.Left + button.Width >= left)
                {
                    return;
                }
                // Fewer than 42 pixels of room before a later slot is refused with a message.
                if (left < button.Left && left + MIN_WIDTH >= button.Left)
                {
                    MessageBox.Show("时段空间不足，无法新增上课时段！");
                    return;
                }
                // iNextLeft of 0 can mean "none", because any later slot has a left greater than
                // the non-negative click position.
                if (button.Left > left && (iNextLeft == 0 || button.Left < iNextLeft))
                {
                    iNextLeft = button.Left;
                }
            }
            int iWidth;
            // The new slot gets one hour, or 30 minutes when one hour would run past 24:00 or into
            // the next slot.
            if (iNextLeft == 0)
            {
                if (left + MIN_WIDTH > TIME_WIDTH)
                {
                    MessageBox.Show("时段空间不足，无法新增上课时段！");
                    return;
                }
                iWidth = (left + 84) > TIME_WIDTH ? MIN_WIDTH : 84;

            }
            else
            {
                iWidth = (left + 84) > iNextLeft ? MIN_WIDTH : 84;
            }
            // The new slot uses the selected course, becomes the selection, and is added to its
            // day list only after its handles and text are set.
            TimeSlotControl timeSlotControl = GetTimeSlotControl(left, top, iWidth, true);
            _editor.TimeSlot = timeSlotControl.TimeSlot;
            TeacherCourse tc = _teacherCourseList[_editor.CourseSource];
            timeSlotControl.CourseSource = _editor.CourseSource;
            timeSlotControl.TimeSlot.BackColor = tc.Button.BackColor;
            timeSlotControl.TimeSlot.FlatAppearance.BorderColor = timeSlotControl.TimeSlot.BackColor;
            SetStretchControl(top);
            DisplayTime(timeSlotControl.TimeSlot);
            dayTimeSlot.TimeSlotList.Add(timeSlotControl.TimeSlot);
        }

        private void cbYearMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are "year-month" strings, so the second part is the month number. The twelve
            // listed months are consecutive, so each month number appears once.
            string[] strTime = cbYearMonth.SelectedItem.ToString().Split('-');
            int iMonth = Convert.ToInt32(strTime[1]);
            int top = _topLocation.MonthKeyTopList[iMonth];
            vScrollBar.Value = top;
            pbDay.Top = -vScrollBar.Value;
            pnTime.Top = -vScrollBar.Value;
        }
        /// <summary>
        /// 要复制到的日期
        /// </summary>
        private void btnCopy_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging the copy handle copies the selected slot to each date row the pointer
            // reaches. The handle stays put, so one drag across several days copies into each;
            // repeats over a row already filled are refused by the overlap check.
            Control control = (Control)sender;
            // The offset comes from lbLeft_MouseDown, which the designer attaches to this button's
            // MouseDown.
            int iTempTop = control.Top + e.Y - _mouseOffset.Y;
            if (iTempTop == btnCopy.Top)
            {
                return;
            }
            if (iTempTop <= 0)
            {
                return;
            }
            if (iTempTop >= _editor.MonthHight)
            {
                return;
            }
            // Moves of less than one row from the handle are ignored, so the slot's own day is
            // never targeted.
            if (Math.Abs(iTempTop - btnCopy.Top) < DAY_INTERVAL)
            {
                return;
            }
            // Snap to a row top and skip week header rows, which are not keys of TopKeyDateList.
            iTempTop = GetDayTop(iTempTop);
            if (_topLocation.TopKeyWeekList.ContainsKey(iTempTop))
            {
                return;
            }
            CopyToEditorMonth(iTempTop);
        }

        /// <summary>
        /// 保存某月的时段
        /// </summary>
        /// <returns></returns>
        private bool UpdateLessons()
        {
            try
            {
                // PubUtility.USER supplies the teacher whose lessons are saved.
                User u = PubUtility.USER;
                _webRequest.IsAbort = false;
                // An empty list of removed registrations is always sent.
                List<RegisterInfo> webClassStudentRemovedList = new List<RegisterInfo>();
                MyWebService ms = new MyWebService();
                // Sends the course list and lessons that btnSave_Click prepared in _webRequest.
                Result result = ms.UpdateLessons(0,u.UserId, webClassStudentRemovedList.ToArray(), _webRequest.TeacherCourseList, _webRequest.LessonsList);
                bool success = WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt);
                if (!success)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 保存当月
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves every row, not only the month shown: each course with its metadata, and each
            // slot converted back to a start time and length.
            List<LessonsInfo> lessonsList = new List<LessonsInfo>();
            List<TeacherCourseInfo> teacherCourseList = new List<TeacherCourseInfo>();
            // Every course is sent, including courses that have no slots.
            foreach (CourseSource cs in _teacherCourseList.Keys)
            {
                TeacherCourseInfo teacherCourseInfo = new TeacherCourseInfo();
                teacherCourseInfo.TeacherCourseId = cs.TeacherCourseId;
                teacherCourseInfo.IsWebSite = cs.IsWebSite;
                TeacherCourse tc = _teacherCourseList[cs];
                teacherCourseInfo.Name = tc.Name;
                teacherCourseInfo.CourseImagePath = tc.CourseImagePath;
                teacherCourseList.Add(teacherCourseInfo);
            }
            //按钮的宽度对应一分钟数
            float minutesSize = 84f / 60f;
            // Walks every row of the timeline.
            foreach (DayTimeSlot dayTime in _topLocation.TopKeyDateList.Values)
            {
                foreach (Button button in dayTime.TimeSlotList)
                {
                    TimeSlotControl timeSlotControl = (TimeSlotControl)button.Tag;
                    // Inverse of InitLessons: left 210 / 1.4 = 150 minutes after 6:00, so 510
                    // minutes from midnight, 8:30. Width 63 / 1.4 is 45 minutes.
                    float fStarWidth = button.Left / minutesSize;
                    float fWidth = button.Width / minutesSize;
                    // 360 minutes is 6:00, the x origin of the timeline.
                    int iStarWidth = (int)fStarWidth + 360;
                    LessonsInfo lessons = new LessonsInfo();
                    lessons.IsStart = timeSlotControl.IsStart;
                    if (lessons.IsStart)
                    {
                        lessons.LessonsId = timeSlotControl.LessonsId;

                    }
                    lessons.StartTime = dayTime.Date.AddMinutes(iStarWidth);
                    // Slots that are not in progress and start at or before now are left out,
                    // including ended lessons. In-progress lessons are sent with their existing
                    // id.
                    if (!lessons.IsStart && lessons.StartTime <= DateTime.Now)
                    {
                        continue;
                    }
                    lessons.Minutes = (int)fWidth;
                    lessons.TeacherCourseId = timeSlotControl.CourseSource.TeacherCourseId;
                    lessons.IsWebSite = timeSlotControl.CourseSource.IsWebSite;
                    lessons.IsAllStudent = timeSlotControl.IsAllStudent;
                    // A null student list tells the server the lesson is for all students.
                    if (!timeSlotControl.IsAllStudent)
                    {
                        lessons.StudentIdList = timeSlotControl.StudentIdList.ToArray();
                    }
                    else
                    {
                        lessons.StudentIdList = null;
                    }
                    lessonsList.Add(lessons);
                }
            }
            // Lessons go to the server in start-time order.
            lessonsList.Sort((x, y) => { return x.StartTime.CompareTo(y.StartTime); });
            _webRequest.TeacherCourseList = teacherCourseList.ToArray();
            _webRequest.LessonsList = lessonsList.ToArray();

            // UpdateLessons runs under FrmWebRequest, which can be cancelled through
            // CancelWebRequest. Abort ends silently and No shows the error.
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(UpdateLessons, CancelWebRequest);
            DialogResult dr = frmWebRequest.ShowDialog();
            switch (dr)
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(_webRequest.ErrorPrompt);
                    return;
                default:
                    MessageBox.Show("保存成功！");
                    break;

            }
        }

        /// <summary>
        /// Hides the guide line shown by lbLeft_MouseDown.
        /// </summary>
        private void lbLeft_MouseUp(object sender, MouseEventArgs e)
        {
            pbLeftVertical.Visible = false;
        }

        /// <summary>
        /// Records the press offset for lbRight_MouseMove and shows the right guide line.
        /// </summary>
        private void lbRight_MouseDown(object sender, MouseEventArgs e)
        {
            _mouseOffset = new Point(e.X, e.Y);
            pbRightVertical.Visible = true;
        }

        private void lbRight_MouseUp(object sender, MouseEventArgs e)
        {
            pbRightVertical.Visible = false;
        }

        /// <summary>
        /// Keyboard input never changes the month selection.
        /// </summary>
        private void cbYearMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Moves focus to the plan button when the pointer leaves the month selector.
        /// </summary>
        private void cbYearMonth_MouseLeave(object sender, EventArgs e)
        {
            btnPlan.Focus();
        }

        /// <summary>
        /// Only digits and backspace (character 8) reach the count box.
        /// </summary>
        private void tbCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if (e.KeyChar != 8) 
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Shows the shared resource cursor with its hot point at the image's top-left corner.
        /// </summary>
        private void btnCopy_MouseEnter(object sender, EventArgs e)
        {
            SetCursor(btnCopy, Resources.Common_Cursor, new Point(0, 0));
        }
        /// <summary>
        /// Builds a transparent bitmap twice the cursor size minus the hot point, and draws the
        /// image so the hot point lands at the bitmap's centre. A 32 by 32 image with hot point
        /// (0,0) gives a 64 by 64 bitmap with the image at (32,32).
        /// </summary>
        public void SetCursor(Control control, System.Drawing.Bitmap cursor, Point hotPoint)
        {
            int hotX = hotPoint.X;
            int hotY = hotPoint.Y;
            Bitmap cursorTransparent = new Bitmap(cursor.Width * 2 - hotX, cursor.Height * 2 - hotY);
            Graphics graphics = Graphics.FromImage(cursorTransparent);
            graphics.Clear(Color.FromArgb(0, 0, 0, 0));
            // The image is offset by its own size minus the hot point.
            graphics.DrawImage(cursor, cursor.Width-hotX,cursor.Height-hotY,cursor.Width,cursor.Height);
            control.Cursor = new System.Windows.Forms.Cursor(cursorTransparent.GetHicon());
            graphics.Dispose();
            cursorTransparent.Dispose();
        }

        /// <summary>
        /// Fetches the teacher's lesson history through FrmWebRequest and shows it in a modal
        /// FrmHistoryLessons on success.
        /// </summary>
        private void btnHistoryLessons_Click(object sender, EventArgs e)
        {
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(GetLessonListByTeacherId, CancelWebRequest);
            DialogResult dr = frmWebRequest.ShowDialog();
            switch (dr)
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(_webRequest.ErrorPrompt);
                    return;
                default:
                    // The history form is kept in a field and gets the list fetched into
                    // _webRequest.
                    _frmHistoryLessons = new FrmHistoryLessons();
                    _frmHistoryLessons.SetTeacherLessons(_webRequest.TeacherHistoryLessonList);
                    _frmHistoryLessons.ShowDialog();
                    break;

            }
        }


        /// <summary>
        /// Runs inside FrmWebRequest and follows the same pattern as the other calls: clear the
        /// abort flag, let WebUtility.Check judge the result, and treat an exception after cancel
        /// as not failing.
        /// </summary>
        private bool GetLessonListByTeacherId()
        {
            try
            {
                _webRequest.IsAbort = false;
                User u = PubUtility.USER;
                MyWebService ms = new MyWebService();
                MultTeacherHistoryCourseResult result = ms.GetHistoryCoursesByTeacherId(0,u.UserId);
                bool success = WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt);
                if (!success)
                {
                    return false;
                }
                // Stored for btnHistoryLessons_Click to hand to the history form.
                _webRequest.TeacherHistoryLessonList = result.TeacherHistoryCourseList.ToList();
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Releases the two bitmaps drawn in the constructor.
        /// </summary>
        private void FrmLessonsEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            _dayImage.Dispose();
            _timeImage.Dispose();
        }
        #endregion
    }
}
