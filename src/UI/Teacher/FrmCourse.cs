/*
 * Shows a teacher's courses as rows in a scrollable list and runs the actions on each row: enter
 * the classroom, edit, upload courseware, delete, add a course, search and refresh. SetCourse
 * builds one CourseControl row per TeacherCourse and stores the data in the row's Tag properties,
 * which the click handlers read back later. LoadScrollBar sizes the custom scrollbar from the list
 * panel's heights. Every server call is a bool-returning worker run through a modal FrmWebRequest,
 * with CancelWebRequest as its cancel action. Workers share the nested _webRequest object for
 * their inputs, results and ErrorPrompt, so each handler must fill _webRequest before showing the
 * dialog and read it only after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LanriLor.UI.Common;
using LanriLor.WebReference;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.Properties;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using VscrollbarControl;

using OMCS.Passive;

using CourseControl = LanriLor.Utility.UtilCourseList.CourseControl;
using TeacherCourse = LanriLor.Model.TeacherCourse;
using Courseware = LanriLor.WebReference.Courseware;

namespace LanriLor.UI.Teacher
{
    using User = LanriLor.WebReference.User;
    /// <summary>
    /// 用于显示教师课程列表的窗体
    /// </summary>
    public class FrmCourse : Form
    {
        #region 滚动条参数
        /// <summary>
        /// 滚动条高度
        /// </summary>
        double ScrollBaH;

        /// <summary>
        /// 窗体显示区域高度
        /// </summary>
        double PanelShowH;

        /// <summary>
        /// 窗体显示区域高度
        /// </summary>
        double PanelLayoutH;

        /// <summary>
        /// 窗体滚动区域高度
        /// </summary>
        double PanelLayoutDRH;

        /// <summary>
        /// 滚动比例
        /// </summary>
        double SbrScale;

        /// <summary>
        /// 滚动块高度
        /// </summary>
        double SBrHeight;
        #endregion

        /// <summary> 用户 </summary>
        private User _user;

        /// <summary>
        /// 控件组列表
        /// </summary>
        private List<CourseControl> _courseControlList = new List<CourseControl>(); 

        /// <summary>
        /// 主窗体
        /// </summary>
        private FrmMain _mainForm;

        /// <summary>
        /// 教师课程列表
        /// </summary>
        private List<TeacherCourse> _teacherCourseList = null;

        /// <summary> 
        /// 网络请求类 
        /// </summary>
        WebRequest _webRequest = new WebRequest();

        /// <summary> 
        /// 查询网络请求
        /// </summary> 
        class WebRequest : Model.WebRequest
        {
            /// <summary> 课程信息 </summary>
            public TeacherCourseResult TeacherCourseResult { get; set; }
            /// <summary> 教学类型集合 </summary>
            public List<ComboBoxItem> TeachingLanguageList { get; set; }
            /// <summary> 课程性质集合 </summary>
            public List<ComboBoxItem> CourseNatureList { get; set; }
            /// <summary> 年级集合 </summary>
            public List<ComboBoxItem> GradeList { get; set; }
            /// <summary> 学科集合 </summary>
            public List<ComboBoxItem> CourseList { get; set; }

            /// <summary> 全屏课堂窗体 </summary>
            public FrmClassroom Frm { get; set; }
            /// <summary> 中屏课堂窗体 </summary>
            public FrmMidClassroom FrmMid { get; set; }
            /// <summary> 低屏课堂窗体 </summary>
            public FrmMinClassroom FrmMin { get; set; }

            /// <summary> 老师课程信息 </summary>
            public TeacherCourse TeacherCourse { get; set; }
            /// <summary> 屏幕类型 </summary>
            public ConfigUtility.ResolutionType ResolutionType { get; set; }
            /// <summary> 设备配置信息 </summary>
            public ConfigUtility.ConfigData ConfigData { get; set; }
            /// <summary> 老师课程编号 </summary>
            public int TeacherCourseId { get; set; }
            /// <summary> 课件列表 </summary>
            public Courseware[] CoursewareList { get; set; }
        }

        /// <summary>
        /// 无参无返回值的委托
        /// </summary>
        private delegate void Method();

        /// <summary> 
        /// 构造函数
        /// </summary> 
        public FrmCourse(FrmMain mainForm)
        {
            // InitializeComponent must run first, because LoadScrollBar reads the sizes of
            // PanelScrollBar, PanelShow and pnlCourseList. No rows exist yet, so the count check
            // in LoadScrollBar hides the scrollbar.
            InitializeComponent();
            this._mainForm = mainForm;
            LoadScrollBar();
            // The handler ignores its arguments and reads tbSearch directly, so passing nulls
            // works. The box starts empty, so this call puts in the hint text and sets
            // textboxHasText to false, which lets the first Enter clear the hint.
            textBox1_Leave(null, null);  //当第一次搜索框搜索时，将字体颜色变成灰色
        }

        /// <summary>
        /// Bound to lbCalendar's Click in the designer code. Its container pnlDate starts hidden.
        /// </summary>
        private void lbDate_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Both are created only by DisplayNoCourse and stay null until a course list first comes
        /// back empty.
        /// </summary>
        private Label lbNoCourse;
        private Button btnSetCourse;

        /// <summary> 
        /// 无课时显示
        /// </summary> 
        private void DisplayNoCourse()
        {
            // Disposes any earlier pair first, so repeated empty lists do not stack placeholders
            // on top of each other.
            if (this.lbNoCourse != null) this.lbNoCourse.Dispose();
            if (this.btnSetCourse != null) this.btnSetCourse.Dispose();
            this.lbNoCourse = new Label();
            this.lbNoCourse.AutoSize = false;
            this.lbNoCourse.Height = 176;
            this.lbNoCourse.Width = 230;

            this.lbNoCourse.Image = Resources.FrmCourse_NoCourse;
            // These controls sit on pnlCourseList, not PanelShow, so PanelShow.Controls.Clear in
            // SetCourse does not remove them. That is why SetCourse hides and disposes them itself
            // when courses arrive.
            this.lbNoCourse.Parent = this.pnlCourseList;
            this.lbNoCourse.Top = 142;
            this.lbNoCourse.Left = 400;
            this.lbNoCourse.BringToFront();

            this.btnSetCourse = new Button();
            this.btnSetCourse.FlatStyle = FlatStyle.Flat;
            this.btnSetCourse.FlatAppearance.BorderSize = 0;
            // The hover tint is the button's orange text colour at alpha 50.
            this.btnSetCourse.FlatAppearance.MouseOverBackColor = Color.FromArgb(50, 248, 119, 25);
            this.btnSetCourse.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSetCourse.Width = 148;
            this.btnSetCourse.Height = 40;
            this.btnSetCourse.Top = 340;
            this.btnSetCourse.Left = 441;
            this.btnSetCourse.BackgroundImage = Resources.FrmCourse_ButtonFrame;
            this.btnSetCourse.Text = "立即开课";
            this.btnSetCourse.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.btnSetCourse.BackColor = Color.Transparent;
            this.btnSetCourse.ForeColor = (Color.FromArgb(248, 119, 25));
            this.btnSetCourse.Parent = this.pnlCourseList;
            // Uses the same handler as the header's "创建课程" label, so this button starts the
            // add-course flow.
            this.btnSetCourse.Click += this.lbAddCourse_Click;
            this.btnSetCourse.BringToFront();
        }

        #region 请求服务器数据
        /// <summary> 
        /// 设置课程
        /// </summary>
        /// <param name="teacherCourseList"> 教师课程列表 </param>
        public void SetCourse(List<TeacherCourse> teacherCourseList)
        {
            if (this._teacherCourseList != null)
            {
                this._teacherCourseList.Clear();
            }

            // The list is kept by reference, not copied. ClearAllCourse and CourseDelete_Click
            // later change the caller's list too.
            this._teacherCourseList = teacherCourseList;
            int top = 0;

            // Removes the previous call's row panels before new ones are added.
            this.PanelShow.Controls.Clear();
            // An empty list shows the placeholder. Otherwise an existing placeholder pair is
            // detached and disposed. The single & evaluates both null checks.
            if (teacherCourseList.Count == 0)
            {
                this.DisplayNoCourse();
            }
            else if (!(this.lbNoCourse == null) & !(this.btnSetCourse == null))
            {
                this.lbNoCourse.Visible = false;
                this.btnSetCourse.Visible = false;
                this.lbNoCourse.Parent = null;
                this.btnSetCourse.Parent = null;
                this.lbNoCourse.Dispose();
                this.btnSetCourse.Dispose();
            }
            // Reset so that _courseControlList holds the new rows in the same order as
            // teacherCourseList.
            this._courseControlList.Clear();
            foreach (TeacherCourse aTeacherCourseList in teacherCourseList)
            {
                //创建组合控件，并初始化
                CourseControl courseControl = UtilCourseList.CreateCourseControl(this.PanelShow);

                //用流式面板添加控件
                this.PanelShow.Controls.Add(courseControl.Course);

                //根据位置排列
                this._courseControlList.Add(courseControl);

                // Each row sits 100 px below the one before it. The first three rows get Top 0,
                // 100 and 200.
                courseControl.Course.Top = top;
                courseControl.Course.Text = aTeacherCourseList.Name;

                // The title's top offset depends on the name's length. Up to 12 characters gives
                // 39, 13 to 24 gives 29, and anything longer gives 19. A 20-character name gets
                // Top 29.
                if (aTeacherCourseList.Name.Length <= 12)
                {
                    courseControl.CourseTitle.Top = 39;
                }
                else if (aTeacherCourseList.Name.Length <= 24)
                {
                    courseControl.CourseTitle.Top = 29;
                }
                else
                {
                    courseControl.CourseTitle.Top = 19;
                }

                //初始化控件值
                courseControl.CourseSource.Text = "非公开课";
                // EnterClassroom.Tag is the row's only link to its TeacherCourse. The edit and
                // delete handlers go from their label's Tag to the CourseControl, then read
                // EnterClassroom.Tag.
                courseControl.EnterClassroom.Tag = aTeacherCourseList;
                courseControl.Operate.Tag = courseControl;
                courseControl.CourseEdit.Tag = courseControl;
                courseControl.CourseDelete.Tag = courseControl;
                // The row panel's Tag holds its Operate panel, not the CourseControl.
                courseControl.Course.Tag = courseControl.Operate;

                //为控件添加事件
                courseControl.EnterClassroom.Click += EnterClassroom_Click;
                // The handlers attach to controls created fresh by this call, so rebuilding the
                // list never subscribes twice.
                courseControl.Course.Click += Course_Click;
                courseControl.CourseEdit.Click += CourseEdit_Click;
                courseControl.CourseDelete.Click += CourseDelete_Click;
                courseControl.CoursePic.BackgroundImage = aTeacherCourseList.CourseImage;
                courseControl.CourseTitle.Text = aTeacherCourseList.Name;
                // When NoLessons is set, the start time is replaced by text. The check below
                // compares against that same literal, so the two strings must stay identical.
                courseControl.CourseStartTime.Text = aTeacherCourseList.NoLessons ? "未设置课时" : aTeacherCourseList.StartTime.ToString("yyyy-MM-dd HH:mm");
                if (courseControl.CourseStartTime.Text == "未设置课时")
                {
                    // Moves the text to 556, the same Left as the header's lbStartTime column.
                    courseControl.CourseStartTime.Left = 556;
                }
                // Public courses turn the edit label into "上传课件" and hide delete. CourseEdit_Click
                // sends IsWebSite courses to CourseWare instead of the edit form.
                if (aTeacherCourseList.IsWebSite)
                {
                    courseControl.CourseSource.Text = "公开课";
                    courseControl.CourseSource.Left = 411;
                    courseControl.CourseEdit.Text = "上传课件";
                    courseControl.CourseEdit.Left = 5;
                    courseControl.CourseEdit.Top = 38;
                    courseControl.CourseDelete.Visible = false;
                }
                // The state is chosen in priority order. NoLessons wins over an open room and
                // greys the row. Removing the click and hover handlers means the row cannot be
                // entered. Removing a handler that was never attached does nothing.
                if (aTeacherCourseList.NoLessons)
                {
                    courseControl.CourseState.Text = "已无课";
                    courseControl.CourseState.ForeColor = Color.FromArgb(162, 162, 162);
                    courseControl.EnterClassroom.ForeColor = Color.FromArgb(162, 162, 162);
                    courseControl.EnterClassroom.Click -= this.EnterClassroom_Click;
                    courseControl.EnterClassroom.MouseEnter -= UtilCourseList.Label_MouseEnter;
                    courseControl.EnterClassroom.MouseLeave -= UtilCourseList.Label_MouseLeave;
                }
                else if (aTeacherCourseList.RoomId != 0 && DateTime.Now <= aTeacherCourseList.EndTime)
                {
                    courseControl.CourseState.Text = "上课中";
                    courseControl.CourseState.ForeColor = Color.FromArgb(248, 119, 25);
                }
                else
                {
                    courseControl.CourseState.Text = "未开课";
                    courseControl.CourseState.ForeColor = Color.FromArgb(162, 162, 162);
                }
                top += 100;
            }
            // Recomputed after all rows exist, so the slider reflects the new content height.
            LoadScrollBar();
        }

        /// <summary>
        /// 设置滚动条
        /// </summary>
        private void LoadScrollBar()
        {
            // Heights are read as double so that SbrScale below is a real ratio and not an integer
            // division.
            ScrollBaH = PanelScrollBar.Height;
            PanelShowH = PanelShow.Height;
            PanelLayoutH = pnlCourseList.Height;
            PanelLayoutDRH = pnlCourseList.DisplayRectangle.Height;

            // SbrScale is the visible height over the total content height. With the panel at 484
            // and content at 800, the scale is 0.605 and the slider is floor(484 × 0.605) = 292.
            SbrScale = PanelLayoutH / PanelLayoutDRH;
            SBrHeight = Math.Floor(ScrollBaH * SbrScale);

            // The slider is capped at the track height minus 100. With a 484 track the cap is 384,
            // which also applies when everything fits and the scale is 1.
            if (SBrHeight > ScrollBaH - 100)
            {
                SBrHeight = ScrollBaH - 100;
            }
            this.PanelScrollBar.SliderHeight = (int)SBrHeight;
            // Visibility is decided by row count, not measured overflow. Four rows at 100 px each
            // take 400 px, which fits the 484 px list panel.
            if (this._courseControlList.Count <= 4)
            {
                this.PanelScrollBar.Visible = false;
            }
            else
                this.PanelScrollBar.Visible = true;
        }

        /// <summary>
        /// 清除页面内所有课程
        /// </summary>
        public void ClearAllCourse()
        {
            if (_courseControlList == null)
            {
                return;
            }
            for (int i = 0; i < _courseControlList.Count; i++)
            {
                // Detaches the row panel from PanelShow before its parts are released.
                _courseControlList[i].Course.Parent = null;
                //释放课程组合控件
                ReleaseCourseControl(_courseControlList[i]);
            }
            // Both lists are emptied. _teacherCourseList is the reference handed to SetCourse, so
            // the caller's list is emptied as well.
            _courseControlList.Clear();
            _teacherCourseList.Clear();
        }

        /// <summary>
        /// 释放课程组合控件
        /// </summary>
        /// <param name="coursecontrol"></param>
        private void ReleaseCourseControl(CourseControl coursecontrol)
        {
            // Takes each of the row's ten parts out of the form's own control collection. Removing
            // a control that is not in the collection does nothing.
            this.Controls.Remove(coursecontrol.Course);        //课程
            this.Controls.Remove(coursecontrol.CourseDelete);  //删除
            this.Controls.Remove(coursecontrol.CourseEdit);    //编辑
            this.Controls.Remove(coursecontrol.CourseOperation);//播放按钮
            this.Controls.Remove(coursecontrol.CoursePic);     //大图标
            this.Controls.Remove(coursecontrol.CourseStartTime); //开课日期
            this.Controls.Remove(coursecontrol.CourseState);  //课程状态
            this.Controls.Remove(coursecontrol.CourseTitle);   //课程名称
            this.Controls.Remove(coursecontrol.EnterClassroom); //进入课题
            this.Controls.Remove(coursecontrol.Operate);  //操作

            // After disposal the CourseControl cannot be used again. Callers must also drop it
            // from _courseControlList, as ClearAllCourse and CourseDelete_Click do.
            coursecontrol.Course.Dispose();
            coursecontrol.Operate.Dispose();
            coursecontrol.CoursePic.Dispose();
            coursecontrol.CourseTitle.Dispose();
            coursecontrol.CourseStartTime.Dispose();
            coursecontrol.CourseState.Dispose();
            coursecontrol.CourseOperation.Dispose();
            coursecontrol.EnterClassroom.Dispose();
            coursecontrol.CourseEdit.Dispose();
            coursecontrol.CourseDelete.Dispose();
        }

        /// <summary>
        /// 从数据库删除老师课程
        /// </summary>
        /// <returns></returns>
        private bool DeleteTeacherCourse()
        {
            try
            {
                // The flag is reset on entry. If CancelWebRequest sets it during the call, the
                // exception that follows is swallowed and the method falls through to return true.
                // The dialog's Abort result then stops the caller.
                this._webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();
                // Reads the TeacherCourse that CourseDelete_Click stored before showing the
                // dialog.
                Result rest = ms.DeleteTeacherCourse(0, _webRequest.TeacherCourse.TeacherCourseId);

                // When WebUtility.Check rejects the result, the worker returns false. The dialog
                // then closes with No, and the caller shows _webRequest.ErrorPrompt.
                if (!WebUtility.Check(this._webRequest, rest.IsSuccess, rest.IsCurrentVersion, rest.ErrorPrompt))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (this._webRequest.IsAbort == false)
                {
                    // Only failures the user did not cancel are reported. The exception message
                    // becomes the text the caller shows.
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }

            return true;
        }
       
        /// <summary>
        /// 事件：  课程删除
        /// </summary>
        private void CourseDelete_Click(object sender, EventArgs e)
        {
            // The user confirms first. Cancel leaves both the server and the list untouched.
            DialogResult dr = MessageBox.Show("是否删除？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr != DialogResult.OK) return;

            // The sender is the row's CourseDelete label, whose Tag was set to its CourseControl
            // in SetCourse.
            Label l = (Label)sender;
            CourseControl courseControl = (CourseControl)l.Tag;
            TeacherCourse teacherCourse = (TeacherCourse)courseControl.EnterClassroom.Tag;
            // Must be set before the dialog opens, because DeleteTeacherCourse reads it from
            // _webRequest.
            this._webRequest.TeacherCourse = teacherCourse;

            UI.Common.FrmWebRequest frmWebRequest = new UI.Common.FrmWebRequest();
            frmWebRequest.SetEven(DeleteTeacherCourse, CancelWebRequest);

            // Abort means the user cancelled, so nothing happens. No means the worker failed, so
            // the stored error is shown. Any other result goes on to remove the row locally.
            switch (frmWebRequest.ShowDialog())
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
            }

            // The index is captured before removal. Every row after it then moves up by one slot.
            // Deleting index 1 of four rows moves the rows at 200 and 300 to 100 and 200.
            int index = this._courseControlList.IndexOf(courseControl);

            ReleaseCourseControl(courseControl);
            this._courseControlList.Remove(courseControl);

            for (int i = index; i < this._courseControlList.Count; i++)
            {
                this._courseControlList[i].Course.Parent = this.PanelShow;
                this._courseControlList[i].Course.Top -= 100;
            }
            // Removes the course from the shared list. When the last one goes, the placeholder is
            // shown.
            this._teacherCourseList.Remove(teacherCourse);

            if (this._teacherCourseList.Count == 0)
            {
                this.DisplayNoCourse();
            }

            LoadScrollBar();
        }


        /// <summary>
        /// 事件：  课程标题点击
        /// </summary>
        private void Course_Click(object sender, EventArgs e)
        {
            // Clicking a row's main panel closes every open Operate panel, including this row's
            // own.
            foreach (var item in _courseControlList)
			{
                if (item.Operate.Visible)
			    {
			        item.Operate.Visible = false;  
			    }
            }   
        }

        /// <summary>
        /// 打开课程编辑窗体
        /// </summary>
        private void CourseEdit(Label label, CourseControl courseControl)
        {
            // GetTeacherCourse reads _webRequest.TeacherCourse, which CourseEdit_Click set before
            // calling here.
            UI.Common.FrmWebRequest frmWebRequest = new UI.Common.FrmWebRequest();
            frmWebRequest.SetEven(this.GetTeacherCourse, CancelWebRequest);   //打开编辑窗口时，设置网络连接
            switch (frmWebRequest.ShowDialog())
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
            }

            courseControl.Operate.Visible = false;

            FrmCourseEdit frmCourseEdit = new FrmCourseEdit();
            // The form gets the course detail and the four option lists that GetTeacherCourse just
            // stored.
            frmCourseEdit.InitData(this._webRequest.TeacherCourseResult, this._webRequest.TeacherCourse.CourseImage, this._webRequest.TeachingLanguageList,
                this._webRequest.CourseNatureList, this._webRequest.GradeList, this._webRequest.CourseList);

            if (frmCourseEdit.ShowDialog() == DialogResult.OK)   //点击确定按钮后的事件，当窗体关闭时，设置课程信息
            {
                Boolean ifdel;
                TeacherCourse teacherCourse = frmCourseEdit.GetTeacherCourse(out ifdel);
                // Only Name, Content and CourseImage are copied. This TeacherCourse is the same
                // object held in EnterClassroom.Tag, so later clicks on the row see the new
                // values.
                this._webRequest.TeacherCourse.Name = teacherCourse.Name;
                this._webRequest.TeacherCourse.Content = teacherCourse.Content;
                this._webRequest.TeacherCourse.CourseImage = teacherCourse.CourseImage;
                // The label's parent is the row's Operate panel, whose Tag is the CourseControl.
                // This reaches the same row that was passed in.
                Panel operate = (Panel)label.Parent;
                CourseControl control = (CourseControl)operate.Tag;

                //更新UI
                control.CoursePic.BackgroundImage = this._webRequest.TeacherCourse.CourseImage;
                control.CourseTitle.Text = this._webRequest.TeacherCourse.Name;
            }
            // ShowDialog does not dispose the form when it closes, so it is disposed here.
            frmCourseEdit.Dispose();
        }

        /// <summary>  
        /// 根据互动课的课程编号获取互动课课件列表
        /// </summary>
        private bool GetCoursewareByWebSiteId()
        {
            User user = PubUtility.USER;
            try
            {
                this._webRequest.IsAbort = false;
                //调用接口获取
                MyWebService ms = new MyWebService();
                // The course's WebSitId selects the courseware. The returned TeacherCourseId and
                // CoursewareList are kept for CourseWare to pass on.
                MultCoursewareResult result = ms.GetCoursewareByWebSiteId(0, user.UserId, this._webRequest.TeacherCourse.WebSitId);
                if (!WebUtility.Check(this._webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }

                this._webRequest.TeacherCourseId = result.TeacherCourseId;
                this._webRequest.CoursewareList = result.CoursewareList;
            }
            catch (Exception ex)
            {
                if (this._webRequest.IsAbort == false)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }

            return true;
        }

        //打开课件编辑窗体  新建
        private void CourseWare(CourseControl courseControl)
        {
            UI.Common.FrmWebRequest frmWebRequest = new UI.Common.FrmWebRequest();
            frmWebRequest.SetEven(this.GetCoursewareByWebSiteId, CancelWebRequest);   //打开编辑窗口时，设置网络连接
            switch (frmWebRequest.ShowDialog())
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
            }

            courseControl.Operate.Visible = false;
            // Both values come from GetCoursewareByWebSiteId and are valid only after the dialog
            // returned neither Abort nor No.
            FrmCourseWare frmCourseWare = new FrmCourseWare(this._webRequest.TeacherCourseId, this._webRequest.CoursewareList);
            frmCourseWare.ShowDialog();
            frmCourseWare.Dispose();
        }
      
        /// <summary>
        /// 事件：编辑课程
        /// </summary>
        private void CourseEdit_Click(object sender, EventArgs e)
        {
            // The sender's Tag is the CourseControl, and its EnterClassroom.Tag gives the course
            // the workers will read.
            Label l = (Label)sender;
            CourseControl courseControl = (CourseControl)l.Tag;
            this._webRequest.TeacherCourse = (TeacherCourse)courseControl.EnterClassroom.Tag;
            if (this._webRequest.TeacherCourse.IsWebSite)
            {
                this.CourseWare(courseControl);
            }
            else
            {
                CourseEdit(l, courseControl);
            }           
        }

        /// <summary>
        /// 进入课堂
        /// </summary>
        private void EnterClassroom_Click(object sender, EventArgs e)
        {
            Label l = (Label)sender;

            // A row without a TeacherCourse in its Tag is ignored.
            if (l.Tag == null)
            {
                return;
            }
            TeacherCourse teacherCourse = (TeacherCourse)l.Tag;
            //离开始上课还有10-60分钟进入时，提示
            TimeSpan startTime = teacherCourse.StartTime - DateTime.Now;
            if (startTime.TotalMinutes >= 60)
            {
                MessageBox.Show("距离上课时间超过60分钟，你还不能进入课堂");
                return;
            }
            else if (startTime.TotalMinutes >= 10)
            {
                DialogResult drReslut = MessageBox.Show(string.Format("离上课时间还有 {0} 分钟，是否确定提前上课?",(int)startTime.TotalMinutes), string.Empty, MessageBoxButtons.OKCancel);
                if (drReslut == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The wait cursor covers building the classroom form and the device check. Each early
            // return below restores the default cursor.
            this.Cursor = Cursors.WaitCursor;

            ConfigUtility.ConfigData data = new ConfigUtility.ConfigData();
            _user = PubUtility.USER;

            FrmClassroom frm = null;
            FrmMidClassroom frmMid = null;
            FrmMinClassroom frmMin = null;

            ConfigUtility.ResolutionType resolutionType = new ConfigUtility.ResolutionType();
            // A screen height of 1080 or more picks the full-screen classroom, 900 to 1079 the
            // middle one, and anything lower the small one. A 1024-high screen gives Middle.
            if (Screen.PrimaryScreen.Bounds.Height >= 1080)
                resolutionType = ConfigUtility.ResolutionType.Height;
            else
                resolutionType = Screen.PrimaryScreen.Bounds.Height >= 900 ? ConfigUtility.ResolutionType.Middle : ConfigUtility.ResolutionType.Low;
            // Each branch builds its classroom form before checking camera and video setup. If the
            // check fails, that form's ReleaseAnyChat is called before returning. On success, data
            // holds the settings from the out parameter.
            switch (resolutionType)
            {
                case ConfigUtility.ResolutionType.Height:
                    frm = new FrmClassroom();
                    if (ConfigUtility.IsSetupCamerasAndVideoQuality(out data) == false)
                    {
                        frm.ReleaseAnyChat();
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return;
                    }
                      

                    break;
                case ConfigUtility.ResolutionType.Middle:
                    frmMid = new FrmMidClassroom();
                    if (ConfigUtility.IsSetupCamerasAndVideoQuality(out data) == false)
                    {
                        frmMid.ReleaseAnyChat();
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return;
                    }


                    break;
                case ConfigUtility.ResolutionType.Low:
                    frmMin = new FrmMinClassroom();
                    if (ConfigUtility.IsSetupCamerasAndVideoQuality(out data) == false)
                    {
                        frmMin.ReleaseAnyChat();
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return;
                    }


                    break;
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // Stored for TeacherGetCourseRoomId, which reads the course's LessonsId,
            // ConfigData.VideoQuality, ResolutionType and the matching form.
            this._webRequest.TeacherCourse = teacherCourse;
            this._webRequest.ResolutionType = resolutionType;
            this._webRequest.ConfigData = data;
            this._webRequest.Frm = frm;
            this._webRequest.FrmMid = frmMid;
            this._webRequest.FrmMin = frmMin;

            UI.Common.FrmWebRequest frmWebRequest = new UI.Common.FrmWebRequest();
            frmWebRequest.SetEven(this.TeacherGetCourseRoomId, CancelWebRequest);
            // dr is the worker's result. drs stays None unless the classroom form is actually
            // shown.
            DialogResult dr = frmWebRequest.ShowDialog();
             DialogResult drs = DialogResult.None;

            // On OK the classroom is shown modally. For any other result, including Abort, the
            // form's ReleaseAnyChat is called instead.
            switch (this._webRequest.ResolutionType)
            {
                case ConfigUtility.ResolutionType.Height:
                    if (dr == DialogResult.OK)
                    {
                        drs = this._webRequest.Frm.ShowDialog();
                    }
                    else
                    {
                        this._webRequest.Frm.ReleaseAnyChat();
                    }

                    break;
                case ConfigUtility.ResolutionType.Middle:
                    if (dr == DialogResult.OK)
                    {
                        drs = this._webRequest.FrmMid.ShowDialog();
                    }
                    else
                    {
                        this._webRequest.FrmMid.ReleaseAnyChat();
                    }

                    break;
                case ConfigUtility.ResolutionType.Low:
                    if (dr == DialogResult.OK)
                    {
                        drs = this._webRequest.FrmMin.ShowDialog();
                    }
                    else
                    {
                        this._webRequest.FrmMin.ReleaseAnyChat();
                    }

                    break;
            }

            // A classroom that closes with No makes the main form reload the full course list, the
            // same path as the refresh label.
            if (drs == DialogResult.No)
            {
                this._mainForm.btnAllCourse_Click(null, null);
            } 

            // The error is shown only after the classroom form has been released.
            if (dr == DialogResult.No)
            {
                MessageBox.Show(this._webRequest.ErrorPrompt);
            }
        }

        /// <summary> 
        /// 取消网络请求
        /// </summary> 
        private void CancelWebRequest()
        {
            // The workers' catch blocks read this flag to tell a user cancel from a real failure.
            this._webRequest.IsAbort = true;
        }


        /// <summary> 
        /// 老师获取课程有个课堂编号
        /// </summary> 
        private bool TeacherGetCourseRoomId()
        {
            try
            {
                this._webRequest.IsAbort = false;
                User user = PubUtility.USER;
                MyWebService ms = new MyWebService();

                UserOnRoomInfo userOnRoomInfo = new UserOnRoomInfo();
                // The teacher joins as Administrator, with the video quality chosen during the
                // device check.
                userOnRoomInfo.LessonsId = this._webRequest.TeacherCourse.LessonsId;
                userOnRoomInfo.UserId = user.UserId;
                userOnRoomInfo.OnRoomType = OnRoomType.Administrator;
                userOnRoomInfo.VideoQuality = this._webRequest.ConfigData.VideoQuality;
                TeacherCourseRoomResult trsult = ms.TeacherGetCourseRoomId(0, userOnRoomInfo);

                if (!WebUtility.Check(this._webRequest, trsult.IsSuccess, trsult.IsCurrentVersion, trsult.ErrorPrompt))
                {
                    return false;
                }

                // The room ids are written into the row's own TeacherCourse object, whose RoomId
                // SetCourse uses to show "上课中".
                _webRequest.TeacherCourse.RoomId = trsult.RoomId;
                _webRequest.TeacherCourse.UserOnRoomId = trsult.UserOnRoomId;

                // Control.Invoke needs a delegate type, so the lambda is wrapped in Method. Invoke
                // runs it on this form's thread, where the classroom form is logged in before
                // EnterClassroom_Click shows it.
                this.Invoke(new Method(() =>
                    {

                        switch (_webRequest.ResolutionType)
                        {
                            case ConfigUtility.ResolutionType.Height:
                                _webRequest.Frm.Login(user.UserId, user.Name, UserType.Teacher, _webRequest.TeacherCourse, _webRequest.ConfigData);

                                break;
                            case ConfigUtility.ResolutionType.Middle:
                                _webRequest.FrmMid.Login(user.UserId, user.Name, UserType.Teacher, _webRequest.TeacherCourse, _webRequest.ConfigData);

                                break;
                            case ConfigUtility.ResolutionType.Low:
                                _webRequest.FrmMin.Login(user.UserId, user.Name, UserType.Teacher, _webRequest.TeacherCourse, _webRequest.ConfigData);

                                break;
                        }
                    } ));
            }
            catch (Exception ex)
            {
                if (this._webRequest.IsAbort == false)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }
       
        /// <summary> 
        /// 老师获取课程配置信息
        /// </summary> 
        private bool GetTeacherCourse()
        {
            try
            {
                this._webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();

                //获得课程信息.
                TeacherCourseResult trsult = ms.GetTeacherCourseById(0, this._webRequest.TeacherCourse.TeacherCourseId);
                if (!WebUtility.Check(this._webRequest, trsult.IsSuccess, trsult.IsCurrentVersion, trsult.ErrorPrompt))
                {
                    return false;
                }
                this._webRequest.TeacherCourseResult = trsult;

                // The teaching languages, course natures and grades are fetched on the same
                // service object after the course detail passes the check.
                TeachingLanguage[] teachingLanguages = ms.GetTeachingLanguageList();
                CourseNature[] courseNatures = ms.GetCoureNatureList();
                this._webRequest.GradeList = WebUtility.GetGradeList(ms);

                int gradeId;
                // A GradeId of 0 falls back to the first grade in GradeList, and that grade's
                // subjects are loaded. An empty GradeList throws inside the try block and is
                // reported through ErrorPrompt.
                if (this._webRequest.TeacherCourseResult.TeacherCourse.GradeId != 0)
                {
                    gradeId = this._webRequest.TeacherCourseResult.TeacherCourse.GradeId;
                }
                else
                {
                    gradeId = this._webRequest.GradeList[0].Value;
                }
                this._webRequest.CourseList = WebUtility.GetCourseListByGradeId(ms, gradeId);

                List<ComboBoxItem> teachingList, courseList;
                // The local courseList here holds the course-nature items, which are stored in
                // CourseNatureList.
                WebUtility.ConvertTeachingLanguageAndCoureNatureToItem(teachingLanguages, courseNatures, out teachingList, out courseList);

                this._webRequest.TeachingLanguageList = teachingList;
                this._webRequest.CourseNatureList = courseList;
            }
            catch (Exception ex)
            {
                if (this._webRequest.IsAbort == false)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary> 
        /// 教师添加课程
        /// </summary> 
        private bool AddTeacherCourse()
        {
            try
            {
                this._webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();

                // The server creates the course for the current user and returns its id, which is
                // kept for the main form's AddCourse.
                IdResult rest = ms.AddTempTeacherCourse(0, PubUtility.USER.UserId);

                if (!WebUtility.Check(_webRequest, rest.IsSuccess, rest.IsCurrentVersion, rest.ErrorPrompt))
                {
                    return false;
                }

                this._webRequest.TeacherCourseId = rest.Id;
            }
            catch (Exception ex)
            {
                if (this._webRequest.IsAbort == false)
                {
                    this._webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 添加课程
        /// </summary>
        private void lbAddCourse_Click(object sender, EventArgs e)
        {
            UI.Common.FrmWebRequest frmWebRequest = new UI.Common.FrmWebRequest();
            frmWebRequest.SetEven(this.AddTeacherCourse, CancelWebRequest);
            switch (frmWebRequest.ShowDialog())
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
            }

            // This form is detached from its parent before the main form opens the add-course
            // view. The four lists passed along are assigned only in GetTeacherCourse, so they
            // hold that method's last results, or null if it never ran.
            this.Parent = null;
            this._mainForm.AddCourse(this._webRequest.TeacherCourseId, this._webRequest.TeachingLanguageList, this._webRequest.CourseNatureList, this._webRequest.GradeList, this._webRequest.CourseList);
        }
        #endregion

        #region 事件：滚动条响应函数
        /// <summary>
        /// 滚动条滚动触发事件
        /// </summary>
        private void PanelScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The bar's Value is mapped to a pixel offset as Value × (content height − visible
            // height) / 100. With content 800 and visible 484, Value 50 gives floor(158) = 158.
            pnlCourseList.AutoScrollPosition = new Point(0, (int)Math.Floor(PanelScrollBar.Value * ((PanelLayoutDRH - PanelLayoutH) / 100)));
            LoadScrollBar();
        }
        #endregion

        /// <summary>
        /// 进入编辑状态，输入框字体变为浅灰色
        /// </summary>

        private void textBox1_Enter(object sender, EventArgs e)
        {
            TextBox tbSearch = (TextBox)sender;
            // The box is cleared only while it shows the hint, so text the user typed survives
            // focus changes. Clearing it raises TextChanged with an empty search.
            if (!this.textboxHasText)
            {
                tbSearch.Text = "";
            }
            tbSearch.ForeColor = Color.LightGray;
        }

        /// <summary>
        /// 离开编辑状态，输入框为空时显示灰色提示文字
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            // Putting the hint text back also raises TextChanged. textboxHasText records whether
            // the box holds the user's own text.
            if (this.tbSearch.Text == "")
            {
                this.tbSearch.Text = "输入课程名称";
                this.tbSearch.ForeColor = Color.DimGray;
                this.textboxHasText = false;
            }
            else
            {
                this.textboxHasText = true;
            }
        }

        /// <summary>
        /// 满足搜索块的课程项弹出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            if (PanelShow.Controls == null)
            {
                return;
            }
            // A row matches only when its panel's Text, set to the course name in SetCourse,
            // equals the box's text exactly. Partial input scrolls nothing. If several rows match,
            // each is scrolled into view in turn and the last one ends up visible.
            foreach (Control control in PanelShow.Controls)
            {
                if (this.tbSearch.Text == control.Text)
                {
                    this.pnlCourseList.ScrollControlIntoView(control);
                }
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            // The list is rebuilt by the main form, not reloaded here.
            this._mainForm.btnAllCourse_Click(null, null);
        }

        /// <summary>
        /// 判断textbox中是否有文本
        /// </summary>
        private bool textboxHasText;

        #region 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.PanelScrollBar = new VscrollbarControl.VscrollbarControl();
            this.pnlCourseTitle = new System.Windows.Forms.Panel();
            this.lbSource = new System.Windows.Forms.Label();
            this.lbEnter = new System.Windows.Forms.Label();
            this.lbOperate = new System.Windows.Forms.Label();
            this.lbCourseState = new System.Windows.Forms.Label();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pnlCourseList = new System.Windows.Forms.Panel();
            this.PanelShow = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lbStartTime = new System.Windows.Forms.Label();
            this.lbAddCourse = new System.Windows.Forms.Label();
            this.lbRefresh = new System.Windows.Forms.Label();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.lbCalendar = new System.Windows.Forms.Label();
            this.lbDate = new System.Windows.Forms.Label();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.lbSearch = new System.Windows.Forms.Label();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.pnlCourseTitle.SuspendLayout();
            this.pnlCourseList.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PanelScrollBar);
            this.panel1.Controls.Add(this.pnlCourseTitle);
            this.panel1.Controls.Add(this.pnlCourseList);
            this.panel1.Controls.Add(this.pnlTitle);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1096, 599);
            this.panel1.TabIndex = 0;
            // 
            // PanelScrollBar
            // 
            this.PanelScrollBar.BottomColor = System.Drawing.Color.FromArgb(51, 51, 59);
            this.PanelScrollBar.Location = new System.Drawing.Point(1075, 112);
            this.PanelScrollBar.MouseDownSliderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.PanelScrollBar.MouseOverSliderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.PanelScrollBar.Name = "PanelScrollBar";
            this.PanelScrollBar.Size = new System.Drawing.Size(21, 484);
            this.PanelScrollBar.SliderColor = System.Drawing.Color.FromArgb(104, 104, 104);
            this.PanelScrollBar.SliderHeight = 100;
            this.PanelScrollBar.SliderWidthPercent = 0.5D;
            this.PanelScrollBar.SmallChange = 5;
            this.PanelScrollBar.TabIndex = 0;
            this.PanelScrollBar.Value = 0;
            this.PanelScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.PanelScrollBar_Scroll);
            // 
            // pnlCourseTitle
            // 
            this.pnlCourseTitle.BackColor = System.Drawing.Color.FromArgb(38, 40, 47);
            this.pnlCourseTitle.Controls.Add(this.lbSource);
            this.pnlCourseTitle.Controls.Add(this.lbEnter);
            this.pnlCourseTitle.Controls.Add(this.lbOperate);
            this.pnlCourseTitle.Controls.Add(this.lbCourseState);
            this.pnlCourseTitle.Controls.Add(this.lbStartTime);
            this.pnlCourseTitle.Controls.Add(this.lbTitle);
            this.pnlCourseTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.pnlCourseTitle.Location = new System.Drawing.Point(23, 65);
            this.pnlCourseTitle.Name = "pnlCourseTitle";
            this.pnlCourseTitle.Size = new System.Drawing.Size(1050, 47);
            this.pnlCourseTitle.TabIndex = 2;
            // 
            // lbSource
            // 
            this.lbSource.AutoSize = true;
            this.lbSource.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbSource.ForeColor = System.Drawing.Color.White;
            this.lbSource.Location = new System.Drawing.Point(404, 12);
            this.lbSource.Name = "lbSource";
            this.lbSource.Size = new System.Drawing.Size(65, 20);
            this.lbSource.TabIndex = 5;
            this.lbSource.Text = "课程性质";
            // 
            // lbEnter
            // 
            this.lbEnter.AutoSize = true;
            this.lbEnter.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbEnter.ForeColor = System.Drawing.Color.White;
            this.lbEnter.Location = new System.Drawing.Point(970, 12);
            this.lbEnter.Name = "lbEnter";
            this.lbEnter.Size = new System.Drawing.Size(37, 20);
            this.lbEnter.TabIndex = 4;
            this.lbEnter.Text = "进入";
            // 
            // lbOperate
            // 
            this.lbOperate.AutoSize = true;
            this.lbOperate.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbOperate.ForeColor = System.Drawing.Color.White;
            this.lbOperate.Location = new System.Drawing.Point(862, 12);
            this.lbOperate.Name = "lbOperate";
            this.lbOperate.Size = new System.Drawing.Size(37, 20);
            this.lbOperate.TabIndex = 3;
            this.lbOperate.Text = "操作";
            // 
            // lbCourseState
            // 
            this.lbCourseState.AutoSize = true;
            this.lbCourseState.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbCourseState.ForeColor = System.Drawing.Color.White;
            this.lbCourseState.Location = new System.Drawing.Point(727, 12);
            this.lbCourseState.Name = "lbCourseState";
            this.lbCourseState.Size = new System.Drawing.Size(65, 20);
            this.lbCourseState.TabIndex = 2;
            this.lbCourseState.Text = "课程状态";
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(31, 12);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(65, 20);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "课程列表";
            // 
            // pnlCourseList
            // 
            this.pnlCourseList.AutoScroll = true;
            this.pnlCourseList.Controls.Add(this.PanelShow);
            this.pnlCourseList.Location = new System.Drawing.Point(0, 112);
            this.pnlCourseList.Name = "pnlCourseList";
            this.pnlCourseList.Size = new System.Drawing.Size(1096, 484);
            this.pnlCourseList.TabIndex = 1;
            // 
            // PanelShow
            // 
            this.PanelShow.AutoSize = true;
            this.PanelShow.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.PanelShow.Location = new System.Drawing.Point(20, 1);
            this.PanelShow.Name = "PanelShow";
            this.PanelShow.Size = new System.Drawing.Size(1056, 483);
            this.PanelShow.TabIndex = 1;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lbAddCourse);
            this.pnlTitle.Controls.Add(this.lbRefresh);
            this.pnlTitle.Controls.Add(this.pnlDate);
            this.pnlTitle.Controls.Add(this.pnlSearch);
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(1096, 65);
            this.pnlTitle.TabIndex = 0;
            // 
            // lbStartTime
            // 
            this.lbStartTime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbStartTime.ForeColor = System.Drawing.Color.White;
            this.lbStartTime.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_down;
            this.lbStartTime.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lbStartTime.Location = new System.Drawing.Point(556, 12);
            this.lbStartTime.Name = "lbStartTime";
            this.lbStartTime.Size = new System.Drawing.Size(79, 20);
            this.lbStartTime.TabIndex = 1;
            this.lbStartTime.Text = "开课时间";
            // 
            // lbAddCourse
            // 
            this.lbAddCourse.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbAddCourse.ForeColor = System.Drawing.Color.FromArgb(248, 119, 25);
            this.lbAddCourse.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_BtnBorder;
            this.lbAddCourse.Location = new System.Drawing.Point(937, 13);
            this.lbAddCourse.Name = "lbAddCourse";
            this.lbAddCourse.Size = new System.Drawing.Size(138, 45);
            this.lbAddCourse.TabIndex = 3;
            this.lbAddCourse.Text = "创建课程";
            this.lbAddCourse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbAddCourse.Click += new System.EventHandler(this.lbAddCourse_Click);
            // 
            // lbRefresh
            // 
            this.lbRefresh.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbRefresh.ForeColor = System.Drawing.Color.White;
            this.lbRefresh.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_Refresh;
            this.lbRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbRefresh.Location = new System.Drawing.Point(809, 18);
            this.lbRefresh.Name = "lbRefresh";
            this.lbRefresh.Size = new System.Drawing.Size(113, 35);
            this.lbRefresh.TabIndex = 2;
            this.lbRefresh.Text = "刷新列表";
            this.lbRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            // 
            // pnlDate
            // 
            this.pnlDate.BackgroundImage = global::LanriLor.Properties.Resources.FrmCourseBrowse_Calendarframe;
            this.pnlDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlDate.Controls.Add(this.lbCalendar);
            this.pnlDate.Controls.Add(this.lbDate);
            this.pnlDate.Location = new System.Drawing.Point(503, 17);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(160, 41);
            this.pnlDate.TabIndex = 1;
            this.pnlDate.Visible = false;
            // 
            // lbCalendar
            // 
            this.lbCalendar.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_Calendar;
            this.lbCalendar.Location = new System.Drawing.Point(122, 6);
            this.lbCalendar.Name = "lbCalendar";
            this.lbCalendar.Size = new System.Drawing.Size(28, 27);
            this.lbCalendar.TabIndex = 1;
            this.lbCalendar.Click += new System.EventHandler(this.lbDate_Click);
            // 
            // lbDate
            // 
            this.lbDate.AutoSize = true;
            this.lbDate.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.lbDate.ForeColor = System.Drawing.Color.DimGray;
            this.lbDate.Location = new System.Drawing.Point(12, 10);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(37, 20);
            this.lbDate.TabIndex = 0;
            this.lbDate.Text = "全部";
            this.lbDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlSearch
            // 
            this.pnlSearch.BackgroundImage = global::LanriLor.Properties.Resources.FrmCourseBrowse_Searchframe;
            this.pnlSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlSearch.Controls.Add(this.lbSearch);
            this.pnlSearch.Controls.Add(this.tbSearch);
            this.pnlSearch.Location = new System.Drawing.Point(21, 17);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(255, 41);
            this.pnlSearch.TabIndex = 0;
            // 
            // lbSearch
            // 
            this.lbSearch.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.lbSearch.ForeColor = System.Drawing.Color.White;
            this.lbSearch.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_Search;
            this.lbSearch.Location = new System.Drawing.Point(230, 12);
            this.lbSearch.Name = "lbSearch";
            this.lbSearch.Size = new System.Drawing.Size(16, 16);
            this.lbSearch.TabIndex = 1;
            // 
            // tbSearch
            // 
            this.tbSearch.BackColor = System.Drawing.Color.FromArgb(51, 51, 59);
            this.tbSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbSearch.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.tbSearch.ForeColor = System.Drawing.Color.DimGray;
            this.tbSearch.Location = new System.Drawing.Point(5, 10);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(219, 19);
            this.tbSearch.TabIndex = 0;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.Enter += new System.EventHandler(this.textBox1_Enter);
            this.tbSearch.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // FrmCourse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(51, 51, 59);
            this.ClientSize = new System.Drawing.Size(1096, 599);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmCourse";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FrmCourse";
            this.panel1.ResumeLayout(false);
            this.pnlCourseTitle.ResumeLayout(false);
            this.pnlCourseTitle.PerformLayout();
            this.pnlCourseList.ResumeLayout(false);
            this.pnlCourseList.PerformLayout();
            this.pnlTitle.ResumeLayout(false);
            this.pnlDate.ResumeLayout(false);
            this.pnlDate.PerformLayout();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Panel pnlSearch;
        /// <summary>
        /// Search box that holds either the hint text or the user's query, as tracked by
        /// textboxHasText.
        /// </summary>
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Panel pnlDate;
        private System.Windows.Forms.Label lbSearch;
        private System.Windows.Forms.Label lbCalendar;
        private System.Windows.Forms.Label lbDate;
        /// <summary>
        /// This AutoScroll panel's Height and DisplayRectangle height drive both LoadScrollBar and
        /// the scroll offset in PanelScrollBar_Scroll.
        /// </summary>
        private System.Windows.Forms.Panel pnlCourseList;
        private System.Windows.Forms.Label lbAddCourse;
        private System.Windows.Forms.Label lbRefresh;
        private System.Windows.Forms.Panel pnlCourseTitle;
        private System.Windows.Forms.Label lbEnter;
        private System.Windows.Forms.Label lbOperate;
        private System.Windows.Forms.Label lbCourseState;
        private System.Windows.Forms.Label lbStartTime;
        private System.Windows.Forms.Label lbTitle;
        /// <summary>
        /// Custom vertical bar whose Scroll event moves pnlCourseList and whose SliderHeight
        /// LoadScrollBar resets.
        /// </summary>
        private VscrollbarControl.VscrollbarControl PanelScrollBar;
        /// <summary>
        /// TopDown, auto-sized flow panel that holds one panel per course row. Its Controls are
        /// searched by tbSearch_TextChanged.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel PanelShow;
        private System.Windows.Forms.Label lbSource;
    }
}
