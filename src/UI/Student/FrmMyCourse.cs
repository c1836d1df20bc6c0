/*
 * Shows a student's course list and lets the student accept or refuse a course, or enter a live
 * classroom. SetCourse turns a list of StudentCourse into one row control per shown course in
 * PanelShow. It wires each row's labels to the click handlers and stores the row or the model in
 * control Tags so the handlers can find them again. Each server call runs through a modal
 * FrmWebRequest, which is given a work callback and CancelWebRequest as its cancel callback. The
 * single _webRequest object passes inputs to those callbacks and carries IsAbort and ErrorPrompt
 * back, so its fields must be set before ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.WebReference;
using LanriLor.UI.Common;
using LanriLor.Properties;
using System.Drawing;

namespace LanriLor.UI.Student
{
    public partial class FrmMyCourse : Form
    {
        #region B/S数据对象
        /// <summary>
        /// Adds the values the request callbacks read (course, screen class, cameras, and the
        /// classroom form for each resolution) to the base request, which supplies IsAbort and
        /// ErrorPrompt as used below. One instance is reused for every request, so each click
        /// overwrites whatever the previous request left in it.
        /// </summary>
        private class WebRequest : LanriLor.Model.WebRequest
        {
            public StudentCourse StudentCourse { get; set; }
            public ConfigUtility.ResolutionType ResolutionType { get; set; }
            public ConfigUtility.CamerasData CamerasData { get; set; }
            public FrmClassroom Frm { get; set; }
            public FrmMidClassroom FrmMid { get; set; }
            public FrmMinClassroom FrmMin { get; set; }
        }
        #endregion

        /// <summary>
        /// Parameterless delegate used to wrap the lambda passed to Control.Invoke in
        /// StudentGetCourseRoomId.
        /// </summary>
        private delegate void Method();

        /// <summary>
        /// Holds the list reference the caller passed to SetCourse; CourseDelete_Click removes a
        /// refused model from it.
        /// </summary>
        private List<StudentCourse> _studentCourseList;
        /// <summary>
        /// Row controls actually added to PanelShow, so refused courses are not in it; Course_Click
        /// walks it and LoadScrollBar counts it.
        /// </summary>
        private List<UtilCourseList.StuCourseControl> _studentControlList = new List<UtilCourseList.StuCourseControl>();
        /// <summary>
        /// Shared request state for StudentAcceptCourse, StudentRefuseCourse and
        /// StudentGetCourseRoomId; only one request dialog is open at a time because each is shown
        /// modally.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();

        public FrmMyCourse(FrmMain mainForm)
        {
           
            // tbSearch only exists after InitializeComponent, so the placeholder setup must come
            // after it; textBox1_Leave never reads its arguments, so nulls are accepted.
            InitializeComponent();
            this.textBox1_Leave(null, null);
         
            _mainForm = mainForm;
        }

        /// <summary>
        /// Scroll metrics filled in by LoadScrollBar and kept in fields between calls.
        /// </summary>
        private double PanelShowH;
        private double PanelLayoutH;
        private double PanelLayoutDRH;
        private double ScrollBaH;
        private double SbrScale;
        private double SBrHeight;
        /// <summary>
        /// Starts at -1 before the first SetCourse; SetCourse sets it to the list count and lowers
        /// it once per refused course.
        /// </summary>
        private int courseCount=-1;
        private FrmMain _mainForm;
        /// <summary>
        /// Placeholder image and button for an empty list, created by DisplayNoCouse and disposed
        /// by SetCourse when a non-empty list arrives.
        /// </summary>
        private Label lbNoCourse;
        private Button btnSetCourse;


        /// <summary>
        /// Disposes any earlier placeholder pair before building a new one, so repeated calls never
        /// stack duplicates. The pair is parented to pnlCourseList rather than PanelShow, so
        /// PanelShow.Controls.Clear does not remove it, and BringToFront draws it over the row
        /// panel.
        /// </summary>
        private void DisplayNoCouse() {

            if (this.lbNoCourse != null) this.lbNoCourse.Dispose();
            if (this.btnSetCourse != null) this.btnSetCourse.Dispose();
            this.lbNoCourse = new Label();
            this.lbNoCourse.AutoSize = false;
            this.lbNoCourse.Height = 186;
            this.lbNoCourse.Width = 230;
            this.lbNoCourse.Image = LanriLor.Properties.Resources.FrmCourse_StuNoCourse;
            this.lbNoCourse.Parent = this.pnlCourseList;
            this.lbNoCourse.Top = 130;
            this.lbNoCourse.Left = 400;
            this.lbNoCourse.BringToFront();

            this.btnSetCourse = new Button();
            this.btnSetCourse.FlatStyle = FlatStyle.Flat;
            this.btnSetCourse.FlatAppearance.BorderSize = 0;
            // The first FromArgb argument is alpha, so 50 out of 255 gives a mostly transparent
            // hover tint over the button's background image.
            this.btnSetCourse.FlatAppearance.MouseOverBackColor = Color.FromArgb(50,248,119,25);
            this.btnSetCourse.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSetCourse.Width = 148;
            this.btnSetCourse.Height = 40;
            this.btnSetCourse.Top = 340;
            this.btnSetCourse.Left = 441;
            this.btnSetCourse.BackgroundImage = LanriLor.Properties.Resources.FrmCourse_ButtonFrame;
            this.btnSetCourse.Text = "购买课程";
            this.btnSetCourse.Font = new Font("微软雅黑", 14F, FontStyle.Regular,GraphicsUnit.Pixel, ((byte)(134)));
            this.btnSetCourse.BackColor = Color.Transparent;
            this.btnSetCourse.ForeColor = Color.FromArgb(248, 119, 25);
            this.btnSetCourse.Parent = this.pnlCourseList;
            this.btnSetCourse.Click += new EventHandler(btnSetCourse_Click);
            this.btnSetCourse.BringToFront();
            
        
        }

        /// <summary>
        /// Rebuilds the list from scratch: clears old rows, shows or removes the empty placeholder,
        /// then adds one row per course that is not refused. Later blocks in the loop override
        /// earlier ones: the live-or-not check can remove the Enter handler that the accepted or
        /// public branch added, and the unconfirmed check greys colours the live check set.
        /// </summary>
        public void SetCourse(List<StudentCourse> studentCourseList)
        {
            // Empties the previously held list before the reference is replaced.
            if (_studentCourseList != null)
            {
                _studentCourseList.Clear();
            }
            _studentCourseList = studentCourseList;

            int yAxis = 0;
            this.PanelShow.Controls.Clear();

            // An empty list shows the placeholder at once; a non-empty one drops any existing
            // placeholder, though the refused handling below can still bring it back.
            if (studentCourseList.Count == 0)
            {
                DisplayNoCouse();
            }
            else
            {
                if(this.lbNoCourse!=null&&this.btnSetCourse!=null){
                    this.lbNoCourse.Parent = null;
                    this.btnSetCourse.Parent = null;
                    this.lbNoCourse.Dispose();
                    this.btnSetCourse.Dispose();
                
                }

            }

            // Example: three courses, all refused, take courseCount from 3 to 2, 1 and 0; the
            // placeholder is shown at the third refusal.
            courseCount = studentCourseList.Count;

            _studentControlList.Clear();
            foreach (StudentCourse model in studentCourseList)
            {
                // The row is created before the accept state is checked; for refused courses this
                // method never adds it to PanelShow or to _studentControlList.
                UtilCourseList.StuCourseControl stuControl = UtilCourseList.CreateStuCourseControl(this.PanelShow);


                if (model.Accepttype == Accepttype.Refuse)
                {
                    //此课程已拒绝

                    stuControl.EnterClassroom.Click -= new EventHandler(EnterClassroom_Click);

                    courseCount--;
                    if (courseCount <= 0) {
                        DisplayNoCouse();
                    }
                    continue;
                }
                    
                #region 显示状态
                else if (model.Accepttype == Accepttype.Accept)
                {
                    //已接受课程
                    stuControl.UnconfirmedTips.Click -= new EventHandler(UtilCourseList.CourseOperation_Click);
                    // Accepted courses get the Enter handler; it is removed again below if the
                    // course is not live.
                    stuControl.EnterClassroom.Click += new EventHandler(EnterClassroom_Click);
                    stuControl.UnconfirmedTips.Visible = false;
                }
                else
                {
                    //未接受
                    stuControl.EnterClassroom.Click -= new EventHandler(EnterClassroom_Click);
                }
                #endregion 
                // The row joins PanelShow and the tracking list only after the refused case has
                // been skipped.
                PanelShow.Controls.Add(stuControl.Course);
                _studentControlList.Add(stuControl);
                stuControl.Course.Top = yAxis;
                
                stuControl.Course.Text = model.Name;
                //设置课程名字居中
                if (model.Name.Length <= 12)
                {
                    stuControl.CourseTitle.Top = 39;
                }
                else if (model.Name.Length <= 24)
                {
                    stuControl.CourseTitle.Top = 29;
                }
                else
                {
                    stuControl.CourseTitle.Top = 19;
                }

                // Public courses need no confirmation, so the tip is hidden. The Enter handler is
                // removed and then added, which leaves exactly one subscription even if the
                // accepted branch already added one; a second subscription would run the enter
                // flow twice per click.
                if (model.IsWebSite)
                {
                    stuControl.UnconfirmedTips.Visible = false;
                    stuControl.CourseSource.Text = "公开课";
                    stuControl.CourseSource.Left = 411;
                    stuControl.UnconfirmedTips.Click -= new EventHandler(UtilCourseList.CourseOperation_Click);
                    stuControl.EnterClassroom.Click -= new EventHandler(EnterClassroom_Click);
                    stuControl.EnterClassroom.Click += new EventHandler(EnterClassroom_Click);
                }
                else {
                    stuControl.CourseSource.Text = "非公开课";
                }
                
                stuControl.TeacherName.Text = model.TeacherName;
               
                // The handlers depend on these Tags: Delete and Accept carry the row control,
                // EnterClassroom carries the StudentCourse model, and Accept and Delete read the
                // model through the row's EnterClassroom.Tag.
                stuControl.Course.Click += new EventHandler(Course_Click);
                stuControl.CourseDelete.Tag = stuControl;
                stuControl.CourseDelete.Click += new EventHandler(CourseDelete_Click);
                stuControl.CourseAccept.Tag = stuControl;
                stuControl.CourseAccept.Click += new EventHandler(CourseAccept_Click);
                
                stuControl.EnterClassroom.Tag = model;
                stuControl.Course.Tag = stuControl;

                stuControl.CoursePic.BackgroundImage = (model.CourseImage);
                stuControl.CourseTitle.Text = model.Name;
                stuControl.CourseStartTime.Text = model.StartTime.ToString("yyyy-MM-dd HH:mm");
                // A course counts as live only when a room is assigned (RoomId not 0) and its end
                // time has not passed. Otherwise the Enter click handler is removed, so entry
                // works only while the course is live, even for accepted or public courses.
                if (model.RoomId != 0 && DateTime.Now <= model.EndTime)
                {
                    stuControl.CourseState.Text = "上课中";
                    stuControl.CourseState.ForeColor = Color.FromArgb(248, 119, 25);

                    stuControl.EnterClassroom.MouseEnter += new EventHandler(UtilCourseList.Label_MouseEnter);
                    stuControl.EnterClassroom.MouseLeave += new EventHandler(UtilCourseList.Label_MouseLeave);
                    stuControl.EnterClassroom.ForeColor = Color.FromArgb(248, 119, 25);
                }
                else
                {
                    stuControl.CourseState.Text = "未开课";
                    stuControl.CourseState.ForeColor = Color.FromArgb(162, 162, 162);

                    stuControl.EnterClassroom.MouseEnter -= new EventHandler(UtilCourseList.Label_MouseEnter);
                    stuControl.EnterClassroom.MouseLeave -= new EventHandler(UtilCourseList.Label_MouseLeave);
                    stuControl.EnterClassroom.Click -= new EventHandler(EnterClassroom_Click);
                    stuControl.EnterClassroom.ForeColor = Color.FromArgb(162, 162, 162);
                }

                //判断当前课程是否未接受
                if (model.IsWebSite == false && model.Accepttype == Accepttype.NoConfirm)
                {
                    stuControl.CourseTitle.ForeColor = Color.FromArgb(162, 162, 162);
                    stuControl.CourseTitle.ForeColor = Color.FromArgb(162, 162, 162);
                    stuControl.TeacherName.ForeColor = Color.FromArgb(162, 162, 162);
                    stuControl.CourseState.ForeColor = Color.FromArgb(162, 162, 162);
                    stuControl.EnterClassroom.ForeColor = Color.FromArgb(162, 162, 162);
                }

                yAxis += 100;
            }

            // Called after all rows are added so the panel heights reflect the new content.
            LoadScrollBar();
           
        }

        /// <summary>
        /// Asks for confirmation, then recovers the row from the clicked label's Tag and the course
        /// from that row's EnterClassroom.Tag.
        /// </summary>
        private void CourseAccept_Click(object sender, EventArgs e)
        {

            DialogResult result = MessageBox.Show("是否接受课程？(接受课程后才能进入课程)", "提示",
         MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                Label lableOperate = (Label)(sender);
                UtilCourseList.StuCourseControl stuControl = (UtilCourseList.StuCourseControl)(lableOperate.Tag);
                StudentCourse model = (StudentCourse)stuControl.EnterClassroom.Tag;


                // Must be set before ShowDialog because StudentAcceptCourse reads the course from
                // _webRequest.
                _webRequest.StudentCourse = model;
                FrmWebRequest frm = new FrmWebRequest();
                frm.SetEven(new FrmWebRequest.WebRequestEven(StudentAcceptCourse), new FrmWebRequest.CancelEven(CancelWebRequest));
                DialogResult dialogResult = frm.ShowDialog();
                // Only OK continues to update the row; No shows the error prompt left by the
                // callback, and every other result returns silently.
                switch (dialogResult)
                {
                    case DialogResult.OK:
                        break;
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Abort:
                        return;
                    case DialogResult.No:
                        MessageBox.Show(_webRequest.ErrorPrompt);
                        return;
                    default:
                        return;
                }

                stuControl.UnconfirmedTips.Visible = false;
                stuControl.Operate.Visible = false;
                stuControl.UnconfirmedTips.Click -= new EventHandler(UtilCourseList.CourseOperation_Click);
                // After a successful accept, the row's tip and operation panel are hidden and the
                // main form's btnAllCourse_Click is called, the same call the refresh label makes.
                _mainForm.btnAllCourse_Click(null, null);

            }

        }

        /// <summary>
        /// Same flow as CourseAccept_Click but sends Refuse. On success, the row leaves
        /// _studentControlList and the model leaves _studentCourseList before the main form's
        /// btnAllCourse_Click is called.
        /// </summary>
        private void CourseDelete_Click(object sender, EventArgs e)
        {

            DialogResult result = MessageBox.Show("是否拒绝课程？(拒绝课程后将从您的课程列表中删除此课程)", "提示",
                         MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                Label lableOperate = (Label)(sender);
                UtilCourseList.StuCourseControl stuControl = (UtilCourseList.StuCourseControl)(lableOperate.Tag);
                StudentCourse model = (StudentCourse)stuControl.EnterClassroom.Tag;


                _webRequest.StudentCourse = model;
                FrmWebRequest frm = new FrmWebRequest();
                frm.SetEven(new FrmWebRequest.WebRequestEven(StudentRefuseCourse), new FrmWebRequest.CancelEven(CancelWebRequest));
                DialogResult dialogResult = frm.ShowDialog();
                switch (dialogResult)
                {
                    case DialogResult.OK:
                        break;
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Abort:
                        return;
                    case DialogResult.No:
                        MessageBox.Show(_webRequest.ErrorPrompt);
                        return;
                    default:
                        return;
                }

                _studentControlList.IndexOf(stuControl);
                _studentControlList.Remove(stuControl);


                _studentCourseList.Remove(model);
                stuControl.UnconfirmedTips.Visible = false;
                stuControl.Operate.Visible = false;
                stuControl.UnconfirmedTips.Click -= new EventHandler(UtilCourseList.CourseOperation_Click);
                _mainForm.btnAllCourse_Click(null, null);

            }
        }

        /// <summary>
        /// 接受网上课程
        /// </summary>
        /// <returns></returns>
        private bool StudentAcceptCourse()
        {
            // Clears IsAbort, then sends the Accept state for the course's TeacherCourseId for the
            // logged-in user. It returns false when WebUtility.Check rejects the result. If an
            // exception arrives after CancelWebRequest set IsAbort, it is swallowed and the method
            // falls through to return true.
            try
            {
                _webRequest.IsAbort = false;
                WebReference.User user = PubUtility.USER;
                MyWebService service = new MyWebService();
                Result result = service.UpdateAccepttype(0, user.UserId,
                    _webRequest.StudentCourse.TeacherCourseId, Accepttype.Accept);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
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

        private bool StudentRefuseCourse()
        {
            try
            {
                // Mirror of StudentAcceptCourse with Accepttype.Refuse; the same abort rule
                // decides whether an exception yields false or falls through to true.
                _webRequest.IsAbort = false;
                WebReference.User user = PubUtility.USER;
                MyWebService service = new MyWebService();
                Result result = service.UpdateAccepttype(0, user.UserId,
                    _webRequest.StudentCourse.TeacherCourseId, Accepttype.Refuse);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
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
        /// Clicking any row body hides the operation panel on every shown row.
        /// </summary>
        private void Course_Click(object sender, EventArgs e)
        {
            foreach (UtilCourseList.StuCourseControl stuControl in _studentControlList)
            {

                if (stuControl.Operate.Visible == true)
                {
                    stuControl.Operate.Visible = false;
                }

            }

        }

        private void btnSetCourse_Click(object sender, EventArgs e) {
         
        
        

        }

      
        /// <summary>
        /// The slider height is the visible share of the content. SbrScale is the list panel's
        /// client height divided by its DisplayRectangle height. Example: 484 visible over 968 of
        /// content gives 0.5 and a slider of floor(484 × 0.5) = 242. Content of 600 gives
        /// floor(390.4) = 390, which the cap lowers to 484 − 100 = 384.
        /// </summary>
        private void LoadScrollBar()
        {
            ScrollBaH = PanelScrollBar.Height;
            PanelShowH = PanelShow.Height;
            PanelLayoutH = pnlCourseList.Height;
            PanelLayoutDRH = pnlCourseList.DisplayRectangle.Height;
            SbrScale = PanelLayoutH / PanelLayoutDRH;
            SBrHeight = Math.Floor(ScrollBaH * SbrScale);


            if (SBrHeight > ScrollBaH - 100)
            {
                SBrHeight = ScrollBaH - 100;
            }
            this.PanelScrollBar.SliderHeight = (int)SBrHeight;

            // Four or fewer shown rows hide the custom scrollbar; otherwise it is shown.
            if (_studentControlList.Count <= 4)
            {
                this.PanelScrollBar.Visible = false;
            }


            else
            {
                this.PanelScrollBar.Visible = true;
            }
        }

        /// <summary>
        /// True when tbSearch holds text typed by the user rather than the placeholder;
        /// textBox1_Leave sets it.
        /// </summary>
        private bool textboxHasText = false;

        /// <summary>
        /// Clears the box on focus only when it shows the placeholder, so typed text survives
        /// refocusing.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (!this.textboxHasText)
            {
                textBox.Text = "";
            }
            textBox.ForeColor = System.Drawing.Color.LightGray;
        }

        /// <summary>
        /// An empty box gets the placeholder text and dim colour again. Setting Text here also
        /// raises tbSearch_TextChanged.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            if (this.tbSearch.Text == "")
            {
                this.tbSearch.Text = "输入课程名称";
                this.tbSearch.ForeColor = System.Drawing.Color.DimGray;
                this.textboxHasText = false;
            }
            else
            {
                this.textboxHasText = true;
            }
        }

        /// <summary>
        /// Compares the whole search text with each row's Text, which SetCourse sets to the course
        /// name. Only an exact, case-sensitive full match scrolls that row into view. When several
        /// rows match, each is scrolled into view in turn.
        /// </summary>
        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            if (PanelShow.Controls == null) {
                return;
            
            }
            foreach (Control control in PanelShow.Controls)
            {
                if (this.tbSearch.Text == control.Text)
                {
                    this.pnlCourseList.ScrollControlIntoView(control);
                }
            }
        }

        /// <summary>
        /// Marks the shared request as aborted so a callback's catch block treats the resulting
        /// exception as a cancellation instead of an error.
        /// </summary>
        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

        /// <summary>
        /// 获得房间号
        /// </summary>
        /// <returns></returns>
        private bool StudentGetCourseRoomId()
        {
            // Asks the server for the room of the course's LessonsId. It then builds the video
            // settings from the returned quality plus the cameras chosen in EnterClassroom_Click.
            try
            {
                _webRequest.IsAbort = false;
                WebReference.User user = PubUtility.USER;
                MyWebService service = new MyWebService();
                //返回的数据
                StudentCourseRoomResult result = service.StudentGetCourseRoomId(0, user.UserId,
                    _webRequest.StudentCourse.LessonsId);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }

                ConfigUtility.ConfigData configData = ConfigUtility.GetVideoSetByQuality(result.VideoQuality);
                //视频源
                configData.HeadCameras = _webRequest.CamerasData.HeadCameras;
                configData.DeskCameras = _webRequest.CamerasData.DeskCameras;
                configData.HeadCamerasAvailable = _webRequest.CamerasData.HeadCamerasAvailable;
                configData.DeskCamerasAvailable = _webRequest.CamerasData.DeskCamerasAvailable;
                // Writes the room ids into the same StudentCourse object held in the row's Tag, so
                // the model is updated in place.
                _webRequest.StudentCourse.UserOnRoomId = result.UserOnRoomId;
                _webRequest.StudentCourse.RoomId = result.RoomId;
                // Invoke runs Login on this form's UI thread. Only the classroom form matching
                // ResolutionType was created, so only that case may run; the other two form fields
                // are null.
                this.Invoke(new Method(() =>
                {
                    switch (_webRequest.ResolutionType)
                    {
                        case ConfigUtility.ResolutionType.Height:
                            _webRequest.Frm.Login(user.UserId, user.Name, UserType.Student,
                                  _webRequest.StudentCourse, configData);
                            break;
                        case ConfigUtility.ResolutionType.Middle:
                            _webRequest.FrmMid.Login(user.UserId, user.Name, UserType.Student, _webRequest.StudentCourse, configData);
                            break;
                        case ConfigUtility.ResolutionType.Low:
                            _webRequest.FrmMin.Login(user.UserId, user.Name, UserType.Student, _webRequest.StudentCourse, configData);
                            break;
                    }
                }));



            }
            catch (Exception ex)
            {
                // As in the other callbacks, an exception after a cancel is swallowed and falls
                // through to return true.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }

            return true;
        }
        

        /// <summary>
        /// Enter flow: choose a classroom form by screen height, check the cameras, fetch the room
        /// through the request dialog, then show the classroom modally. The Tag check guards labels
        /// whose course was never stored.
        /// </summary>
        private void EnterClassroom_Click(object sender, EventArgs e)
        {

            Label lable = (Label)sender;
            if (lable.Tag == null)
            {
                return;
            }
            // The wait cursor is reset on every early return and before the request dialog opens.
            this.Cursor = Cursors.WaitCursor;
            StudentCourse model = (StudentCourse)lable.Tag;

            FrmClassroom frm = null;
            FrmMinClassroom frmMin = null;
            FrmMidClassroom frmMid = null;

            #region 获得计算机摄像头

            ConfigUtility.CamerasData camerasData = new ConfigUtility.CamerasData();
            // Primary screen height picks the form: 1080 or more gives the high form, 900 to 1079
            // the middle one, less the low one. For example, 1050 gives Middle and 768 gives Low.
            ConfigUtility.ResolutionType resolution = ConfigUtility.ResolutionType.Height;
            Rectangle sr = Screen.PrimaryScreen.Bounds;
            if (sr.Height >= 1080)
            {
                resolution = ConfigUtility.ResolutionType.Height;
            }
            else
            {
                resolution = Screen.PrimaryScreen.Bounds.Height >= 900 ? ConfigUtility.ResolutionType.Middle : ConfigUtility.ResolutionType.Low;
            }
            switch (resolution)
            {
                case ConfigUtility.ResolutionType.Height:
                    frm = new FrmClassroom();
                    // When IsSetupCameras returns false, the new classroom form's ReleaseAnyChat
                    // is called and the flow stops before any request is made.
                    if (!ConfigUtility.IsSetupCameras(out camerasData))
                    {
                        frm.ReleaseAnyChat();
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    break;
                case ConfigUtility.ResolutionType.Middle:
                    frmMid = new FrmMidClassroom();
                    if (!ConfigUtility.IsSetupCameras(out camerasData))
                    {
                        frmMid.ReleaseAnyChat();
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    break;
                case ConfigUtility.ResolutionType.Low:
                    frmMin = new FrmMinClassroom();
                    if (!ConfigUtility.IsSetupCameras(out camerasData))
                    {
                        frmMin.ReleaseAnyChat();
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    break;
            }

            #endregion

            this.Cursor = Cursors.Default;
            // All of these must be set before frm2.ShowDialog because StudentGetCourseRoomId reads
            // them.
            _webRequest.StudentCourse = model;
            _webRequest.ResolutionType = resolution;
            _webRequest.CamerasData = camerasData;
            _webRequest.Frm = frm;
            _webRequest.FrmMid = frmMid;
            _webRequest.FrmMin = frmMin;
            FrmWebRequest frm2 = new FrmWebRequest();
            frm2.SetEven(new FrmWebRequest.WebRequestEven(StudentGetCourseRoomId), new FrmWebRequest.CancelEven(CancelWebRequest));

            #region 进入教室
            DialogResult result = frm2.ShowDialog();
            // Defaults to OK so that btnAllCourse_Click runs only when a classroom form actually
            // closed with No.
            DialogResult copyResult = DialogResult.OK;
            // The classroom opens only if the room request returned OK. Otherwise the prepared
            // form's ReleaseAnyChat is called without showing it.
            switch (resolution)
            {
                case ConfigUtility.ResolutionType.Height:
                    if (result == DialogResult.OK)
                    {
                        copyResult = frm.ShowDialog();
                    }
                    else
                    {
                        frm.ReleaseAnyChat();
                    }
                    break;
                case ConfigUtility.ResolutionType.Middle:
                    if (result == DialogResult.OK)
                    {
                        copyResult = frmMid.ShowDialog();
                    }
                    else
                    {
                        frmMid.ReleaseAnyChat();
                    }
                    break;
                case ConfigUtility.ResolutionType.Low:
                    if (result == DialogResult.OK)
                    {
                        copyResult = frmMin.ShowDialog();
                    }
                    else
                    {
                        frmMin.ReleaseAnyChat();
                    }
                    break;
            }


            if (copyResult == DialogResult.No)
            {
                _mainForm.btnAllCourse_Click(null, null);
            }

            // An error is shown only when the room request itself failed with No, not when it was
            // cancelled.
            if (result == DialogResult.No)
            {
                MessageBox.Show(_webRequest.ErrorPrompt);
            }

            #endregion
        }

        private void timer_Tick(object sender, EventArgs e)
        {
        }
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            // Hands off to the main form's btnAllCourse_Click, the same call made after accepting,
            // refusing or leaving a classroom with No.
            _mainForm.btnAllCourse_Click(null, null);
        }

        private void lbPurchaseCourse_Click(object sender, EventArgs e)
        {
           
        }

    }
}
