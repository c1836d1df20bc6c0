/*
 * Hosts one page form at a time inside the panel plForm and switches between pages from the side
 * buttons and the head picture. _chooseButton records which page is open. OtherFormDispose uses it
 * to close and dispose that page before the next one is built. Group, homework-submit and
 * homework-result pages first fetch data through a modal FrmWebRequest dialog, which runs a fetch
 * method here with CancelWebRequest as its cancel hook. The fetched arrays are kept in the shared
 * _webRequest object and handed to the new page's constructor. Group add and edit subpages are
 * opened over the same panel by AddGroup and EditGroup, and the Cancel and Complete methods
 * dispose them and show the group page again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.Model;
namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 系统主界面
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// 要隐藏和显示的基本资料窗口
        /// </summary>
        UI.Common.FrmBaseData _frmBaseData;
        /// <summary>
        /// 要隐藏的学生管理窗口
        /// </summary>
        FrmManageStudent _frmManageStudent;
        /// <summary>
        /// 要隐藏和显示的组别账户窗口
        /// </summary>
        FrmManageGroup _frmManageGroup;
        /// <summary>
        /// 要隐藏的组别添加窗口
        /// </summary>
        FrmGroupAdd _frmGroupAdd;
        /// <summary>
        /// 要隐藏的组别编辑窗口
        /// </summary>
        FrmGroupEdit _frmGroupEdit;
        /// <summary>
        /// 要隐藏和显示的提交作业窗口
        /// </summary>
        FrmSubmitHomework _frmSubmitHomework;
        /// <summary>
        /// 要隐藏和显示的作品批改结果窗口
        /// </summary>
        FrmHomeworkResult _frmHomeworkResult;
        /// <summary>
        /// 选中菜单按钮
        /// </summary>
        ChooseButton _chooseButton = new ChooseButton();
        /// <summary>
        /// 页面
        /// </summary>
        private enum ChooseButton
        {
            /// <summary>
            /// The zero value must stay BaseData. _chooseButton starts as new ChooseButton(), which
            /// is 0, and that matches the base data page the constructor shows. The first
            /// OtherFormDispose therefore closes that page.
            /// </summary>
            BaseData = 0,
            ManageStudent = 1,
            ManageGroup = 2,
            SubmitHomework = 3,
            HomeworkResult = 4
        }
        /// <summary>
        /// Web请求器
        /// </summary>
        WebRequest _webRequest = new WebRequest();
        /// <summary>
        /// Web请求数据
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary>
            /// 培训组列表
            /// </summary>
            public WebReference.TrainingGroup[] TrainingGroupList;
            /// <summary>
            /// 学生列表
            /// </summary>
            public WebReference.User[] StudentList;
            /// <summary>
            /// 课程列表
            /// </summary>
            public WebReference.Course[] CourseList;
            /// <summary>
            /// 作业列表
            /// </summary>
            public WebReference.Homework[] HomeworkList;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public FrmMain()
        {
            // The designer's background image is replaced by the user's head image. The base data
            // page is then built and parented to plForm, so the form opens showing it, consistent
            // with _chooseButton's initial BaseData.
            InitializeComponent();
            pbBase.BackgroundImage = PubUtility.headImage;
            _frmBaseData = new UI.Common.FrmBaseData(null);
            ControlUtility.InitForm(_frmBaseData);
            _frmBaseData.Parent = plForm;
            _frmBaseData.Show();
        }
        /// <summary>
        /// 释放其他表单
        /// </summary>
        private void OtherFormDispose()
        {
            // The BaseData, ManageStudent, SubmitHomework and HomeworkResult cases dereference
            // their field without a null check. So _chooseButton must name a page that actually
            // exists when this runs. Each case nulls its field after Dispose so a disposed form is
            // not reused.
            switch (_chooseButton)
            {
                case ChooseButton.BaseData:   //基本资料
                    _frmBaseData.Close();
                    _frmBaseData.Dispose();
                    _frmBaseData = null;
                    break;
                case ChooseButton.ManageStudent:   //学生管理
                    _frmManageStudent.Close();
                    _frmManageStudent.Dispose();
                    _frmManageStudent = null;
                    break;
                case ChooseButton.ManageGroup:   //组别管理
                    // On the group page, the add and edit subpages may or may not be open, so each
                    // is checked for null. The subpages are disposed before the group page they
                    // sit beside.
                    if (_frmGroupAdd != null)
                    {
                        _frmGroupAdd.Close();
                        _frmGroupAdd.Dispose();
                        _frmGroupAdd = null;
                    }
                    if (_frmGroupEdit != null)
                    {
                        _frmGroupEdit.Close();
                        _frmGroupEdit.Dispose();
                        _frmGroupEdit = null;
                    }
                    if (_frmManageGroup != null)
                    {
                        _frmManageGroup.Close();
                        _frmManageGroup.Dispose();
                        _frmManageGroup = null;
                    }
                    break;
                case ChooseButton.SubmitHomework:  //提交作业
                    _frmSubmitHomework.Close();
                    _frmSubmitHomework.Dispose();
                    _frmSubmitHomework = null;
                    break;
                case ChooseButton.HomeworkResult: //作业批改结果
                    _frmHomeworkResult.Close();
                    _frmHomeworkResult.Dispose();
                    _frmHomeworkResult = null;
                    break;
            }
        }
        /// <summary>
        /// 打开基本资料窗口
        /// </summary>
        private void pbBase_Click(object sender, EventArgs e)
        {
            // Clicking the picture while the base data page is already open does nothing, so the
            // page is not rebuilt. The buttons have no such guard: clicking student management
            // twice disposes and recreates that page.
            if (_chooseButton == ChooseButton.BaseData)
            {
                return;
            }
            OtherFormDispose();
            //恢复其他按钮颜色
            btnManageStudent.BackColor = Color.FromArgb(44, 46, 52);
            btnManageGroup.BackColor = Color.FromArgb(44, 46, 52);
            btnSubmitHomework.BackColor = Color.FromArgb(44, 46, 52);

            _chooseButton = ChooseButton.BaseData;
            _frmBaseData = new UI.Common.FrmBaseData(null);
            ControlUtility.InitForm(_frmBaseData);
            _frmBaseData.Parent = plForm;
            _frmBaseData.Show();
        }
        /// <summary>
        /// 显示学生管理窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnManageStudent_Click(object sender, EventArgs e)
        {
            // Student management needs no web fetch, so the current page is disposed straight
            // away. TopLevel is set to false because WinForms refuses to parent a top-level form
            // inside another control.
            OtherFormDispose();
            _frmManageStudent = new FrmManageStudent();
            _frmManageStudent.TopLevel = false;
            ControlUtility.InitForm(_frmManageStudent);
            _frmManageStudent.Parent = plForm;
            _frmManageStudent.Show();
            // The page choice is recorded only after the page exists. This keeps the next
            // OtherFormDispose from finding a null field.
            _chooseButton = ChooseButton.ManageStudent;
        }
        /// <summary>
        /// 取消添加组
        /// </summary>
        public void AddGroupCancel()
        {
            // Valid only while the group page is active and the add subpage is open, since both
            // fields are used without null checks. Re-parenting to plForm and calling Show brings
            // the group page back into view.
            _frmGroupAdd.Close();
            _frmGroupAdd.Dispose();
            _frmGroupAdd = null;
            _frmManageGroup.Parent = plForm;
            _frmManageGroup.Show();
        }
        /// <summary>
        /// 取消修改组
        /// </summary>
        public void EditGroupCancel()
        {
            _frmGroupEdit.Close();
            _frmGroupEdit.Dispose();
            _frmGroupEdit = null;
            _frmManageGroup.Parent = plForm;
            _frmManageGroup.Show();
        }
        /// <summary>
        /// 添加组并完成
        /// </summary>
        /// <param name="groupName">组名</param>
        /// <param name="studentList">学生列表</param>
        public void AddGroupComplete(int trainingGroupId, string groupName, List<Student> studentList)
        {
            // The add subpage is disposed before its result reaches the group page.
            // FrmManageGroup.AddGroup receives the new group's id, name and students before the
            // page is shown again.
            _frmGroupAdd.Close();
            _frmGroupAdd.Dispose();
            _frmGroupAdd = null;
            _frmManageGroup.AddGroup(trainingGroupId, groupName, studentList);
            _frmManageGroup.Parent = plForm;
            _frmManageGroup.Show();
        }
        /// <summary>
        /// 修改组并完成
        /// </summary>
        /// <param name="groupName">组名</param>
        /// <param name="studentList">学生列表</param>
        public void EditGroupComplete(string groupName, List<Student> studentList)
        {
            // Same order as AddGroupComplete: the edit subpage is disposed, then the group page
            // gets the edited name and students and is shown again.
            _frmGroupEdit.Close();
            _frmGroupEdit.Dispose();
            _frmGroupEdit = null;
            _frmManageGroup.EditGroup(groupName, studentList);
            _frmManageGroup.Parent = plForm;
            _frmManageGroup.Show();
        }
        /// <summary>
        /// 添加组
        /// </summary>
        public void AddGroup()
        {
            // The subpage receives this form. AddGroupCancel and AddGroupComplete are the methods
            // here that close it and return to the group page.
            _frmGroupAdd = new FrmGroupAdd(this);
            _frmGroupAdd.TopLevel = false;
            ControlUtility.InitForm(_frmGroupAdd);
            _frmGroupAdd.Parent = plForm;
            _frmGroupAdd.Show();
        }
        /// <summary>
        /// 修改组
        /// </summary>
        public void EditGroup(int trainingGroupId, string trainingGroupName, BindingList<Student> _trainingStudnetList)
        {
            // The edit subpage is created with the chosen group's id, name and current student
            // list. EditGroupCancel and EditGroupComplete close it again.
            _frmGroupEdit = new FrmGroupEdit(this, trainingGroupId, trainingGroupName, _trainingStudnetList);
            _frmGroupEdit.TopLevel = false;
            ControlUtility.InitForm(_frmGroupEdit);
            _frmGroupEdit.Parent = plForm;
            _frmGroupEdit.Show();
        }
        /// <summary>
        /// Web取消请求
        /// </summary>
        private void CancelWebRequest()
        {
            // The fetch methods reset IsAbort to false when they start. When a cancelled request
            // then throws, their catch blocks see IsAbort true and leave ErrorPrompt alone, so no
            // error message is shown for a user cancel.
            _webRequest.IsAbort = true;
        }
        /// <summary>
        /// Web提交数据
        /// </summary>
        private bool GetTrainingGroup()
        {
            // Returns true only when the call returns without throwing and WebUtility.Check
            // accepts the result. On success both the group list and the student list replace the
            // previous ones in _webRequest. A thrown exception's message goes to ErrorPrompt
            // unless the request was cancelled.
            bool isSuccess = false;
            try
            {
                _webRequest.IsAbort = false;
                WebReference.MyWebService webService = new WebReference.MyWebService();
                WebReference.MultTrainingGroupResult result = webService.GetTrainingGroupByInstituteId(0, PubUtility.USER.UserId);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.TrainingGroupList = result.TrainingGroupList;
                _webRequest.StudentList = result.StudentList;
                isSuccess = true;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// 打开组别管理窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnManageGroup_Click(object sender, EventArgs e)
        {
            //通过提交数据得到组和学生列表
            UI.Common.FrmWebRequest frmWebRequest = new Common.FrmWebRequest();
            // The dialog runs GetTrainingGroup, with CancelWebRequest as the cancel hook. Abort
            // means the user cancelled and No means the fetch failed. Any other result falls
            // through and builds the page. On failure a message box appears only when ErrorPrompt
            // holds text.
            frmWebRequest.SetEven(GetTrainingGroup, CancelWebRequest);
            DialogResult result = frmWebRequest.ShowDialog();
            switch (result)
            {
                case DialogResult.Abort:    //用户取消
                    return;
                case DialogResult.No:  //请求失败
                    if (_webRequest.ErrorPrompt != null)
                    {
                        MessageBox.Show(_webRequest.ErrorPrompt);
                    }
                    return;
            }



            // The old page is disposed only after a successful fetch, so a failed or cancelled
            // request leaves the current page in place.
            OtherFormDispose();
            // The arrays come from the shared _webRequest fields, which the next fetch of any kind
            // may overwrite.
            _frmManageGroup = new FrmManageGroup(this, _webRequest.TrainingGroupList, _webRequest.StudentList);
            _frmManageGroup.TopLevel = false;
            ControlUtility.InitForm(_frmManageGroup);
            _frmManageGroup.Parent = plForm;
            _frmManageGroup.Show();
            _chooseButton = ChooseButton.ManageGroup;
        }
        /// <summary>
        /// Web提交数据
        /// </summary>
        private bool SubmitHomework()
        {
            bool isSuccess = false;
            try
            {
                _webRequest.IsAbort = false;
                WebReference.MyWebService webService = new WebReference.MyWebService();
                // Two calls run in sequence, and the course list is requested only after the group
                // list passes WebUtility.Check. If the second check fails, TrainingGroupList
                // already holds the new groups while CourseList still holds whatever an earlier
                // fetch left.
                WebReference.MultTrainingGroupResult result = webService.GetTrainingGroupByInstituteId(0, PubUtility.USER.UserId);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion,result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.TrainingGroupList = result.TrainingGroupList;
                WebReference.MultCourseResult result2 = webService.GetCourseList(0);
                if (!WebUtility.Check(_webRequest, result2.IsSuccess, result2.IsCurrentVersion, result2.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.CourseList = result2.CourseList;
                isSuccess = true;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// 显示提交作业窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmitHomework_Click(object sender, EventArgs e)
        {
            //通过提交数据得到组和课程列表
            UI.Common.FrmWebRequest frmWebRequest = new Common.FrmWebRequest();
            frmWebRequest.SetEven(SubmitHomework, CancelWebRequest);
            DialogResult result = frmWebRequest.ShowDialog();
            switch (result)
            {
                case DialogResult.Abort:    //用户取消
                    return;
                case DialogResult.No:  //请求失败
                    if (_webRequest.ErrorPrompt != null)
                    {
                        MessageBox.Show(_webRequest.ErrorPrompt);
                    }
                    return;
            }

            // As with the group page, the previous page is disposed only once both lists have
            // arrived.
            OtherFormDispose();
            _frmSubmitHomework = new FrmSubmitHomework(_webRequest.TrainingGroupList,_webRequest.CourseList);
            _frmSubmitHomework.TopLevel = false;
            ControlUtility.InitForm(_frmSubmitHomework);
            _frmSubmitHomework.Parent = plForm;
            _frmSubmitHomework.Show();
            _chooseButton = ChooseButton.SubmitHomework;
        }
        /// <summary>
        /// Web提交数据
        /// </summary>
        private bool GetCorrectHomework()
        {
            bool isSuccess = false;
            try
            {
                _webRequest.IsAbort = false;
                WebReference.MyWebService webService = new WebReference.MyWebService();
                // Fetches the homework list for the current user's id. The list is stored in
                // _webRequest only when WebUtility.Check accepts the result.
                WebReference.MultHomeworkResult result = webService.GetHomeworkListByInstituteId(0, PubUtility.USER.UserId);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.HomeworkList = result.HomeworkList;
                isSuccess = true;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// 显示作品批改结果窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHomeworkResult_Click(object sender, EventArgs e)
        {
            //通过提交数据得到作业列表
            UI.Common.FrmWebRequest frmWebRequest = new Common.FrmWebRequest();
            frmWebRequest.SetEven(GetCorrectHomework, CancelWebRequest);
            DialogResult result = frmWebRequest.ShowDialog();
            switch (result)
            {
                case DialogResult.Abort:    //用户取消
                    return;
                case DialogResult.No:  //请求失败
                    if (_webRequest.ErrorPrompt != null)
                    {
                        MessageBox.Show(_webRequest.ErrorPrompt);
                    }
                    return;
            }

            // Reached only on a successful fetch. The homework-result page is built from the list
            // just stored, and _chooseButton is then updated so the next switch disposes this
            // page.
            OtherFormDispose();
            _frmHomeworkResult = new FrmHomeworkResult(_webRequest.HomeworkList);
            _frmHomeworkResult.TopLevel = false;
            ControlUtility.InitForm(_frmHomeworkResult);
            _frmHomeworkResult.Parent = plForm;
            _frmHomeworkResult.Show();
            _chooseButton = ChooseButton.HomeworkResult;
        }
    }
}
