/*
 * Edit page over FrmGroupData. It opens with the group's current name and students and keeps the
 * group id for the update call. On success it passes only the new name and students to the main
 * form, because the group keeps its id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LanriLor.Utility;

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
            this.Text = "修改组别";
        }

        /// <summary>
        /// Web：保存组别
        /// </summary>
        private bool UpdateTrainingGroupStudent()
        {
            // No result handler is given because only success matters; Name and StudentIdList were
            // written by the base class's confirm handler before Save ran.
            return WebRequestUtility.Call(_webRequest, ms => ms.UpdateTrainingGroupStudent(0, _trainingGroupId, _webRequest.Name, _webRequest.StudentIdList), null);
        }

        protected override void Save(string name, List<Student> studentList)
        {
            // If the update fails, the main form is not called and the page stays open for another
            // try.
            if (!WebRequestUtility.Run(_webRequest, UpdateTrainingGroupStudent))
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
