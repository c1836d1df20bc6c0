/*
 * Fills a read-only grid with one row per past lesson, newest start time first, for either a
 * student or a teacher. Each Set method first calls SetColumns, which wipes all rows and columns
 * and builds the headers for that view. It then sorts a copy of the input and adds cells in header
 * order. When the list is empty the grid stays empty and a placeholder label is shown over it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;
using LanriLor.WebReference;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 历史课程（只读）：学生或老师上过的课，按开始时间从近到远列出。
    /// </summary>
    public class FrmHistoryLessons : Form
    {
        /// <summary>
        /// Minute-precision, 24-hour format shared by the start and end columns.
        /// </summary>
        private const string TIME_FORMAT = "yyyy-MM-dd HH:mm";

        private IContainer components;

        private Label lbTitle;

        private Label lbNoLessons;

        private DataGridView dgLessons;

        private Button btnClose;

        public FrmHistoryLessons()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 学生的历史课程：课程、老师、课次、时间、是否出勤
        /// </summary>
        public void SetStudentLessons(List<StudentHistoryCourse> lessonsList)
        {
            this.SetColumns(new string[] { "课程名称", "老师", "课次", "开始时间", "结束时间", "出勤" });
            // Sorting a copy leaves the caller's list in its original order.
            List<StudentHistoryCourse> list = new List<StudentHistoryCourse>(lessonsList);
            // Comparing b to a gives descending order, so the latest lesson lands in row 0.
            list.Sort((a, b) => b.StartTime.CompareTo(a.StartTime));
            foreach (StudentHistoryCourse lessons in list)
            {
                // Cell values must follow the header order passed to SetColumns; a Sequence of 3
                // shows as 第3课.
                this.dgLessons.Rows.Add(lessons.Name, lessons.TeacherName, "第" + lessons.Sequence + "课",
                    lessons.StartTime.ToString(TIME_FORMAT), lessons.EndTime.ToString(TIME_FORMAT),
                    lessons.IsAttend ? "已出勤" : "缺勤");
            }
            // lbNoLessons was added to Controls before the grid, so it is drawn in front of it
            // when made visible.
            this.lbNoLessons.Visible = list.Count == 0;
        }

        /// <summary>
        /// 老师的历史课程：课程、课次、时间、学生数与出勤人数
        /// </summary>
        public void SetTeacherLessons(List<TeacherHistoryCourse> lessonsList)
        {
            this.SetColumns(new string[] { "课程名称", "课次", "开始时间", "结束时间", "学生人数", "出勤人数" });
            List<TeacherHistoryCourse> list = new List<TeacherHistoryCourse>(lessonsList);
            list.Sort((a, b) => b.StartTime.CompareTo(a.StartTime));
            foreach (TeacherHistoryCourse lessons in list)
            {
                this.dgLessons.Rows.Add(lessons.Name, "第" + lessons.Sequence + "课",
                    lessons.StartTime.ToString(TIME_FORMAT), lessons.EndTime.ToString(TIME_FORMAT),
                    lessons.StudentCount, lessons.AttendCount);
            }
            this.lbNoLessons.Visible = list.Count == 0;
        }

        /// <summary>
        /// Clearing rows, then columns, lets the same grid switch between the student and teacher
        /// header sets. Header text doubles as the column name. Sorting is disabled so clicking a
        /// header cannot undo the newest-first order.
        /// </summary>
        private void SetColumns(string[] headerList)
        {
            this.dgLessons.Rows.Clear();
            this.dgLessons.Columns.Clear();
            foreach (string header in headerList)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = header;
                column.Name = header;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                this.dgLessons.Columns.Add(column);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbTitle = new Label();
            this.lbNoLessons = new Label();
            this.dgLessons = new DataGridView();
            this.btnClose = new Button();
            ((ISupportInitialize)this.dgLessons).BeginInit();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = Color.Transparent;
            this.lbTitle.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 15);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new Size(74, 22);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "历史课程";
            // dgLessons
            this.dgLessons.AllowUserToAddRows = false;
            this.dgLessons.AllowUserToDeleteRows = false;
            this.dgLessons.AllowUserToResizeRows = false;
            this.dgLessons.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgLessons.BackgroundColor = Color.FromArgb(44, 46, 52);
            this.dgLessons.Location = new Point(20, 50);
            this.dgLessons.MultiSelect = false;
            this.dgLessons.Name = "dgLessons";
            this.dgLessons.ReadOnly = true;
            this.dgLessons.RowHeadersVisible = false;
            this.dgLessons.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgLessons.Size = new Size(660, 330);
            this.dgLessons.TabIndex = 1;
            // lbNoLessons
            this.lbNoLessons.AutoSize = true;
            this.lbNoLessons.BackColor = Color.FromArgb(44, 46, 52);
            this.lbNoLessons.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbNoLessons.ForeColor = Color.FromArgb(149, 149, 149);
            this.lbNoLessons.Location = new Point(290, 200);
            this.lbNoLessons.Name = "lbNoLessons";
            this.lbNoLessons.TabIndex = 2;
            this.lbNoLessons.Text = "暂无历史课程";
            this.lbNoLessons.Visible = false;
            // btnClose
            this.btnClose.BackColor = Color.FromArgb(63, 65, 72);
            this.btnClose.BackgroundImage = Resources.Common_Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnClose.ForeColor = Color.White;
            this.btnClose.Location = new Point(555, 392);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(125, 30);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // FrmHistoryLessons
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.ClientSize = new Size(700, 440);
            this.Controls.Add(this.lbNoLessons);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgLessons);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmHistoryLessons";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "历史课程";
            ((ISupportInitialize)this.dgLessons).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
