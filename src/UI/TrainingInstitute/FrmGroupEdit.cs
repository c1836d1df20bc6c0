using System;
using System.Collections.Generic;
using System.ComponentModel;
using LanriLor.WebReference;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 修改组别页：经 UpdateTrainingGroupStudent 保存组名与学生，结束于 main.EditGroupComplete 或 main.EditGroupCancel。
    /// </summary>
    public class FrmGroupEdit : FrmGroupData
    {
        /// <summary>
        /// 组别编号
        /// </summary>
        private int _trainingGroupId;

        public FrmGroupEdit(FrmMain main, int trainingGroupId, string trainingGroupName, BindingList<Student> trainingStudentList)
            : base(main, trainingGroupName, trainingStudentList)
        {
            _trainingGroupId = trainingGroupId;
            this.Name = "FrmGroupEdit";
            this.Text = "修改组别";
        }

        /// <summary>
        /// Web：保存组别
        /// </summary>
        private bool UpdateTrainingGroupStudent()
        {
            try
            {
                _webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();
                Result result = ms.UpdateTrainingGroupStudent(0, _trainingGroupId, _webRequest.Name, _webRequest.StudentIdList);
                if (!Utility.WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                }
                return false;
            }
            return true;
        }

        protected override void Save(string name, List<Student> studentList)
        {
            if (!RunWebRequest(UpdateTrainingGroupStudent))
            {
                return;
            }
            _main.EditGroupComplete(name, studentList);
        }

        protected override void Cancel()
        {
            _main.EditGroupCancel();
        }
    }
}
