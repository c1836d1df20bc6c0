/*
 * Loads the grade tree from the web service and shows three linked pickers: up to four level-one
 * grades in a left column, the level-two grades under the selected one in a top row, and the
 * courses of the selected level-two grade as toggle labels in pnlCourse. Callers run
 * GetGradeCourse before showing the dialog; it builds the labels and returns false on failure.
 * After DialogResult.OK they call GetChooseGradeCourse. The level-two and course labels are
 * pooled: each list grows when a larger set arrives, is reused on later clicks, and hides its
 * surplus. _grade tracks the level-two grade whose courses are shown, and btnYes_Click fills
 * _chooseCourseList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.WebReference;
using LanriLor.Model;
using LanriLor.Properties;

namespace LanriLor.UI.Teacher
{
    public partial class FrmChooseCourse : Form
    {
        /// <summary>
        /// Per-course toggle state kept in each course label's Tag; CourseClick flips IsChoose and
        /// btnYes_Click reads it back.
        /// </summary>
        private class CourseChoose
        {
            public int CourseId;
            public bool IsChoose;
        }

        /// <summary>
        /// Both grade levels as returned by GetGradeList; FindGrade and SetupGradeLabelTwo scan it
        /// linearly.
        /// </summary>
        private Grade[] _gradeList;
        /// <summary>
        /// Level-one labels sit in the form's left column, level-two labels in pnlGrade and course
        /// labels in pnlCourse.
        /// </summary>
        private List<Label> _gradeOneLabelList;
        private List<Label> _gradeTwoLabelList;
        private List<Label> _courseLabelList;
        /// <summary>
        /// Filled only by btnYes_Click, so GetChooseGradeCourse reads it only after a confirm that
        /// picked at least one course.
        /// </summary>
        private List<ComboBoxItem> _chooseCourseList;

        /// <summary>
        /// Level-two grade whose courses are currently shown, reset each time the course panel is
        /// rebuilt.
        /// </summary>
        private Grade _grade;
        public FrmChooseCourse()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns null when no grade has the id.
        /// </summary>
        private Grade FindGrade(int gradeId)
        {
            foreach (var g in _gradeList)
            {
                if (g.GradeId == gradeId) return g;
            }
            return null;
        }

        /// <summary>
        /// Builds the display text and id list from the confirmed picks, e.g. grade "G1" with
        /// courses Math (3) and Art (7) gives "G1：Math、Art" and CourseIdList [3, 7].
        /// </summary>
        public void GetChooseGradeCourse(out string gradeCourseName, out  GradeCourse gradeCourse)
        {
            gradeCourseName = _grade.Name + "：";
            gradeCourse = new GradeCourse();
            gradeCourse.GradeId = _grade.GradeId;
            gradeCourse.CourseIdList = new List<int>();

            
            // The separator is dropped for the entry whose Value matches the last entry's Value,
            // so no "、" trails the final course.
            int finalIndex =_chooseCourseList[_chooseCourseList.Count - 1].Value;
            foreach (var course in _chooseCourseList)
            {
                gradeCourse.CourseIdList.Add(course.Value);
                gradeCourseName += course.Text;
                if (course.Value != finalIndex) gradeCourseName += "、";
            }
        }

        private void CourseClick(object sender, EventArgs e)
        {
            var label = (Label)sender;
            var course = (CourseChoose)label.Tag;
            // The image is picked from the state before the flip: an unselected course gets the
            // selected image.
            label.Image = course.IsChoose ? Resources.Common_NoSelected : Resources.Common_Selected;
            course.IsChoose = !course.IsChoose;
        }

        /// <summary>
        /// Lays courses out left to right in rows 42 px high and starts a new row when a label
        /// would reach the panel's 475 px width.
        /// </summary>
        private void SetupCourseList(List<ComboBoxItem> courseList)
        {
            // Adds only as many labels as the pool lacks; existing labels keep their click handler
            // and parent.
            if (courseList.Count > _courseLabelList.Count)
            {
                int count = courseList.Count - _courseLabelList.Count;
                for (int i = 0; i < count; i++)
                {
                    var label = new Label();
                    label.AutoSize = false;
                    label.ImageAlign = ContentAlignment.MiddleLeft;
                    label.TextAlign = ContentAlignment.MiddleRight;
                    label.ForeColor = Color.White;
                    label.Click += CourseClick;
                    label.Parent = pnlCourse;
                    _courseLabelList.Add(label);
                }
            }

            int index = 0;
            int top = 0;
            int left = 0;

            foreach (var course in courseList)
            {
                // A new state object per rebuild, so every course starts unselected after
                // switching grades.
                var chooseCourse = new CourseChoose();
                chooseCourse.CourseId = course.Value;
                chooseCourse.IsChoose = false;

                var label = _courseLabelList[index];

                var g = CreateGraphics();
                var size = g.MeasureString(course.Text, label.Font);
                // Text width plus 26 px for the left-aligned image, rounded up to a multiple of 5:
                // a measured 41.3 becomes 67, then 70.
                int width = (int)(size.Width + 26);
                int x = width % 5;
                if (x != 0) width += (5 - x);
                // For example, left 400 and width 80 reach 480, so the label moves to x 0 on the
                // next row.
                if (left + width >= 475)
                {
                    left = 0;
                    top += 42;
                }

                label.Tag = chooseCourse;
                label.Image = Resources.Common_NoSelected;
                label.Text = course.Text;
                label.Location = new Point(left, top);
                label.Size = new Size(width, 42);

                label.Visible = true;
                // Leaves a 50 px gap before the next course.
                left += width + 50;

                index++;
            }

            // Surplus labels are hidden, keeping the visible ones first in the pool, which
            // btnYes_Click depends on.
            for (; index < _courseLabelList.Count; index++)
            {
                _courseLabelList[index].Visible = false;
            }
        }

        /// <summary>
        /// Course lists for the first child grade are fetched before any label changes, so a failed
        /// fetch returns false and leaves the row and courses as they were.
        /// </summary>
        private bool SetupGradeLabelTwo(int parentId)
        {
            //显示二级年级
            var gradeList = new List<Grade>();
            foreach (var grade in _gradeList)
            {
                if (grade.Level == 2 && grade.ParentId == parentId)
                {
                    gradeList.Add(grade);
                }
            }

            List<ComboBoxItem> courseList;
            if (!WebUtility.GetCourseListByGradeId(gradeList[0].GradeId, out courseList)) return false;

            if (gradeList.Count > _gradeTwoLabelList.Count)
            {
                int i, count = gradeList.Count - _gradeTwoLabelList.Count;
                // New labels continue the 80 px spacing after the labels already in the pool.
                int left = _gradeTwoLabelList.Count * 80;
                for (i = 0; i < count; i++)
                {
                    var label = new Label();
                    label.AutoSize = false;
                    label.Size = new Size(75, 42);
                    label.Location = new Point(left, 0);
                    label.TextAlign = ContentAlignment.MiddleCenter;
                    label.ForeColor = Color.White;
                    label.Click += GradeTwoClick;
                    label.Parent = pnlGrade;

                    left += 80;

                    _gradeTwoLabelList.Add(label);
                }
            }

            int index = 0;
            // Puts the underline under the first slot, matching the first level-two grade being
            // selected.
            pbGradeTwoLine.Left = 75;
            foreach (var g in gradeList)
            {
                var label = _gradeTwoLabelList[index];
                label.Tag = g.GradeId;
                label.Text = g.Name;
               
                label.Visible = true;
                index++;
            }

            for (; index < _gradeTwoLabelList.Count; index++)
            {
                _gradeTwoLabelList[index].Visible = false;
            }

            _grade = FindGrade(gradeList[0].GradeId); 
           

            SetupCourseList(courseList);

            return true;
        }

        /// <summary>
        /// Fetches the clicked grade's courses and changes nothing if the fetch fails.
        /// </summary>
        private void GradeTwoClick(object sender, EventArgs e)
        {
            var label = (Label)sender;
            int gradeId = (int)label.Tag;
            List<ComboBoxItem> courseList;
            if (!WebUtility.GetCourseListByGradeId(gradeId, out courseList)) return;


            int index = _gradeTwoLabelList.IndexOf(label);
            // pnlGrade starts at x 75 on the form and labels sit 80 px apart inside it, so index 2
            // puts the underline at 235.
            pbGradeTwoLine.Left = index * 80 + 75; ;
            _grade = FindGrade(gradeId);
            SetupCourseList(courseList);
        }

        /// <summary>
        /// Loads the clicked grade's children first and only on success restacks the column.
        /// </summary>
        private void GradeOneClick(object sender, EventArgs e)
        {
            var label = (Label)sender;
            int gradeId = (int)label.Tag;
            if (!SetupGradeLabelTwo(gradeId)) return;

            int index = _gradeOneLabelList.IndexOf(label);
            int top = 0;
            for (int i = 0; i < _gradeOneLabelList.Count; i++)
            {
                _gradeOneLabelList[i].Top = top;
                top += 42;
                // The selected label is highlighted and the 2 px underline goes right below it,
                // pushing later labels down: with index 1, labels sit at 0 and 42, the underline
                // at 84 and the next label at 86.
                if (i == index)
                {
                    _gradeOneLabelList[i].BackColor = Color.FromArgb(58, 58,58);
                    pbGradeOneLine.Top = top;
                    top += 2;
                }
                else
                {
                    _gradeOneLabelList[i].BackColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Shows the exception message and returns false if the service call throws; otherwise it
        /// returns whether the first level-one grade's children and courses loaded.
        /// </summary>
        public bool GetGradeCourse()
        {
            MyWebService s;
            MultGradeResult result;
            try
            {
                s = new MyWebService();
                result = s.GetGradeList(0);
                _gradeList = result.GradeList;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }

            _gradeOneLabelList = new List<Label>();
            _gradeTwoLabelList = new List<Label>();
            _courseLabelList = new List<Label>();
            int top = 0;
            int gradeOneId = 0;
            foreach (var g in _gradeList)
            {
                // Only the first four level-one grades in service order get a label.
                if (g.Level == 1 && _gradeOneLabelList.Count < 4)
                {
                    var label = new Label();
                    label.AutoSize = false;
                    label.Size = new Size(75, 42);
                    label.TextAlign = ContentAlignment.MiddleCenter;
                    label.ForeColor = Color.White;
                    label.Tag = g.GradeId;
                    label.Text = g.Name;
                    label.Click += GradeOneClick;
                    label.Location = new Point(0, top);
                    label.Parent = this;
                    // The first grade starts selected, and its extra 2 px leaves room for
                    // pbGradeOneLine at y 42 as laid out in the designer.
                    if (_gradeOneLabelList.Count == 0)
                    {
                        top += 2;
                        label.BackColor = Color.FromArgb(58, 58, 58);
                        gradeOneId = g.GradeId;
                    }
                    else
                    {
                        label.BackColor = Color.Transparent;
                    }
                    top += 42;

                    _gradeOneLabelList.Add(label);
                }
            }

            // gradeOneId stays 0 when the list has no level-one grade.
            return SetupGradeLabelTwo(gradeOneId); 
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            _chooseCourseList = new List<ComboBoxItem>();
            // Stops at the first hidden label, since visible course labels always come first in
            // the pool.
            foreach (var label in _courseLabelList)
            {
                if (!label.Visible) break;
                var course = ((CourseChoose)label.Tag);
                if (course.IsChoose)
                {
                    var comboItem = new ComboBoxItem();
                    comboItem.Value = course.CourseId;
                    comboItem.Text = label.Text;
                    _chooseCourseList.Add(comboItem);
                }
            }

            if (_chooseCourseList.Count == 0)
            {
                MessageBox.Show("请选择课程！");
                return;
            }

            // Setting DialogResult closes the modal dialog; with nothing picked it stays open
            // after the message.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form without a result reports DialogResult.Cancel to the caller.
            this.Close();
        }
    }
}
