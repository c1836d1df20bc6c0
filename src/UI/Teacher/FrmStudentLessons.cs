/*
 * Dialog for choosing which of a course's students attend a lesson. The constructor fills a
 * checked list with one entry per course student, labelled by name or by number, and checks either
 * every entry or only those in the given choice list. The caller shows it modally and tests
 * DialogResult, which is OK only when at least one entry is checked and No on the cancel button.
 * It then reads the checked numbers through GetChooseStudentList, which reads the list box itself
 * rather than a stored copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 选择一节课的上课学生。列出课程的全部学生，全部上课时全部勾选，否则勾选已选的学生。
    /// GetChooseStudentList 在关闭后仍可读取，且不为 null。
    /// </summary>
    public class FrmStudentLessons : Form
    {
        private IContainer components;

        private CheckedListBox clbStudent;

        private Button btnAll;

        private Button btnYes;

        private Button btnNo;

        private Label lbTitle;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="isAllStudent">是否全部学生上课</param>
        /// <param name="studentNameList">学生编号与姓名</param>
        /// <param name="courseStudentIdList">课程的学生编号</param>
        /// <param name="chooseStudentIdList">已选的学生编号（全部上课时为 null）</param>
        public FrmStudentLessons(bool isAllStudent, Dictionary<int, string> studentNameList, int[] courseStudentIdList, List<int> chooseStudentIdList)
        {
            this.InitializeComponent();
            // courseStudentIdList is required, because foreach on a null array throws, while a
            // null name list or choice list is accepted.
            foreach (int studentId in courseStudentIdList)
            {
                string name;
                // A student missing from the name list is still shown, by number, so the count
                // of choices stays the course's count.
                if (studentNameList == null || !studentNameList.TryGetValue(studentId, out name))
                {
                    name = studentId.ToString();
                }
                // When isAllStudent is true, the choice list is ignored; for example, with course
                // [3, 5, 7], choice [3, 7] and isAllStudent false, entries 3 and 7 start checked
                // and 5 does not.
                bool isChoose = isAllStudent || (chooseStudentIdList != null && chooseStudentIdList.Contains(studentId));
                // Each entry is a ComboBoxItem carrying the number, because GetChooseStudentList
                // casts every checked item back and reads Value; a number repeated in
                // courseStudentIdList gives two entries and can appear twice in the result.
                this.clbStudent.Items.Add(new ComboBoxItem(studentId, name), isChoose);
            }
        }

        /// <summary>
        /// 勾选的学生编号
        /// </summary>
        public List<int> GetChooseStudentList()
        {
            List<int> result = new List<int>();
            foreach (object item in this.clbStudent.CheckedItems)
            {
                // Checked items come back in list order, which is the order of
                // courseStudentIdList, not the order in which they were ticked.
                result.Add(((ComboBoxItem)item).Value);
            }
            return result;
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.clbStudent.Items.Count; i++)
            {
                this.clbStudent.SetItemChecked(i, true);
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // A lesson needs at least one student.
            if (this.clbStudent.CheckedItems.Count == 0)
            {
                MessageBox.Show("请选择上课的学生！");
                return;
            }
            // Setting DialogResult on a modal form closes it and makes ShowDialog return that
            // value, so an empty choice keeps the dialog open.
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // Cancelling returns No rather than Cancel, so callers must treat anything other than
            // OK as a cancel.
            this.DialogResult = DialogResult.No;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All controls except the list come from PageControls; the borderless 300×320 form shows
        /// the list at (20, 42) with the two 125-wide dialog buttons below it at y 276.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbTitle = PageControls.CreateLabel("上课学生：", 20, 12, 12f, Color.White);
            this.clbStudent = new CheckedListBox();
            this.btnAll = PageControls.CreateTextButton("全选", 200, 8, 80, this.btnAll_Click);
            this.btnYes = PageControls.CreateDialogButton("确定", true, 155, 276, this.btnYes_Click);
            this.btnNo = PageControls.CreateDialogButton("取消", false, 20, 276, this.btnNo_Click);
            this.SuspendLayout();
            // clbStudent
            this.clbStudent.BackColor = PageControls.InputBack;
            this.clbStudent.BorderStyle = BorderStyle.None;
            this.clbStudent.CheckOnClick = true;
            this.clbStudent.Font = PageControls.CreateFont(10.5f);
            this.clbStudent.ForeColor = Color.White;
            this.clbStudent.FormattingEnabled = true;
            this.clbStudent.Location = new Point(20, 42);
            this.clbStudent.Name = "clbStudent";
            this.clbStudent.Size = new Size(260, 220);
            this.clbStudent.TabIndex = 0;
            // FrmStudentLessons
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = PageControls.DialogBack;
            this.ClientSize = new Size(300, 320);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.clbStudent);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmStudentLessons";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "上课学生";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
