/*
 * Runs the main borderless window of the client. A column of buttons on the left puts one child
 * page at a time into the panel plForm, and _chooseButton records which page is showing so
 * OtherFormDispose can close and dispose it before the next one is built. Pages that need server
 * data first run a fetch method inside a modal FrmWebRequest dialog, with CancelWebRequest as its
 * cancel callback. The fetch fills the shared _webRequest object or the course lists, and the
 * click handler reads them only when the dialog returns neither Abort nor No. Child pages call
 * back through public methods such as AddCourseComplete or CorrectHomeworkCancel to swap a
 * sub-page in or out of the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.Common
{
    using User = LanriLor.WebReference.User;
    using Homework = LanriLor.WebReference.Homework;

    /// <summary>
    /// Top-level window that owns the navigation state and the single shared request object used by
    /// every fetch method below.
    /// </summary>
    public class FrmMain : Form
    {
        #region  属性
        
        /// <summary>
        /// Win32 message that asks the window which part of it lies under the cursor; WndProc
        /// intercepts it to allow dragging.
        /// </summary>
        private const int WM_NCHITTEST = 132;
        /// <summary>
        /// Hit-test answer meaning the point is in the client area.
        /// </summary>
        private const int HTCLIENT = 1;
        /// <summary>
        /// Hit-test answer meaning the point is on the title bar; Windows starts a window drag when
        /// the user presses on it.
        /// </summary>
        private const int HTCAPTION = 2;
        /// <summary>
        /// Win32 message for a double-click in the non-client area; WndProc swallows it because the
        /// client area now counts as caption.
        /// </summary>
        private const int WM_NCLBUTTONDBLCLK = 163;

        /// <summary>
        /// Device test page; besides being closed, it must have Stopcapture called before it goes
        /// away, both in OtherFormDispose and in btnClose_Click.
        /// </summary>
        private FrmDeviceTest _frmDevicetest;
        /// <summary>
        /// Student version of the All Course page; created only by btnAllCourse_Click and set to
        /// null by OtherFormDispose.
        /// </summary>
        private LanriLor.UI.Student.FrmMyCourse _frmMyCourse;
        /// <summary>
        /// Teacher version of the All Course page; it is passed this form so it can call AddCourse
        /// and the add-course callbacks.
        /// </summary>
        private LanriLor.UI.Teacher.FrmCourse _frmcourse;
        /// <summary>
        /// Teacher lesson-management page, built from data that TeacherGetAllCourseListByTeacherId
        /// stores in _webRequest.
        /// </summary>
        private LanriLor.UI.Teacher.FrmLessonsEdit _frmLessonsEdit;
        /// <summary>
        /// Student lesson-overview page, built from the course array and the sorted lesson list
        /// that StudentGetAllCourseListByTeacherId stores.
        /// </summary>
        private LanriLor.UI.Student.FrmViewAllCourse _frmViewAllCourse;
        /// <summary>
        /// Add-course sub-page, shown over the teacher course page by AddCourse and removed by
        /// AddCourseComplete, AddCourseCancel or CopyCourseCancel.
        /// </summary>
        private LanriLor.UI.Teacher.FrmCourseAdd _frmTeacherCourseAdd;
        /// <summary>
        /// Teacher counseling page; SetCounselingCourse detaches it from the panel while
        /// _frmCounselingCourseSet is showing.
        /// </summary>
        private LanriLor.UI.Teacher.FrmCounselingCourse _frmCounselingCourse;
        /// <summary>
        /// Counseling selection sub-page; it exists only between SetCounselingCourse and one of the
        /// SetCounselingCourse callbacks.
        /// </summary>
        private LanriLor.UI.Teacher.FrmCounselingCourseSet _frmCounselingCourseSet;
        /// <summary>
        /// Teacher homework list page; CorrectHomework detaches it while the correction sub-page is
        /// up.
        /// </summary>
        private LanriLor.UI.Teacher.FrmHomework _frmHomework;
        /// <summary>
        /// Homework correction sub-page; created by CorrectHomework and removed by either
        /// CorrectHomework callback.
        /// </summary>
        private LanriLor.UI.Teacher.FrmCorrectHomework _frmCorrectHomework;
        /// <summary>
        /// Student base-data page. The constructor shows it first, and the enum default BaseData
        /// makes _chooseButton point at it from the start.
        /// </summary>
        private LanriLor.UI.Student.FrmBaseData _studentFrmBaseData;
        /// <summary>
        /// Teacher counterpart of the base-data page, created by the same code paths when
        /// PubUtility.IS_TEACHER is set.
        /// </summary>
        private LanriLor.UI.Teacher.FrmBaseData _teacherFrmBaseData;
        /// <summary>
        /// Page that is showing now. Its default value is BaseData, the first enum member, which
        /// matches the page the constructor shows. OtherFormDispose uses it to decide what to tear
        /// down.
        /// </summary>
        private FrmMain.ChooseButton _chooseButton;
        
        /// <summary>
        /// Filled by the teacher course fetch and passed to the teacher course page.
        /// TeacherGetAllCourseListByTeacherId also replaces it with a new list.
        /// </summary>
        private List<LanriLor.Model.TeacherCourse> _teacherCourseList;
        /// <summary>
        /// Filled by GetCourseListByStudentId, then sorted in place by OrderTeacherCourseDateTime
        /// before a page sees it.
        /// </summary>
        private List<LanriLor.Model.StudentCourse> _studentCourseList;
        /// <summary>
        /// One instance shared by every fetch. IsAbort and ErrorPrompt come from the base class,
        /// and the result fields are overwritten by each fetch, so a handler must read them right
        /// after its own dialog closes.
        /// </summary>
        private FrmMain.WebRequest _webRequest = new FrmMain.WebRequest();

        /// <summary>
        /// Designer component container; it is disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        #endregion
        
        /// <summary>
        /// Builds the designer controls, then fills the sidebar from the logged-in user held in
        /// PubUtility and shows the base-data page for that role.
        /// </summary>
        public FrmMain()
        {
            this.InitializeComponent();
            // The counseling and homework buttons exist for every user but are visible only to
            // teachers.
            this.btnCounselingCourse.Visible = this.btnCorrectHomework.Visible = PubUtility.IS_TEACHER;
            this.pbBase.BackgroundImage = PubUtility.headImage;
            User user = PubUtility.USER;
            // Shows the balance from PubUtility.USER; this label is set only here, so the text
            // does not change while the window is open.
            this.lbCoinBalance.Text = String.Format("余额：{0} 元", user.SurplusCoinMoney.ToString());
            // The teacher and student base-data forms both receive pbBase, and each is given
            // plForm as its parent so it draws inside the main window.
            if (PubUtility.IS_TEACHER) 
            {
                this._teacherFrmBaseData = new LanriLor.UI.Teacher.FrmBaseData(this.pbBase);
                ControlUtility.InitForm(this._teacherFrmBaseData);
                this._teacherFrmBaseData.Parent = this.plForm;
                this._teacherFrmBaseData.Show();
            }
            else 
            {
                this._studentFrmBaseData = new LanriLor.UI.Student.FrmBaseData(this.pbBase);
                ControlUtility.InitForm(this._studentFrmBaseData);
                this._studentFrmBaseData.Parent = this.plForm;
                this._studentFrmBaseData.Show();
            }
        }

       
        /// <summary>
        /// Minimizes the window; it is needed because the form has no border and therefore no
        /// system caption buttons.
        /// </summary>
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Closes the window. If the device test page was ever created and not yet released, its
        /// capture is stopped as well.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
            if (this._frmDevicetest != null) 
            {
                this._frmDevicetest.Stopcapture();
            }
        }

        /// <summary>
        /// Returns to the base-data page. It returns at once when that page is already showing, so
        /// it never builds a second copy over the first.
        /// </summary>
        private void btnBase_Click(object sender, EventArgs e)
        {
            if (this._chooseButton == FrmMain.ChooseButton.BaseData) 
            {
                return;
            }
            // Tears down whichever page _chooseButton names before the new page is created in
            // plForm.
            OtherFormDispose();
            // The three highlightable buttons go back to the normal color (44, 46, 52). Only the
            // selected button uses the darker (22, 23, 25), which matches their mouse-over color.
            this.btnAllCourse.BackColor = Color.FromArgb(44, 46, 52);
            this.btnLessonsEdit.BackColor = Color.FromArgb(44, 46, 52);
            this.btnDeviceTest.BackColor = Color.FromArgb(44, 46, 52);
            this._chooseButton = FrmMain.ChooseButton.BaseData;
            if (PubUtility.IS_TEACHER) 
            {
                this._teacherFrmBaseData = new LanriLor.UI.Teacher.FrmBaseData(this.pbBase);
                ControlUtility.InitForm(this._teacherFrmBaseData);
                this._teacherFrmBaseData.Parent = this.plForm;
                this._teacherFrmBaseData.Show();
            }
            else 
            {
                this._studentFrmBaseData = new LanriLor.UI.Student.FrmBaseData(this.pbBase);
                ControlUtility.InitForm(this._studentFrmBaseData);
                this._studentFrmBaseData.Parent = this.plForm;
                this._studentFrmBaseData.Show();
            }
        }

        #region  全部课程
        
        /// <summary>
        /// Shows or refreshes the course page for the current role. If it is already selected, it
        /// fetches again and pushes the new list into the existing page. Otherwise it fetches first
        /// and only then disposes the current page, so a failed or cancelled fetch leaves the old
        /// page in place. AddCourseComplete also calls it with null arguments.
        /// </summary>
        public void btnAllCourse_Click(object sender, EventArgs e)
        {
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            if (this._chooseButton == FrmMain.ChooseButton.AllCourse) 
            {
                //请求课程数据，如果对话框返回消退键，则返回
                if (PubUtility.IS_TEACHER) 
                {
                    // The fetch runs inside the modal dialog. Abort means the user cancelled and
                    // the handler returns quietly; No means the fetch reported failure and the
                    // handler shows _webRequest.ErrorPrompt. Any other result goes on to use the
                    // new data.
                    frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.GetCourseListByTeacherId), new FrmWebRequest.CancelEven(this.CancelWebRequest));
                    switch (frmWebRequest.ShowDialog()) 
                    {
                        case DialogResult.Abort: return;
                        case DialogResult.No:
                            MessageBox.Show(this._webRequest.ErrorPrompt);
                            return;
                    }
                    //课程数据刷新
                    if (this._frmcourse == null) return;
                    // Refresh path: the page already exists and only receives the newly fetched
                    // list.
                    this._frmcourse.SetCourse(this._teacherCourseList);
                }
                else 
                {
                    frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.GetCourseListByStudentId), new FrmWebRequest.CancelEven(this.CancelWebRequest));
                    switch (frmWebRequest.ShowDialog()) 
                    {
                        case DialogResult.Abort: return;
                        case DialogResult.No:
                            MessageBox.Show(this._webRequest.ErrorPrompt);
                            return;
                    }
                    //课程数据按日期顺序排序
                    OrderTeacherCourseDateTime(this._studentCourseList);
                    if (this._frmMyCourse == null) return;
                    this._frmMyCourse.SetCourse(this._studentCourseList);
                }
            }
            else 
            {
                if (PubUtility.IS_TEACHER) 
                {
                    frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.GetCourseListByTeacherId), new FrmWebRequest.CancelEven(this.CancelWebRequest));
                    switch (frmWebRequest.ShowDialog()) 
                    {
                        case DialogResult.Abort: return;
                        case DialogResult.No:
                            MessageBox.Show(this._webRequest.ErrorPrompt);
                            return;
                    }
                    // The old page is disposed only after the fetch succeeded, and TopLevel is
                    // cleared before Parent is set because a top-level form cannot be placed
                    // inside another control.
                    this.OtherFormDispose();
                    this._frmcourse = new LanriLor.UI.Teacher.FrmCourse(this);
                    this._frmcourse.TopLevel = false;
                    ControlUtility.InitForm(this._frmcourse);
                    this._frmcourse.Parent = this.plForm;
                    this._frmcourse.Show();
                    this._frmcourse.SetCourse(this._teacherCourseList);
                }
                else
                {
                    frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.GetCourseListByStudentId), new FrmWebRequest.CancelEven(this.CancelWebRequest));
                    switch (frmWebRequest.ShowDialog())
                    {
                        case DialogResult.Abort: return;
                        case DialogResult.No:
                            MessageBox.Show(this._webRequest.ErrorPrompt);
                            return;
                    }
                    //课程数据按日期顺序排序
                    OrderTeacherCourseDateTime(this._studentCourseList);
                    this.OtherFormDispose();
                    this._frmMyCourse = new LanriLor.UI.Student.FrmMyCourse(this);
                    this._frmMyCourse.TopLevel = false;
                    ControlUtility.InitForm(this._frmMyCourse);
                    this._frmMyCourse.Parent = this.plForm;
                    this._frmMyCourse.Show();
                    this._frmMyCourse.SetCourse(this._studentCourseList);
                }
                // The selection and highlight change only on the new-page path; the refresh path
                // leaves them as they are.
                this._chooseButton = FrmMain.ChooseButton.AllCourse;
                this.btnAllCourse.BackColor = Color.FromArgb(22, 23, 25);
                this.btnLessonsEdit.BackColor = Color.FromArgb(44, 46, 52);
                this.btnDeviceTest.BackColor = Color.FromArgb(44, 46, 52);
            }
        }
        #endregion

        #region 课时管理
        
        /// <summary>
        /// Opens the lesson page for the role, through the same dialog pattern as
        /// btnAllCourse_Click. A repeated click on the current page returns before any request is
        /// made.
        /// </summary>
        private void btnLessonsEdit_Click(object sender, EventArgs e)
        {
            if (this._chooseButton == FrmMain.ChooseButton.LessonsEdit) 
            {
                return;
            }
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            if (PubUtility.IS_TEACHER) 
            {
                frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.TeacherGetAllCourseListByTeacherId), new FrmWebRequest.CancelEven(this.CancelWebRequest));
                switch (frmWebRequest.ShowDialog()) 
                {
                    case DialogResult.Abort: return;
                    case DialogResult.No:
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                        return;
                }
                this.OtherFormDispose();
                // The constructor arguments come from the fields that
                // TeacherGetAllCourseListByTeacherId just filled.
                this._frmLessonsEdit = new LanriLor.UI.Teacher.FrmLessonsEdit(this._webRequest.TeacherCourseAndTime, this._teacherCourseList, this._webRequest.WebSiteUserList);
                ControlUtility.InitForm(this._frmLessonsEdit);
                this._frmLessonsEdit.Parent = this.plForm;
                this._frmLessonsEdit.Show();
            }
            else 
            {
                frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.StudentGetAllCourseListByTeacherId), new FrmWebRequest.CancelEven(this.CancelWebRequest));
                switch (frmWebRequest.ShowDialog()) 
                {
                    case DialogResult.Abort: return;
                    case DialogResult.No:
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                        return;
                }
                this.OtherFormDispose();
                // Receives the course array from the server and the lesson list already sorted by
                // StartTime.
                this._frmViewAllCourse = new LanriLor.UI.Student.FrmViewAllCourse(this._webRequest.TeacherCourseList, this._webRequest.LessonsList);
                ControlUtility.InitForm(this._frmViewAllCourse);
                this._frmViewAllCourse.Parent = this.plForm;
                this._frmViewAllCourse.Show();
            }
            this._chooseButton = FrmMain.ChooseButton.LessonsEdit;
            this.btnLessonsEdit.BackColor = Color.FromArgb(22, 23, 25);
            this.btnDeviceTest.BackColor = Color.FromArgb(44, 46, 52);
            this.btnAllCourse.BackColor = Color.FromArgb(44, 46, 52);
        }
        #endregion

       #region 设备检测
        /// <summary>
        /// Shows the device test page without any server request and returns early when it is
        /// already showing.
        /// </summary>
        private void btnDeviceTest_Click(object sender, EventArgs e)
        {
            if (this._chooseButton == FrmMain.ChooseButton.DeviceTest)
            {
                return;
            }
            OtherFormDispose();
            // The page gets this form as its owner; OtherFormDispose and btnClose_Click call its
            // Stopcapture before it is released.
            this._frmDevicetest = new FrmDeviceTest(this);
            ControlUtility.InitForm(this._frmDevicetest);
            this._frmDevicetest.TopLevel = false;
            this._frmDevicetest.Parent = this.plForm;
            this._frmDevicetest.Show();
            this._chooseButton = FrmMain.ChooseButton.DeviceTest;
            this.btnDeviceTest.BackColor = Color.FromArgb(22, 23, 25);
            this.btnAllCourse.BackColor = Color.FromArgb(44, 46, 52);
            this.btnLessonsEdit.BackColor = Color.FromArgb(44, 46, 52);
        }
        #endregion

        #region 系统设置
        
        /// <summary>
        /// Teachers go through the ANYCHATAPI settings, then log out and release that SDK once the
        /// configuration has been read. Students get a modal camera dialog instead.
        /// </summary>
        private void btnSystemSetting_Click(object sender, EventArgs e)
        {
            if (PubUtility.IS_TEACHER) 
            {
                ANYCHATAPI.SystemSetting.Init(this.Handle, this);
                ConfigUtility.ConfigData model;
                // Called for its effect on configuration; the returned model is not used here.
                ConfigUtility.IsSetupCamerasAndVideoQuality(out model);
                ANYCHATAPI.AnyChatCoreSDK.Logout();
                ANYCHATAPI.AnyChatCoreSDK.Release();
            }
            else
            {
                FrmSetCameras frmSetCameras = new FrmSetCameras();
                frmSetCameras.ShowInTaskbar = false;
                frmSetCameras.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here explicitly.
                frmSetCameras.Dispose();
            }
        }
        
        /// <summary>
        /// Handler wired to the last sidebar button; its body is empty, so clicking it does
        /// nothing.
        /// </summary>
        private void btnLinkTALVOBEX_Click(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Closes, disposes and sets to null the page (and any sub-page) that belongs to the
        /// current _chooseButton value, so later null checks show what still exists. It does not
        /// change _chooseButton; each caller sets that after building the new page.
        /// </summary>
        private void OtherFormDispose()
        {
            switch (this._chooseButton) 
            {
                // The base-data case has no null check because a base-data form exists whenever
                // this selection is active: the constructor and btnBase_Click both create one.
                case FrmMain.ChooseButton.BaseData:
                    if (PubUtility.IS_TEACHER) 
                    {
                        this._teacherFrmBaseData.Close();
                        this._teacherFrmBaseData.Dispose();
                        this._teacherFrmBaseData = null;
                        return;
                    }
                    this._studentFrmBaseData.Close();
                    this._studentFrmBaseData.Dispose();
                    this._studentFrmBaseData = null;
                    return;
                // The course selection can belong to either role, and an add-course sub-page may
                // be open over the course page, so each form is checked for null on its own.
                case FrmMain.ChooseButton.AllCourse:
                    if (this._frmcourse != null) {
                        this._frmcourse.Close();
                        this._frmcourse.Dispose();
                        this._frmcourse = null;
                    }
                    if (this._frmMyCourse != null) {
                        this._frmMyCourse.Close();
                        this._frmMyCourse.Dispose();
                        this._frmMyCourse = null;
                    }
                    if (this._frmTeacherCourseAdd != null) {
                        this._frmTeacherCourseAdd.Close();
                        this._frmTeacherCourseAdd.Dispose();
                        this._frmTeacherCourseAdd = null;
                        return;
                    }
                    break;
                case FrmMain.ChooseButton.LessonsEdit:
                    if (this._frmLessonsEdit != null) {
                        this._frmLessonsEdit.Close();
                        this._frmLessonsEdit.Dispose();
                        this._frmLessonsEdit = null;
                    }
                    if (this._frmViewAllCourse != null) {
                        this._frmViewAllCourse.Close();
                        this._frmViewAllCourse.Dispose();
                        this._frmViewAllCourse = null;
                        return;
                    }
                    break;
                case FrmMain.ChooseButton.DeviceTest:
                    // Capture is stopped before the form is closed, so the device is released even
                    // though the form object is thrown away.
                    this._frmDevicetest.Stopcapture();
                    this._frmDevicetest.Close();
                    this._frmDevicetest.Dispose();
                    this._frmDevicetest = null;
                    return;
                // The counseling sub-page is disposed first, then the main counseling page, which
                // may be detached from the panel at that moment.
                case FrmMain.ChooseButton.CounselingCourse:
                    if (this._frmCounselingCourseSet != null) {
                        this._frmCounselingCourseSet.Close();
                        this._frmCounselingCourseSet.Dispose();
                        this._frmCounselingCourseSet = null;
                    }
                    if (this._frmCounselingCourse != null) {
                        this._frmCounselingCourse.Close();
                        this._frmCounselingCourse.Dispose();
                        this._frmCounselingCourse = null;
                        return;
                    }
                    break;
                case FrmMain.ChooseButton.Homework:
                    if (this._frmCorrectHomework != null) {
                        this._frmCorrectHomework.Close();
                        this._frmCorrectHomework.Dispose();
                        this._frmCorrectHomework = null;
                    }
                    if (this._frmHomework != null) {
                        this._frmHomework.Close();
                        this._frmHomework.Dispose();
                        this._frmHomework = null;
                        return;
                    }
                    break;
            }
        }

        #region 获取课程列表
        
        /// <summary>
        /// Fetch delegate for the teacher course list, run by FrmWebRequest. It returns true with
        /// _teacherCourseList rebuilt. It returns false with ErrorPrompt set when WebUtility.Check
        /// rejects the response or an exception occurs without a cancel. After a cancel the
        /// exception is ignored, so the method returns true.
        /// </summary>
        private bool GetCourseListByTeacherId() 
        {
            bool result;
            try 
            {
                // Clears the flag left by any earlier cancel, so that only a cancel during this
                // request can suppress the error below.
                this._webRequest.IsAbort = false;
                User user = PubUtility.USER;
                this._teacherCourseList = new List<LanriLor.Model.TeacherCourse>();
                this._teacherCourseList.Clear();
                MyWebService myWebService = new MyWebService();
                MultStartCourseLessonsResult multStartCourseLessonsResult = myWebService.GetCourseListByTeacherId(0, user.UserId);
                // WebUtility.Check receives the shared request object together with the success,
                // version and error fields, so a false result also leaves the message where the
                // click handler reads it.
                if (!WebUtility.Check(this._webRequest, 
                    multStartCourseLessonsResult.IsSuccess, 
                    multStartCourseLessonsResult.IsCurrentVersion, 
                    multStartCourseLessonsResult.ErrorPrompt)) 
                {
                    result = false;
                    return result;
                }
                StartCourseLessons[] startCourseLessonsList = multStartCourseLessonsResult.StartCourseLessonsList;
                for (int i = 0; i < startCourseLessonsList.Length; i++) 
                {
                    StartCourseLessons startCourseLessons = startCourseLessonsList[i];
                    // Each course image is downloaded one after another inside the loop, so the
                    // dialog stays open longer as the number of courses grows.
                    Image image = WebUtility.GetImageFromWeb(startCourseLessons.CourseImagePath);
                    LanriLor.Model.TeacherCourse teacherCourse = new LanriLor.Model.TeacherCourse();
                    teacherCourse.TeacherCourseId = startCourseLessons.TeacherCourseId;
                    teacherCourse.RoomId = startCourseLessons.RoomId;
                    teacherCourse.LessonsId = startCourseLessons.LessonsId;
                    teacherCourse.Name = startCourseLessons.Name;
                    teacherCourse.Content = startCourseLessons.Content;
                    teacherCourse.CourseImage = image;
                    teacherCourse.AuditCount = startCourseLessons.AuditCount;
                    teacherCourse.LessonsCount = startCourseLessons.LessonsCount;
                    // The model's StartTime and Sequence come from the current-lesson fields
                    // CurrentDateTime and CurrentSequence; IsWebSite is always false for courses
                    // loaded here.
                    teacherCourse.StartTime = startCourseLessons.CurrentDateTime;
                    teacherCourse.EndTime = startCourseLessons.EndTime;
                    teacherCourse.Sequence = startCourseLessons.CurrentSequence;
                    teacherCourse.IsOpen = startCourseLessons.IsOpen;
                    teacherCourse.IsStop = startCourseLessons.IsStop;
                    teacherCourse.NoLessons = startCourseLessons.NoLessons;
                    teacherCourse.IsWebSite = false;
                    this._teacherCourseList.Add(teacherCourse);
                }
            }
            catch (System.Exception ex) 
            {
                if (!this._webRequest.IsAbort)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    result = false;
                    return result;
                }
            }
            result = true;
            return result;
        }
        
        /// <summary>
        /// Student counterpart of GetCourseListByStudentId's teacher version. It also copies
        /// TeacherName and AcceptType, leaves out IsStop and NoLessons, and follows the same
        /// true/false and cancel rules.
        /// </summary>
        private bool GetCourseListByStudentId() 
        {
            bool result;
            try 
            {
                this._webRequest.IsAbort = false;
                User user = PubUtility.USER;
                this._studentCourseList = new System.Collections.Generic.List<LanriLor.Model.StudentCourse>();
                this._studentCourseList.Clear();
                MyWebService myWebService = new MyWebService();
                MultStartCourseLessonsResult multStartCourseLessonsResult = myWebService.GetCourseListByStudentId(0, PubUtility.USER.UserId);
                if (!WebUtility.Check(this._webRequest, multStartCourseLessonsResult.IsSuccess, multStartCourseLessonsResult.IsCurrentVersion, multStartCourseLessonsResult.ErrorPrompt)) 
                {
                    result = false;
                    return result;
                }
                StartCourseLessons[] startCourseLessonsList = multStartCourseLessonsResult.StartCourseLessonsList;
                for (int i = 0; i < startCourseLessonsList.Length; i++) 
                {
                    StartCourseLessons startCourseLessons = startCourseLessonsList[i];
                    Image image = WebUtility.GetImageFromWeb(startCourseLessons.CourseImagePath);
                    LanriLor.Model.StudentCourse studentCourse = new LanriLor.Model.StudentCourse();
                    studentCourse.TeacherCourseId = startCourseLessons.TeacherCourseId;
                    studentCourse.RoomId = startCourseLessons.RoomId;
                    studentCourse.LessonsId = startCourseLessons.LessonsId;
                    studentCourse.Name = startCourseLessons.Name;
                    studentCourse.TeacherName = startCourseLessons.TeacherName;
                    studentCourse.Content = startCourseLessons.Content;
                    studentCourse.CourseImage = image;
                    studentCourse.AuditCount = startCourseLessons.AuditCount;
                    studentCourse.LessonsCount = startCourseLessons.LessonsCount;
                    studentCourse.StartTime = startCourseLessons.CurrentDateTime;
                    studentCourse.EndTime = startCourseLessons.EndTime;
                    studentCourse.Sequence = startCourseLessons.CurrentSequence;
                    studentCourse.IsOpen = startCourseLessons.IsOpen;
                    studentCourse.IsWebSite = false;
                    studentCourse.Accepttype = startCourseLessons.AcceptType;
                    this._studentCourseList.Add(studentCourse);
                }
            }
            catch (System.Exception ex) 
            {
                if (!this._webRequest.IsAbort)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    result = false;
                    return result;
                }
            }
            result = true;
            return result;
        }

        /// <summary>
        /// Cancel callback given to FrmWebRequest. It only sets the flag; a fetch that then throws
        /// sees IsAbort and does not record its exception message.
        /// </summary>
        private void CancelWebRequest() {
            this._webRequest.IsAbort = true;
        }
        
        /// <summary>
        /// In-place selection sort by StartTime, earliest first. Each pass finds the earliest
        /// remaining entry and swaps it to position i. For example, times 10:00, 08:00, 09:00
        /// become 08:00, 10:00, 09:00 after pass 0 and 08:00, 09:00, 10:00 after pass 1. Lists with
        /// zero or one entry go through no passes, and the swaps can reorder entries with equal
        /// times.
        /// </summary>
        private void OrderTeacherCourseDateTime(List<LanriLor.Model.StudentCourse> studentCourseList)
        {
            for (int i = 0; i < studentCourseList.Count - 1; i++) 
            {
                int earliestIndex = i;
                for (int j = i + 1; j < studentCourseList.Count; j++) 
                {
                    if (studentCourseList[j].StartTime < studentCourseList[earliestIndex].StartTime) {
                        earliestIndex = j;
                    }
                }
                if (i != earliestIndex) 
                {
                    LanriLor.Model.StudentCourse value = studentCourseList[i];
                    studentCourseList[i] = studentCourseList[earliestIndex];
                    studentCourseList[earliestIndex] = value;
                }
            }
        }
        
        #endregion
        
        /// <summary>
        /// Called by the add-course page when it finishes. It adds the new course to the local
        /// list, puts the course page back in the panel, and calls btnAllCourse_Click.
        /// _chooseButton is still AllCourse while the course page exists, so that call takes the
        /// refresh branch and reloads the list from the server.
        /// </summary>
        public void AddCourseComplete(LanriLor.Model.TeacherCourse model)
        {
            this._frmTeacherCourseAdd.Close();
            this._frmTeacherCourseAdd.Dispose();
            this._frmTeacherCourseAdd = null;
            this._teacherCourseList.Add(model);
            this._frmcourse.TopLevel = false;
            ControlUtility.InitForm(this._frmcourse);
            this._frmcourse.Parent = this.plForm;
            this._frmcourse.Show();
            btnAllCourse_Click(null, null);
        }
        
        /// <summary>
        /// Closes the add-course sub-page without saving and reattaches the course page, which was
        /// never disposed.
        /// </summary>
        public void AddCourseCancel()
        {
            this._frmTeacherCourseAdd.Close();
            this._frmTeacherCourseAdd.Dispose();
            this._frmTeacherCourseAdd = null;
            this._frmcourse.Parent = this.plForm;
            this._frmcourse.Show();
        }
        
        /// <summary>
        /// Removes the correction sub-page and reattaches the homework list that CorrectHomework
        /// detached; the Complete variant below does the same steps.
        /// </summary>
        public void CorrectHomeworkCancel()
        {
            this._frmCorrectHomework.Close();
            this._frmCorrectHomework.Dispose();
            this._frmCorrectHomework = null;
            this._frmHomework.Parent = this.plForm;
            this._frmHomework.Show();
        }
        
        public void CorrectHomeworkComplete()
        {
            this._frmCorrectHomework.Close();
            this._frmCorrectHomework.Dispose();
            this._frmCorrectHomework = null;
            this._frmHomework.Parent = this.plForm;
            this._frmHomework.Show();
        }

        /// <summary>
        /// Removes the add-course sub-page without reattaching or showing the course page, unlike
        /// AddCourseCancel.
        /// </summary>
        public void CopyCourseCancel()
        {
            this._frmTeacherCourseAdd.Close();
            this._frmTeacherCourseAdd.Dispose();
            this._frmTeacherCourseAdd = null;
        }
        
        /// <summary>
        /// Shows the add-course sub-page over the current panel content. Only teacherCourseId and
        /// this form are passed to it; the four item lists are not used here.
        /// </summary>
        public void AddCourse(
            int teacherCourseId, 
            List<ComboBoxItem> teachingLanguageList, 
            List<ComboBoxItem> courseNatureList, 
            List<ComboBoxItem> gradeList, 
            List<ComboBoxItem> courseList)
        {
            this._frmTeacherCourseAdd = new LanriLor.UI.Teacher.FrmCourseAdd(teacherCourseId, this);
            ControlUtility.InitForm(this._frmTeacherCourseAdd);
            this._frmTeacherCourseAdd.Parent = this.plForm;
            this._frmTeacherCourseAdd.Show();
        }

        /// <summary>
        /// Detaches the homework list from the panel before showing the correction sub-page, so
        /// only one of them is in plForm; the correction callbacks reverse this.
        /// </summary>
        public void CorrectHomework(int homeworkId, StudentHomework[] studentHomeworkList)
        {
            this._frmCorrectHomework = new LanriLor.UI.Teacher.FrmCorrectHomework(homeworkId, studentHomeworkList, this);
            ControlUtility.InitForm(this._frmCorrectHomework);
            this._frmHomework.Parent = null;
            this._frmCorrectHomework.Parent = this.plForm;
            this._frmCorrectHomework.Show();
        }

        /// <summary>
        /// Fetch delegate for the teacher lesson page; it keeps the whole server result in
        /// _webRequest.TeacherCourseAndTime.
        /// </summary>
        private bool TeacherGetAllCourseListByTeacherId()
        {
            bool result;
            try 
            {
                this._webRequest.IsAbort = false;
                User user = PubUtility.USER;
                // _teacherCourseList is replaced with a new empty list here, which the lesson page
                // later receives as its second argument.
                this._teacherCourseList = new System.Collections.Generic.List<LanriLor.Model.TeacherCourse>();
                MyWebService myWebService = new MyWebService();
                MultTeacherCourseAndTimeResult multTeacherCourseAndTimeResult = myWebService.GetCourseTimeByTeacherId(0, user.UserId);
                if (!WebUtility.Check(this._webRequest, multTeacherCourseAndTimeResult.IsSuccess, multTeacherCourseAndTimeResult.IsCurrentVersion, multTeacherCourseAndTimeResult.ErrorPrompt)) 
                {
                    result = false;
                    return result;
                }
                // The list was just created empty, so this sum equals the server course count. For
                // example, 0 courses gives 0 + 0 = 0 and the fetch fails with the no-course
                // message.
                if (multTeacherCourseAndTimeResult.TeacherCourseList.Length + this._teacherCourseList.Count == 0) 
                {
                    this._webRequest.ErrorPrompt = "您尚未设置课程！";
                    result = false;
                    return result;
                }
                this._webRequest.TeacherCourseAndTime = multTeacherCourseAndTimeResult;
            }
            catch (System.Exception ex) 
            {
                if (!this._webRequest.IsAbort)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    result = false;
                    return result;
                }
            }
            result = true;
            return result;
        }

        /// <summary>
        /// Fetch delegate for the student lesson overview. It fails with a message when the server
        /// returns no lessons; otherwise it stores the course array and the lessons in start-time
        /// order.
        /// </summary>
        private bool StudentGetAllCourseListByTeacherId()
        {
            bool result;
            try 
            {
                this._webRequest.IsAbort = false;
                User user = PubUtility.USER;
                MyWebService myWebService = new MyWebService();
                MultStudentCourseAndTimeResult multStudentCourseAndTimeResult = myWebService.GetCourseTimeByStudentId(0, user.UserId);
                if (!WebUtility.Check(this._webRequest, multStudentCourseAndTimeResult.IsSuccess, multStudentCourseAndTimeResult.IsCurrentVersion, multStudentCourseAndTimeResult.ErrorPrompt)) 
                {
                    result = false;
                    return result;
                }
                if (multStudentCourseAndTimeResult.LessonsList.Length == 0) 
                {
                    this._webRequest.ErrorPrompt = "您没有要上的课程！";
                    result = false;
                    return result;
                }
                System.Collections.Generic.List<Lessons> list = multStudentCourseAndTimeResult.LessonsList.ToList<Lessons>();
                if (list.Count == 0) 
                {
                    this._webRequest.ErrorPrompt = "您没有要上的课程！";
                    result = false;
                    return result;
                }
                //课时顺序排序
                list = list.OrderBy( d => d.StartTime).ToList<Lessons>();
                this._webRequest.TeacherCourseList = multStudentCourseAndTimeResult.TeacherCourseList;
                this._webRequest.LessonsList = list;
            }
            catch (System.Exception ex) 
            {
                if (!this._webRequest.IsAbort)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    result = false;
                    return result;
                }
            }
            result = true;
            return result;
        }

        /// <summary>
        /// The hand cursor marks the avatar as clickable; its Click event is wired to
        /// btnBase_Click.
        /// </summary>
        private void pbBase_MouseEnter(object sender, EventArgs e)
        {
            this.pbBase.Cursor = Cursors.Hand;
        }

        private void pbBase_MouseLeave(object sender, EventArgs e)
        {
            this.pbBase.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The form has no border, so a hit in the client area is reported as caption and the user
        /// can drag the window from any empty spot. Child controls still handle their own clicks,
        /// because the hit test is changed only for points the form itself reports as client.
        /// </summary>
        protected override void WndProc(ref Message m) {
            switch (m.Msg) 
            {
                case WM_NCHITTEST:
                    // The default handler must run first so that m.Result holds the real hit-test
                    // value before it is changed.
                    base.WndProc(ref m);
                    if ((int)m.Result == HTCLIENT)
                    {
                        m.Result = (IntPtr)HTCAPTION;
                    }
                    return;
                // Dropping this message keeps a double-click on the now caption-like area from
                // maximizing or restoring the window.
                case WM_NCLBUTTONDBLCLK:
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Shows the support message in a custom dialog; only a Yes result copies the contact
        /// number to the clipboard.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            FrmMessageBox frmMessageBox = new FrmMessageBox("帮助", "勤学教室服务QQ：10001000 当您使用软件时遇到问题请添加此QQ进行咨询", false, 0);
            frmMessageBox.SetBtnVisibile(true);
            frmMessageBox.SetBtnText("复制到剪切板");
            frmMessageBox.ShowInTaskbar = false;
            DialogResult dialogResult = frmMessageBox.ShowDialog();
            if (dialogResult == DialogResult.Yes) 
            {
                // The second argument asks Windows to keep the data on the clipboard after the
                // application exits.
                Clipboard.SetDataObject("10001000", true);
            }
        }
        
        /// <summary>
        /// Shown-event handler with an empty body.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Public method that accepts a visibility flag but has an empty body.
        /// </summary>
        public void DisplayTeacherBtn(bool visible) {
        }

        /// <summary>
        /// Fetch delegate for the counseling page; it stores the course array in
        /// _webRequest.CourseList. Unlike the course-list fetches, its result starts as false, so
        /// an exception after a cancel makes it return false.
        /// </summary>
        private bool CounselingCourse()
        {
            bool result = false;
            try 
            {
                this._webRequest.IsAbort = false;
                MyWebService myWebService = new MyWebService();
                MultCourseResult multCourseResult = myWebService.GetCourseByTeacherId(0, PubUtility.USER.UserId);
                if (!WebUtility.Check(this._webRequest, 
                        multCourseResult.IsSuccess, 
                        multCourseResult.IsCurrentVersion, 
                        multCourseResult.ErrorPrompt)) 
                {
                    return false;
                }
                this._webRequest.CourseList = multCourseResult.CourseList;
                result = true;
            }
            catch (System.Exception ex) 
            {
                if (!this._webRequest.IsAbort)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Closes the selection sub-page, passes the chosen items to the counseling page and
        /// reattaches that page to the panel.
        /// </summary>
        public void SetCounselingCourseComplete(List<ComboBoxItem> chooseItemList)
        {
            this._frmCounselingCourseSet.Close();
            this._frmCounselingCourseSet.Dispose();
            this._frmCounselingCourseSet = null;
            this._frmCounselingCourse.SetChooseCourse(chooseItemList);
            this._frmCounselingCourse.Parent = this.plForm;
        }

        /// <summary>
        /// Closes the selection sub-page without changes and reattaches the counseling page.
        /// </summary>
        public void SetCounselingCourseCancel()
        {
            this._frmCounselingCourseSet.Close();
            this._frmCounselingCourseSet.Dispose();
            this._frmCounselingCourseSet = null;
            this._frmCounselingCourse.Parent = this.plForm;
        }
       
        /// <summary>
        /// Detaches the counseling page so the selection sub-page is the only form in plForm; one
        /// of the two callbacks above reattaches it.
        /// </summary>
        public void SetCounselingCourse(List<int> courseIdList,Course[] courseList)
        {
            this._frmCounselingCourse.Parent = null;
            this._frmCounselingCourseSet = new LanriLor.UI.Teacher.FrmCounselingCourseSet(this,courseIdList,courseList);
            this._frmCounselingCourseSet.TopLevel = false;
            ControlUtility.InitForm(this._frmCounselingCourseSet);
            this._frmCounselingCourseSet.Parent = this.plForm;
            this._frmCounselingCourseSet.Show();
        }

        /// <summary>
        /// Teacher-only page. It has no early return, so clicking it again while it is showing
        /// fetches again and rebuilds the page. It sets _chooseButton but leaves the highlight
        /// colors of the other buttons as they are.
        /// </summary>
        private void btnCounselingCourse_Click(object sender, EventArgs e)
        {
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.CounselingCourse), new FrmWebRequest.CancelEven(this.CancelWebRequest));
            switch (frmWebRequest.ShowDialog()) {
                case DialogResult.Abort: return;
                case DialogResult.No:
                    // ErrorPrompt can be null on this path, so the message box is shown only when
                    // there is a message.
                    if (this._webRequest.ErrorPrompt != null)
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
            }
            this.OtherFormDispose();
            this._frmCounselingCourse = new LanriLor.UI.Teacher.FrmCounselingCourse(this, this._webRequest.CourseList);
            this._frmCounselingCourse.TopLevel = false;
            ControlUtility.InitForm(this._frmCounselingCourse);
            this._frmCounselingCourse.Parent = this.plForm;
            this._frmCounselingCourse.Show();
            this._chooseButton = FrmMain.ChooseButton.CounselingCourse;
        }

        /// <summary>
        /// Fetch delegate for the homework page; it stores the list in _webRequest.HomeworkList and
        /// returns false after a cancelled exception, as CounselingCourse does.
        /// </summary>
        private bool GetCorrectHomework()
        {
            bool result = false;
            try 
            {
                this._webRequest.IsAbort = false;
                MyWebService myWebService = new MyWebService();
                MultHomeworkResult multHomeworkResult = myWebService.GetHomeworkListByTeacherId(0, PubUtility.USER.UserId);
                if (!WebUtility.Check(this._webRequest, 
                        multHomeworkResult.IsSuccess, 
                        multHomeworkResult.IsCurrentVersion, 
                        multHomeworkResult.ErrorPrompt)) 
                {
                    return false;
                }
                this._webRequest.HomeworkList = multHomeworkResult.HomeworkList;
                result = true;
            }
            catch (System.Exception ex) 
            {
                if (!this._webRequest.IsAbort)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Same dialog pattern as btnCounselingCourse_Click. It rebuilds the homework page on every
        /// successful fetch and records Homework as the current page.
        /// </summary>
        private void btnCorrectHomework_Click(object sender, EventArgs e)
        {
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(this.GetCorrectHomework), new FrmWebRequest.CancelEven(this.CancelWebRequest));
            switch (frmWebRequest.ShowDialog()) {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    if (this._webRequest.ErrorPrompt != null)
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
            }
            this.OtherFormDispose();
            this._frmHomework = new LanriLor.UI.Teacher.FrmHomework(this._webRequest.HomeworkList,this);
            this._frmHomework.TopLevel = false;
            ControlUtility.InitForm(this._frmHomework);
            this._frmHomework.Parent = this.plForm;
            this._frmHomework.Show();
            this._chooseButton = FrmMain.ChooseButton.Homework;
        }

        /// <summary>
        /// Disposes the designer container before the base class releases the window and its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout: a borderless 1280x720 window with the sidebar buttons, avatar, balance
        /// label and the host panel plForm. It also wires each button's Click to its handler above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.plForm = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbBase = new System.Windows.Forms.PictureBox();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.btnMinimize = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lbCoinBalance = new System.Windows.Forms.Label();
            this.btnDeviceTest = new System.Windows.Forms.Button();
            this.btnAllCourse = new System.Windows.Forms.Button();
            this.btnLinkTALVOBEX = new System.Windows.Forms.Button();
            this.btnLessonsEdit = new System.Windows.Forms.Button();
            this.btnSystemSetting = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCounselingCourse = new System.Windows.Forms.Button();
            this.btnCorrectHomework = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            this.plForm.BackColor = System.Drawing.Color.Transparent;
            this.plForm.Location = new System.Drawing.Point(162, 54);
            this.plForm.Name = "plForm";
            this.plForm.Size = new System.Drawing.Size(1096, 637);
            this.plForm.TabIndex = 5;
            this.pictureBox1.Image = Properties.Resources.Main_TransverseLine;
            this.pictureBox1.Location = new System.Drawing.Point(0, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1280, 2);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pbBase.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pbBase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbBase.BackgroundImage")));
            this.pbBase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbBase.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pbBase.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.pbBase.Image = Properties.Resources.Main_Personal;
            this.pbBase.Location = new System.Drawing.Point(36, 83);
            this.pbBase.Name = "pbBase";
            this.pbBase.Size = new System.Drawing.Size(85, 86);
            this.pbBase.TabIndex = 7;
            this.pbBase.TabStop = false;
            this.pbBase.Click += new System.EventHandler(this.btnBase_Click);
            this.pbBase.MouseEnter += new System.EventHandler(this.pbBase_MouseEnter);
            this.pbBase.MouseLeave += new System.EventHandler(this.pbBase_MouseLeave);
            this.pbIcon.BackColor = System.Drawing.Color.Transparent;
            this.pbIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbIcon.Image = Properties.Resources.Main_Logo;
            this.pbIcon.Location = new System.Drawing.Point(15, 5);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(64, 33);
            this.pbIcon.TabIndex = 8;
            this.pbIcon.TabStop = false;
            this.btnMinimize.BackColor = System.Drawing.Color.Transparent;
            this.btnMinimize.BackgroundImage = Properties.Resources.Common_Minimize;
            this.btnMinimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimize.Location = new System.Drawing.Point(1217, 12);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(18, 16);
            this.btnMinimize.TabIndex = 9;
            this.btnMinimize.UseVisualStyleBackColor = false;
            this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = Properties.Resources.Common_Close;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(1248, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(16, 16);
            this.btnClose.TabIndex = 11;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.lbCoinBalance.AutoSize = true;
            this.lbCoinBalance.BackColor = System.Drawing.Color.Transparent;
            this.lbCoinBalance.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCoinBalance.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbCoinBalance.Location = new System.Drawing.Point(28, 193);
            this.lbCoinBalance.Name = "lbCoinBalance";
            this.lbCoinBalance.Size = new System.Drawing.Size(93, 20);
            this.lbCoinBalance.TabIndex = 180;
            this.lbCoinBalance.Text = "余额：500 元";
            this.btnDeviceTest.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnDeviceTest.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDeviceTest.FlatAppearance.BorderSize = 0;
            this.btnDeviceTest.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnDeviceTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeviceTest.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnDeviceTest.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnDeviceTest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeviceTest.Location = new System.Drawing.Point(2, 354);
            this.btnDeviceTest.Name = "btnDeviceTest";
            this.btnDeviceTest.Size = new System.Drawing.Size(151, 50);
            this.btnDeviceTest.TabIndex = 182;
            this.btnDeviceTest.Text = "设备检测";
            this.btnDeviceTest.UseVisualStyleBackColor = false;
            this.btnDeviceTest.Click += new System.EventHandler(this.btnDeviceTest_Click);
            this.btnAllCourse.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnAllCourse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnAllCourse.FlatAppearance.BorderSize = 0;
            this.btnAllCourse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnAllCourse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAllCourse.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnAllCourse.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnAllCourse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAllCourse.Location = new System.Drawing.Point(2, 242);
            this.btnAllCourse.Name = "btnAllCourse";
            this.btnAllCourse.Size = new System.Drawing.Size(151, 50);
            this.btnAllCourse.TabIndex = 183;
            this.btnAllCourse.Text = "全部课程";
            this.btnAllCourse.UseVisualStyleBackColor = false;
            this.btnAllCourse.Click += new System.EventHandler(this.btnAllCourse_Click);
            this.btnLinkTALVOBEX.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnLinkTALVOBEX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLinkTALVOBEX.FlatAppearance.BorderSize = 0;
            this.btnLinkTALVOBEX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLinkTALVOBEX.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnLinkTALVOBEX.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnLinkTALVOBEX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLinkTALVOBEX.Location = new System.Drawing.Point(1, 649);
            this.btnLinkTALVOBEX.Name = "btnLinkTALVOBEX";
            this.btnLinkTALVOBEX.Size = new System.Drawing.Size(151, 50);
            this.btnLinkTALVOBEX.TabIndex = 184;
            this.btnLinkTALVOBEX.Text = "勤学择师网";
            this.btnLinkTALVOBEX.UseVisualStyleBackColor = false;
            this.btnLinkTALVOBEX.Click += new System.EventHandler(this.btnLinkTALVOBEX_Click);
            this.btnLessonsEdit.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnLessonsEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLessonsEdit.FlatAppearance.BorderSize = 0;
            this.btnLessonsEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnLessonsEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLessonsEdit.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnLessonsEdit.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnLessonsEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLessonsEdit.Location = new System.Drawing.Point(2, 298);
            this.btnLessonsEdit.Name = "btnLessonsEdit";
            this.btnLessonsEdit.Size = new System.Drawing.Size(151, 50);
            this.btnLessonsEdit.TabIndex = 184;
            this.btnLessonsEdit.Text = "课时管理";
            this.btnLessonsEdit.UseVisualStyleBackColor = false;
            this.btnLessonsEdit.Click += new System.EventHandler(this.btnLessonsEdit_Click);
            this.btnSystemSetting.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnSystemSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSystemSetting.FlatAppearance.BorderSize = 0;
            this.btnSystemSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSystemSetting.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnSystemSetting.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnSystemSetting.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSystemSetting.Location = new System.Drawing.Point(2, 595);
            this.btnSystemSetting.Name = "btnSystemSetting";
            this.btnSystemSetting.Size = new System.Drawing.Size(151, 50);
            this.btnSystemSetting.TabIndex = 185;
            this.btnSystemSetting.Text = "系统设置";
            this.btnSystemSetting.UseVisualStyleBackColor = false;
            this.btnSystemSetting.Click += new System.EventHandler(this.btnSystemSetting_Click);
            this.btnHelp.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnHelp.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new System.Drawing.Point(0, 541);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(151, 50);
            this.btnHelp.TabIndex = 186;
            this.btnHelp.Text = "帮助";
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnCounselingCourse.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnCounselingCourse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCounselingCourse.FlatAppearance.BorderSize = 0;
            this.btnCounselingCourse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnCounselingCourse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCounselingCourse.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnCounselingCourse.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnCounselingCourse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCounselingCourse.Location = new System.Drawing.Point(2, 410);
            this.btnCounselingCourse.Name = "btnCounselingCourse";
            this.btnCounselingCourse.Size = new System.Drawing.Size(151, 50);
            this.btnCounselingCourse.TabIndex = 187;
            this.btnCounselingCourse.Text = "辅导课程";
            this.btnCounselingCourse.UseVisualStyleBackColor = false;
            this.btnCounselingCourse.Click += new System.EventHandler(this.btnCounselingCourse_Click);
            this.btnCorrectHomework.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnCorrectHomework.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCorrectHomework.FlatAppearance.BorderSize = 0;
            this.btnCorrectHomework.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnCorrectHomework.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCorrectHomework.Font = new System.Drawing.Font("微软雅黑", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnCorrectHomework.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnCorrectHomework.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCorrectHomework.Location = new System.Drawing.Point(2, 466);
            this.btnCorrectHomework.Name = "btnCorrectHomework";
            this.btnCorrectHomework.Size = new System.Drawing.Size(151, 50);
            this.btnCorrectHomework.TabIndex = 188;
            this.btnCorrectHomework.Text = "批改作业";
            this.btnCorrectHomework.UseVisualStyleBackColor = false;
            this.btnCorrectHomework.Click += new System.EventHandler(this.btnCorrectHomework_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = Properties.Resources.Main_Background;
            this.ClientSize = new System.Drawing.Size(1280, 720);
            this.Controls.Add(this.btnCorrectHomework);
            this.Controls.Add(this.btnCounselingCourse);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnSystemSetting);
            this.Controls.Add(this.btnLinkTALVOBEX);
            this.Controls.Add(this.btnLessonsEdit);
            this.Controls.Add(this.btnAllCourse);
            this.Controls.Add(this.btnDeviceTest);
            this.Controls.Add(this.lbCoinBalance);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnMinimize);
            this.Controls.Add(this.pbIcon);
            this.Controls.Add(this.pbBase);
            this.Controls.Add(this.plForm);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例课堂";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private PictureBox pictureBox1;
        /// <summary>
        /// Panel that hosts every child page; each page is given it as Parent instead of opening as
        /// a separate window.
        /// </summary>
        private Panel plForm;
        private PictureBox pbBase;
        private PictureBox pbIcon;
        private Button btnMinimize;
        private Button btnClose;
        private Label lbCoinBalance;
        private Button btnDeviceTest;
        private Button btnAllCourse;
        private Button btnLinkTALVOBEX;
        private Button btnLessonsEdit;
        private Button btnSystemSetting;
        private Button btnHelp;
        private Button btnCounselingCourse;
        private Button btnCorrectHomework;


        /// <summary>
        /// Shared request state for this window. It adds a field for each fetch result to the base
        /// class's abort flag and error prompt, and the matching click handler reads that field
        /// once its dialog succeeds.
        /// </summary>
        private class WebRequest : LanriLor.Model.WebRequest
        {
            public WebRequest() {
        }

            /// <summary>
            /// Full teacher course-and-time result, passed as is to the lesson page.
            /// </summary>
            public MultTeacherCourseAndTimeResult TeacherCourseAndTime;

            /// <summary>
            /// Third argument for the teacher lesson page; no fetch in this class assigns it.
            /// </summary>
            public Dictionary<int, string> WebSiteUserList;

            /// <summary>
            /// Server-side course array for the student lesson overview; it is a different type
            /// from the model TeacherCourse list used elsewhere.
            /// </summary>
            public LanriLor.WebReference.TeacherCourse[] TeacherCourseList;

            /// <summary>
            /// Student lessons, already sorted by StartTime.
            /// </summary>
            public List<Lessons> LessonsList;
            
            public Course[] CourseList;

            public Homework[] HomeworkList;
        }

        /// <summary>
        /// Identifies the page currently in plForm. BaseData must stay the first member, because
        /// the default value of _chooseButton has to match the page the constructor shows.
        /// </summary>
        private enum ChooseButton
        {
            BaseData,
            AllCourse,
            LessonsEdit,
            DeviceTest,
            CounselingCourse,
            Homework
        }
    }
}
