/*
 * Keeps _trainingGroupList and the list box items in the same order, so a list box index picks its
 * group. Selecting a group rebuilds the grid's bound student list, taking names from
 * _studentNameList. The add and edit buttons detach this page and call the main form; the main
 * form later calls AddGroup or EditGroup with the saved data. Deleting needs a server call and
 * changes nothing locally if that call fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 组别管理页：左边为机构的组别，右边为选中组别的学生。添加、修改交给主窗体打开的
    /// 添加组别页、修改组别页，结果经 AddGroup / EditGroup 回到本页；删除经 DeleteTrainingGroup。
    /// </summary>
    public class FrmManageGroup : Form
    {
        /// <summary>
        /// Web请求数据
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary> 要删除的组别 </summary>
            public int TrainingGroupId;
        }

        private WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 主窗体
        /// </summary>
        private FrmMain _main;

        /// <summary>
        /// 组别
        /// </summary>
        private List<TrainingGroup> _trainingGroupList = new List<TrainingGroup>();

        /// <summary>
        /// 学生编号与姓名
        /// </summary>
        private Dictionary<int, string> _studentNameList = new Dictionary<int, string>();

        /// <summary>
        /// 选中组别的学生（表格数据）
        /// </summary>
        private BindingList<Student> _trainingStudentList = new BindingList<Student>();

        private Label lbGroupTitle;
        private ListBox lbGroup;
        private Label lbStudentTitle;
        private DataGridView dgStudent;
        private BindingSource bsStudent;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;

        public FrmManageGroup(FrmMain main, TrainingGroup[] trainingGroupList, WebReference.User[] studentList)
        {
            this.InitializeComponent();
            _main = main;
            // The indexer overwrites, so a repeated user id keeps the last name.
            foreach (WebReference.User user in studentList)
            {
                _studentNameList[user.UserId] = user.Name;
            }
            // The grid is bound once to _trainingStudentList, and ShowStudent refills that same
            // list, so the grid follows it.
            InstituteControls.BindGrid(dgStudent, bsStudent, _trainingStudentList, "StudentId=学生编号", "Name=学生姓名");
            foreach (TrainingGroup trainingGroup in trainingGroupList)
            {
                AppendGroup(trainingGroup);
            }
            // Changing the selection from none to 0 raises SelectedIndexChanged, which shows the
            // first group's students.
            if (lbGroup.Items.Count > 0)
            {
                lbGroup.SelectedIndex = 0;
            }
            // Called directly because, with no groups, no selection event runs to set the buttons.
            SetButtonState();
        }

        /// <summary>
        /// 添加组完成后加入新组别并选中
        /// </summary>
        public void AddGroup(int trainingGroupId, string groupName, List<Student> studentList)
        {
            // The group object is built locally from the id the add page returned, so the list is
            // not fetched again.
            TrainingGroup trainingGroup = new TrainingGroup();
            trainingGroup.TrainingGroupId = trainingGroupId;
            SetGroup(trainingGroup, groupName, studentList);
            AppendGroup(trainingGroup);
            // The new last index always differs from the current selection, so the selection event
            // shows the new group's students.
            lbGroup.SelectedIndex = lbGroup.Items.Count - 1;
            SetButtonState();
        }

        /// <summary>
        /// 修改组完成后更新选中的组别
        /// </summary>
        public void EditGroup(string groupName, List<Student> studentList)
        {
            // EditGroup relies on the selection left by btnEdit_Click, which the edit page does
            // not change.
            int index = lbGroup.SelectedIndex;
            TrainingGroup trainingGroup = _trainingGroupList[index];
            SetGroup(trainingGroup, groupName, studentList);
            lbGroup.Items[index] = new ComboBoxItem(trainingGroup.TrainingGroupId, groupName);
            lbGroup.SelectedIndex = index;
            // The grid is refreshed directly because reselecting the same index may not raise the
            // selection event.
            ShowStudent(trainingGroup);
        }

        /// <summary>
        /// 组别的名称与学生
        /// </summary>
        private void SetGroup(TrainingGroup trainingGroup, string groupName, List<Student> studentList)
        {
            trainingGroup.Name = groupName;
            List<int> studentIdList = new List<int>();
            foreach (Student student in studentList)
            {
                studentIdList.Add(student.StudentId);
                // Names from the add or edit page go into the lookup, so students missing from the
                // constructor's list still show a name.
                _studentNameList[student.StudentId] = student.Name;
            }
            trainingGroup.StudentIdList = studentIdList.ToArray();
        }

        private void AppendGroup(TrainingGroup trainingGroup)
        {
            _trainingGroupList.Add(trainingGroup);
            // List box items show the group name and carry the id, while _trainingGroupList holds
            // the full group at the same index.
            lbGroup.Items.Add(new ComboBoxItem(trainingGroup.TrainingGroupId, trainingGroup.Name));
        }

        /// <summary>
        /// 显示组别的学生
        /// </summary>
        private void ShowStudent(TrainingGroup trainingGroup)
        {
            _trainingStudentList.Clear();
            if (trainingGroup == null || trainingGroup.StudentIdList == null)
            {
                return;
            }
            foreach (int studentId in trainingGroup.StudentIdList)
            {
                string name;
                // An unknown id leaves name null, and the row is still added with a blank name.
                _studentNameList.TryGetValue(studentId, out name);
                _trainingStudentList.Add(new Student(studentId, name));
            }
        }

        private void SetButtonState()
        {
            // Edit and delete both index _trainingGroupList by the selection, so they are disabled
            // when nothing is selected.
            btnEdit.Enabled = lbGroup.SelectedIndex >= 0;
            btnDelete.Enabled = lbGroup.SelectedIndex >= 0;
        }

        private void lbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection of -1 passes null, which clears the grid.
            ShowStudent(lbGroup.SelectedIndex >= 0 ? _trainingGroupList[lbGroup.SelectedIndex] : null);
            SetButtonState();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The main form shows the add page in the same panel and keeps this page to show it
            // again afterwards, so this page leaves the panel first.
            this.Parent = null;
            _main.AddGroup();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            TrainingGroup trainingGroup = _trainingGroupList[lbGroup.SelectedIndex];
            // The edit page gets a copy, so a cancelled edit leaves this page's list unchanged.
            BindingList<Student> studentList = new BindingList<Student>();
            foreach (Student student in _trainingStudentList)
            {
                studentList.Add(new Student(student.StudentId, student.Name));
            }
            this.Parent = null;
            _main.EditGroup(trainingGroup.TrainingGroupId, trainingGroup.Name, studentList);
        }

        /// <summary>
        /// Web：删除组别
        /// </summary>
        private bool DeleteTrainingGroup()
        {
            // No result handler is needed because only success matters.
            return WebRequestUtility.Call(_webRequest, ms => ms.DeleteTrainingGroup(0, _webRequest.TrainingGroupId), null);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int index = lbGroup.SelectedIndex;
            TrainingGroup trainingGroup = _trainingGroupList[index];
            // Only Yes continues; any other answer leaves the group in place.
            if (MessageBox.Show("确定删除组别“" + trainingGroup.Name + "”吗？", "删除组别", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            _webRequest.TrainingGroupId = trainingGroup.TrainingGroupId;
            // If the delete fails, both collections stay unchanged.
            if (!WebRequestUtility.Run(_webRequest, DeleteTrainingGroup))
            {
                return;
            }
            // Removing at the same index from both collections keeps them aligned.
            _trainingGroupList.RemoveAt(index);
            lbGroup.Items.RemoveAt(index);
            // The first remaining group is selected; for example, deleting B from A, B, C leaves A
            // selected.
            lbGroup.SelectedIndex = lbGroup.Items.Count > 0 ? 0 : -1;
            // When no groups remain, the grid is cleared directly rather than through the
            // selection event.
            if (lbGroup.Items.Count == 0)
            {
                ShowStudent(null);
            }
            SetButtonState();
        }

        private void InitializeComponent()
        {
            this.bsStudent = new BindingSource();
            this.lbGroupTitle = InstituteControls.CreateLabel("lbGroupTitle", "组别", 12, 12);
            this.lbGroup = new ListBox();
            this.lbStudentTitle = InstituteControls.CreateLabel("lbStudentTitle", "组别学生", 210, 12);
            this.dgStudent = InstituteControls.CreateGrid("dgStudent", 210, 32, 460, 400);
            this.btnAdd = InstituteControls.CreateButton("btnAdd", "添加组别", 690, 32, this.btnAdd_Click);
            this.btnEdit = InstituteControls.CreateButton("btnEdit", "修改组别", 690, 70, this.btnEdit_Click);
            this.btnDelete = InstituteControls.CreateButton("btnDelete", "删除组别", 690, 108, this.btnDelete_Click);
            this.SuspendLayout();
            // 
            // lbGroup
            // 
            this.lbGroup.FormattingEnabled = true;
            this.lbGroup.Location = new Point(12, 32);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new Size(180, 400);
            this.lbGroup.SelectedIndexChanged += new EventHandler(this.lbGroup_SelectedIndexChanged);
            // 
            // FrmManageGroup
            // 
            InstituteControls.InitPage(this, "FrmManageGroup", "组别管理");
            this.Controls.AddRange(new Control[] { this.lbGroupTitle, this.lbGroup, this.lbStudentTitle, this.dgStudent,
                this.btnAdd, this.btnEdit, this.btnDelete });
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
