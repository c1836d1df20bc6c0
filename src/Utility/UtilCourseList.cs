/*
 * Builds course list rows out of plain WinForms controls, in two layouts. CreateCourseControl
 * makes a row with a "更多" (more) link that opens an edit/delete pop-out. CreateStuCourseControl
 * makes a row with a "未确定" (unconfirmed) link that opens an accept/reject pop-out. Each factory
 * returns a holder object whose properties point at the new controls, so the caller fills in text
 * and images and places the row. In both layouts the pop-out Operate panel starts hidden and is
 * stored in the Tag of a label, and CourseOperation_Click reads that Tag to toggle it. The static
 * hover handlers only touch the sender they receive.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LanriLor.Utility
{
    /// <summary>
    /// Every method here is static, and all per-row state lives in the returned holder objects and
    /// in the controls' Tag properties.
    /// </summary>
    class UtilCourseList
    {
        /// <summary>
        /// Returns a row whose Course panel is 1050 by 100 at Left 23. Its Top stays at the default
        /// 0 and it is given no parent, so stacking rows and adding them to a container is up to
        /// the caller.
        /// </summary>
        public static CourseControl CreateCourseControl(Panel plCourse)
        {
            CourseControl c = new CourseControl();
            c.Course = new Panel();
            // The row uses the same colour that Course_MouseLeave restores, so it looks the same
            // before the first hover as after the pointer leaves.
            c.Course.BackColor = Color.FromArgb(51, 51, 59);
            c.Course.Width = 1050;
            c.Course.Height = 100;
            c.Course.Left = 23;
            c.Course.MouseEnter += new EventHandler(Course_MouseEnter);
            c.Course.MouseLeave += new EventHandler(Course_MouseLeave);
            c.CoursePic = new PictureBox();
            c.CoursePic.BackgroundImageLayout = ImageLayout.Stretch;
            // The 106 by 60 picture at Top 20 is vertically centred in the 100-high row (20 + 60 +
            // 20 = 100).
            c.CoursePic.Width = 106;
            c.CoursePic.Height = 60;
            c.CoursePic.Parent = c.Course;
            c.CoursePic.Top = 20;
            c.CoursePic.Left = 20;
            c.CourseTitle = new Label();
            c.CourseTitle.AutoSize = true;
            // A width cap of 170 with a height of 0 leaves the height unbounded, so with AutoSize
            // a long title wraps onto more lines instead of widening. The label then ends by x 306
            // (136 + 170), clear of CourseSource at 404.
            c.CourseTitle.MaximumSize = new Size(170, 0);
            c.CourseTitle.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseTitle.BackColor = Color.Transparent;
            c.CourseTitle.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseTitle.Top = 15;
            // 136 is the picture's right edge (20 + 106) plus a 10-pixel gap.
            c.CourseTitle.Left = 136;
            c.CourseTitle.Parent = c.Course;
            // The remaining labels share Top 46 and sit at fixed x positions (404, 531, 734, 861,
            // 956), so they line up as columns from row to row. Their widths follow whatever text
            // the caller sets.
            c.CourseSource = new Label();
            c.CourseSource.AutoSize = true;
            c.CourseSource.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseSource.BackColor = Color.Transparent;
            c.CourseSource.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseSource.Top = 46;
            c.CourseSource.Left = 404;
            c.CourseSource.Parent = c.Course;
            c.CourseStartTime = new Label();
            c.CourseStartTime.AutoSize = true;
            c.CourseStartTime.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseStartTime.BackColor = Color.Transparent;
            c.CourseStartTime.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseStartTime.Top = 46;
            c.CourseStartTime.Left = 531;
            c.CourseStartTime.Parent = c.Course;
            c.CourseState = new Label();
            c.CourseState.AutoSize = true;
            c.CourseState.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseState.BackColor = Color.Transparent;
            c.CourseState.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseState.Top = 46;
            c.CourseState.Left = 734;
            c.CourseState.Parent = c.Course;
            c.CourseOperation = new Label();
            c.CourseOperation.AutoSize = true;
            c.CourseOperation.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseOperation.Text = "更多";
            c.CourseOperation.BackColor = Color.Transparent;
            c.CourseOperation.ForeColor = Color.FromArgb(248, 119, 25);
            c.CourseOperation.Top = 46;
            c.CourseOperation.Left = 861;
            // A click toggles the Operate panel through the Tag assigned at the end of this
            // method. The hover handlers switch the cursor to a hand to mark the label as
            // clickable.
            c.CourseOperation.Click += new EventHandler(CourseOperation_Click);
            c.CourseOperation.MouseEnter += new EventHandler(Label_MouseEnter);
            c.CourseOperation.MouseLeave += new EventHandler(Label_MouseLeave);
            c.CourseOperation.Parent = c.Course;
            c.EnterClassroom = new Label();
            c.EnterClassroom.AutoSize = true;
            c.EnterClassroom.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.EnterClassroom.Text = "进入课堂";
            c.EnterClassroom.BackColor = Color.Transparent;
            c.EnterClassroom.ForeColor = Color.FromArgb(248, 119, 25);
            c.EnterClassroom.MouseEnter += new EventHandler(Label_MouseEnter);
            c.EnterClassroom.MouseLeave += new EventHandler(Label_MouseLeave);
            c.EnterClassroom.Top = 46;
            c.EnterClassroom.Left = 956;
            c.EnterClassroom.Parent = c.Course;
            // Operate keeps Top 0 and a height of 100, so it fills the full row height across x
            // 842 to 919. Its two labels stack inside it at Top 17 and 59.
            c.Operate = new Panel();
            c.Operate.Height = 100;
            c.Operate.Width = 77;
            c.Operate.Left = 842;
            c.Operate.BorderStyle = BorderStyle.FixedSingle;
            c.Operate.BackColor = Color.FromArgb(51, 51, 59);
            c.Operate.Parent = c.Course;
            c.CourseEdit = new Label();
            c.CourseEdit.AutoSize = true;
            c.CourseEdit.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseEdit.Text = "编辑";
            c.CourseEdit.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseEdit.MouseEnter += new EventHandler(Label_MouseEnter);
            c.CourseEdit.MouseLeave += new EventHandler(Label_MouseLeave);
            c.CourseEdit.Left = 19;
            c.CourseEdit.Top = 17;
            c.CourseEdit.Parent = c.Operate;
            c.CourseDelete = new Label();
            c.CourseDelete.AutoSize = true;
            c.CourseDelete.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseDelete.Text = "删除";
            c.CourseDelete.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseDelete.MouseEnter += new EventHandler(Label_MouseEnter);
            c.CourseDelete.MouseLeave += new EventHandler(Label_MouseLeave);
            c.CourseDelete.Left = 19;
            c.CourseDelete.Top = 59;
            c.CourseDelete.Parent = c.Operate;
            

            // Operate stays hidden until the first click. CourseOperation_Click casts this Tag
            // back to a Panel, so the Tag must keep holding Operate.
            c.Operate.Visible = false;
            c.CourseOperation.Tag = c.Operate;

            return c;
        }

        /// <summary>
        /// Casts the sender to Label, so it throws InvalidCastException if it is attached to any
        /// other kind of control. The same applies to Label_MouseEnter.
        /// </summary>
        public static void Label_MouseLeave(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            lb.Cursor = Cursors.Arrow;
        }

        public static void Label_MouseEnter(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            lb.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Builds the same row shape and column positions as CreateCourseControl, with three
        /// differences. An UnconfirmedTips label at x 310 opens the pop-out, the pop-out offers
        /// accept/reject, and a TeacherName label sits where the other layout has its "更多" link.
        /// </summary>
        public static StuCourseControl CreateStuCourseControl(Panel plCourse)
        {
            StuCourseControl c = new StuCourseControl();
            c.Course = new Panel();
            c.Course.BackColor = Color.FromArgb(51, 51, 59);
            c.Course.Width = 1050;
            c.Course.Height = 100;
            c.Course.Left = 23;
            c.Course.MouseEnter += new EventHandler(Course_MouseEnter);
            c.Course.MouseLeave += new EventHandler(Course_MouseLeave);
            c.CoursePic = new PictureBox();
            c.CoursePic.BackgroundImageLayout = ImageLayout.Stretch;
            c.CoursePic.Width = 106;
            c.CoursePic.Height = 60;
            c.CoursePic.Parent = c.Course;
            c.CoursePic.Top = 20;
            c.CoursePic.Left = 20;
            c.CourseTitle = new Label();
            c.CourseTitle.AutoSize = true;
            c.CourseTitle.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseTitle.MaximumSize = new Size(170, 0);
            c.CourseTitle.BackColor = Color.Transparent;
            c.CourseTitle.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseTitle.Top = 15;
            c.CourseTitle.Left = 136;
            c.CourseTitle.Parent = c.Course;
            c.UnconfirmedTips = new Label();
            c.UnconfirmedTips.AutoSize = true;
            c.UnconfirmedTips.MaximumSize = new Size(170, 0);
            c.UnconfirmedTips.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.UnconfirmedTips.BackColor = Color.Transparent;
            c.UnconfirmedTips.ForeColor = Color.FromArgb(248, 119, 25);
            c.UnconfirmedTips.Text = "未确定";
            // Clicking this label toggles Operate through the Tag set at the end of this method.
            c.UnconfirmedTips.Click += new EventHandler(CourseOperation_Click);
            c.UnconfirmedTips.Top = 46;
            c.UnconfirmedTips.Left = 310;
            c.UnconfirmedTips.Parent = c.Course;
            c.CourseSource = new Label();
            c.CourseSource.AutoSize = true;
            c.CourseSource.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseSource.BackColor = Color.Transparent;
            c.CourseSource.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseSource.Top = 46;
            c.CourseSource.Left = 404;
            c.CourseSource.Parent = c.Course;
            c.CourseStartTime = new Label();
            c.CourseStartTime.AutoSize = true;
            c.CourseStartTime.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseStartTime.BackColor = Color.Transparent;
            c.CourseStartTime.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseStartTime.Top = 46;
            c.CourseStartTime.Left = 531;
            c.CourseStartTime.Parent = c.Course;
            c.CourseState = new Label();
            c.CourseState.AutoSize = true;
            c.CourseState.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseState.BackColor = Color.Transparent;
            c.CourseState.ForeColor = Color.FromArgb(162, 162, 162);
            c.CourseState.Top = 46;
            c.CourseState.Left = 730;
            c.CourseState.Parent = c.Course;
            c.TeacherName = new Label();
            c.TeacherName.AutoSize = true;
            c.TeacherName.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.TeacherName.BackColor = Color.Transparent;
            c.TeacherName.ForeColor = Color.FromArgb(248, 119, 25);
            c.TeacherName.Top = 46;
            c.TeacherName.Left = 862;
            c.TeacherName.Parent = c.Course;
            c.EnterClassroom = new Label();
            c.EnterClassroom.AutoSize = true;
            c.EnterClassroom.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.EnterClassroom.Text = "进入课堂";
            c.EnterClassroom.BackColor = Color.Transparent;
            c.EnterClassroom.ForeColor = Color.FromArgb(248, 119, 25);
            c.EnterClassroom.Top = 46;
            c.EnterClassroom.Left = 956;
            c.EnterClassroom.Parent = c.Course;
            c.Operate = new Panel();
            c.Operate.Height = 100;
            c.Operate.Width = 77;
            // At Left 305 the pop-out spans x 305 to 382, which takes in the UnconfirmedTips label
            // at 310 that opens it.
            c.Operate.Left = 305;
            c.Operate.BorderStyle = BorderStyle.FixedSingle;
            c.Operate.BackColor = Color.FromArgb(51, 51, 59);
            c.Operate.Parent = c.Course;
            c.CourseAccept = new Label();
            c.CourseAccept.AutoSize = true;
            c.CourseAccept.ForeColor = Color.FromArgb(248, 119, 25);
            c.CourseAccept.Text = "接受";
            c.CourseAccept.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseAccept.MouseEnter += new EventHandler(Label_MouseEnter);
            c.CourseAccept.MouseLeave += new EventHandler(Label_MouseLeave);
            c.CourseAccept.Left = 19;
            c.CourseAccept.Top = 17;
            c.CourseAccept.Parent = c.Operate;
            c.CourseDelete = new Label();
            c.CourseDelete.AutoSize = true;
            c.CourseDelete.ForeColor = Color.FromArgb(162, 162, 162);
            // In this layout the CourseDelete property carries the "拒绝" (reject) text. Code wired
            // to CourseDelete therefore means reject here and delete in the CreateCourseControl
            // layout.
            c.CourseDelete.Text = "拒绝";
            c.CourseDelete.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            c.CourseDelete.MouseEnter += new EventHandler(Label_MouseEnter);
            c.CourseDelete.MouseLeave += new EventHandler(Label_MouseLeave);
            c.CourseDelete.Left = 19;
            c.CourseDelete.Top = 59;
            c.CourseDelete.Parent = c.Operate;


            c.Operate.Visible = false;
            // Both labels point at the same Operate panel, so either label toggles the one shared
            // pop-out wherever CourseOperation_Click is attached. Here only UnconfirmedTips has
            // that handler attached.
            c.TeacherName.Tag = c.Operate;
            c.UnconfirmedTips.Tag = c.Operate;
            return c;
        }
        #region 事件处理
        /// <summary>
        /// Casts the sender to Panel. WinForms also raises MouseLeave on a panel when the pointer
        /// moves onto one of its child controls, so the shading clears while the pointer is over a
        /// label or the picture.
        /// </summary>
        private static void Course_MouseLeave(object sender, EventArgs e)
        {
            Panel pl = (Panel)sender;
            pl.BackColor = Color.FromArgb(51, 51, 59);
        }

        private static void Course_MouseEnter(object sender, EventArgs e)
        {
            Panel pl = (Panel)sender;
            // 39,40,47 is a slightly darker shade of the resting 51,51,59.
            pl.BackColor = Color.FromArgb(39, 40, 47);
            // Moves focus to the row's container each time the pointer enters a row. A row just
            // removed by a list refresh (Parent null) can still get this event on Mono.
            if (pl.Parent != null) pl.Parent.Focus();
        }


        /// <summary>
        /// Flips the Visible state of the panel in the sender's Tag: hidden becomes shown on one
        /// click and hidden again on the next. The sender must be a Label whose Tag holds a Panel.
        /// Any other Tag type throws InvalidCastException, and a null Tag casts to null and then
        /// fails at BringToFront with NullReferenceException.
        /// </summary>
        public static void CourseOperation_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            Panel pl = (Panel)(lb.Tag);
            // Operate was parented after the row's labels, which puts it behind them in z-order.
            // BringToFront moves it in front so the shown pop-out draws over any sibling it
            // overlaps.
            pl.BringToFront();
            pl.Visible = !pl.Visible;
        }
        #endregion
        #region 内部类
        /// <summary>
        /// Holds the references that CreateCourseControl sets, so callers can fill in and wire up
        /// one row. That method never assigns CourseShare, so it stays null on rows built there.
        /// </summary>
        public class CourseControl
        {
            public Panel Course { get; set; }
            public PictureBox CoursePic { get; set; }
            public Label CourseTitle { get; set; }
            public Label CourseStartTime { get; set; }
            public Label CourseSource { get; set; }
            public Label CourseState { get; set; }
            public Label CourseOperation { get; set; }
            public Label EnterClassroom { get; set; }
            public Panel Operate { get; set; }
            public Label CourseEdit { get; set; }
            public Label CourseDelete { get; set; }
            public Label CourseShare { get; set; }
        }
        /// <summary>
        /// Holds the references that CreateStuCourseControl sets. That method assigns every
        /// property on this type.
        /// </summary>
        public class StuCourseControl
        {
            public Panel Course { get; set; }
            public PictureBox CoursePic { get; set; }
            public Label CourseTitle { get; set; }
            public Label UnconfirmedTips { get; set; }
            public Label CourseStartTime { get; set; }
            public Label CourseSource { get; set; }
            public Label CourseState { get; set; }
            public Label TeacherName { get; set; }
            public Label EnterClassroom { get; set; }
            public Panel Operate { get; set; }
            public Label CourseDelete { get; set; }
            public Label CourseAccept { get; set; }
        }
        #endregion
    }
}
