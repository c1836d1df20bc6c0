using System;
using System.Collections.Generic;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 添加组别页：经 AddTrainingGroupStudent 建立组别，结束于 main.AddGroupComplete 或 main.AddGroupCancel。
    /// </summary>
    public class FrmGroupAdd : FrmGroupData
    {
        public FrmGroupAdd(FrmMain main)
            : base(main, string.Empty, null)
        {
            this.Name = "FrmGroupAdd";
            this.Text = "添加组别";
        }

        /// <summary>
        /// Web：建立组别
        /// </summary>
        private bool AddTrainingGroupStudent()
        {
            try
            {
                _webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();
                IdResult result = ms.AddTrainingGroupStudent(0, PubUtility.USER.UserId, _webRequest.Name, _webRequest.StudentIdList);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.TrainingGroupId = result.Id;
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
            if (!RunWebRequest(AddTrainingGroupStudent))
            {
                return;
            }
            _main.AddGroupComplete(_webRequest.TrainingGroupId, name, studentList);
        }

        protected override void Cancel()
        {
            _main.AddGroupCancel();
        }
    }
}
