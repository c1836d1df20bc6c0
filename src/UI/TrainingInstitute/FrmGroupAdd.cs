/*
 * Add-group page over FrmGroupData. It starts with an empty name and no checked students. On a
 * successful save it passes the id the server assigned, together with the name and students, to
 * the main form.
 */
using System.Collections.Generic;
using LanriLor.Utility;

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
            this.Text = "添加组别";
        }

        /// <summary>
        /// Web：建立组别
        /// </summary>
        private bool AddTrainingGroupStudent()
        {
            // The call sends the Name and StudentIdList that the base class's confirm handler
            // wrote just before calling Save; on success, the returned Id is kept in
            // TrainingGroupId for Save to pass on.
            return WebRequestUtility.Call(_webRequest, ms => ms.AddTrainingGroupStudent(0, PubUtility.USER.UserId, _webRequest.Name, _webRequest.StudentIdList),
                r => _webRequest.TrainingGroupId = r.Id);
        }

        protected override void Save(string name, List<Student> studentList)
        {
            // On failure the main form is not told, so the page stays open with its inputs for
            // another try.
            if (!WebRequestUtility.Run(_webRequest, AddTrainingGroupStudent))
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
