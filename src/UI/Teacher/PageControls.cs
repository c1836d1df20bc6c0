/*
 * Factory methods giving teacher pages and dialogs a common dark style. Each Create method builds
 * a new control, takes its colours from the three shared colour fields and its font from
 * CreateFont, places it at the given top-left point, and returns it for the caller to add to its
 * own Controls. The two button makers also attach the caller's click handler, so forms wire no
 * Click events themselves. LoadImage reads a picture file fully into memory before decoding, and
 * on any failure shows a message and returns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 老师端新页面与对话框共用的控件样式（深色底、微软雅黑、橙色文字按钮、确定/取消图片按钮）
    /// </summary>
    internal static class PageControls
    {
        /// <summary>
        /// 橙色（选中、操作）
        /// </summary>
        public static readonly Color Orange = Color.FromArgb(248, 119, 25);

        /// <summary>
        /// 对话框底色
        /// </summary>
        public static readonly Color DialogBack = Color.FromArgb(63, 65, 72);

        /// <summary>
        /// 输入框底色
        /// </summary>
        public static readonly Color InputBack = Color.FromArgb(58, 58, 58);

        /// <summary>
        /// 微软雅黑
        /// </summary>
        public static Font CreateFont(float size)
        {
            // Each call returns a new Font object and nothing is cached, so every control built
            // here gets its own font.
            return new Font("微软雅黑", size, FontStyle.Regular, GraphicsUnit.Point, 134);
        }

        /// <summary>
        /// 透明底标签
        /// </summary>
        public static Label CreateLabel(string text, int left, int top, float size, Color color)
        {
            Label label = new Label();
            // AutoSize lets the label's width follow its text, so only the position is given.
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Font = CreateFont(size);
            label.ForeColor = color;
            label.Location = new Point(left, top);
            label.Text = text;
            return label;
        }

        /// <summary>
        /// 带边框的橙色文字按钮
        /// </summary>
        public static Button CreateTextButton(string text, int left, int top, int width, EventHandler click)
        {
            Button button = new Button();
            button.BackColor = DialogBack;
            // BorderSize only takes effect with FlatStyle.Flat, which is why both are set together
            // here.
            button.FlatAppearance.BorderSize = 1;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = CreateFont(10.5f);
            button.ForeColor = Orange;
            button.Location = new Point(left, top);
            // Height is fixed at 28 and only the width varies; for example, the select-all button
            // in FrmStudentLessons is 80×28 at (200, 8).
            button.Size = new Size(width, 28);
            button.Text = text;
            // With UseVisualStyleBackColor off, the dark BackColor is drawn instead of the system
            // button colour.
            button.UseVisualStyleBackColor = false;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 确定（isConfirm）或取消样式的 125×30 按钮，同 FrmPassword
        /// </summary>
        public static Button CreateDialogButton(string text, bool isConfirm, int left, int top, EventHandler click)
        {
            Button button = new Button();
            button.BackColor = DialogBack;
            // isConfirm only picks the background image; the text is drawn in white over it.
            button.BackgroundImage = isConfirm ? Resources.Common_Confirm : Resources.Common_Cancel;
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = CreateFont(12f);
            button.ForeColor = Color.White;
            button.Location = new Point(left, top);
            // The size is fixed at 125×30 whatever the text; in FrmStudentLessons, cancel at x 20
            // spans 20–145 and confirm at x 155 spans 155–280 inside the 300-wide dialog.
            button.Size = new Size(125, 30);
            button.Text = text;
            button.UseVisualStyleBackColor = false;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 深色单行或多行输入框
        /// </summary>
        public static TextBox CreateTextBox(int left, int top, int width, int height, int maxLength, bool multiline)
        {
            TextBox textBox = new TextBox();
            textBox.BackColor = InputBack;
            textBox.BorderStyle = BorderStyle.FixedSingle;
            // Multiline boxes use the smaller 10.5 font and single-line boxes use 12.
            textBox.Font = CreateFont(multiline ? 10.5f : 12f);
            textBox.ForeColor = Color.White;
            textBox.Location = new Point(left, top);
            textBox.MaxLength = maxLength;
            textBox.Multiline = multiline;
            // Only multiline boxes get a vertical scroll bar.
            if (multiline)
            {
                textBox.ScrollBars = ScrollBars.Vertical;
            }
            textBox.Size = new Size(width, height);
            return textBox;
        }

        /// <summary>
        /// 白字勾选框
        /// </summary>
        public static CheckBox CreateCheckBox(string name, string text, int left, int top)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.AutoSize = true;
            checkBox.BackColor = Color.Transparent;
            checkBox.Font = CreateFont(12f);
            checkBox.ForeColor = Color.White;
            checkBox.Location = new Point(left, top);
            checkBox.Name = name;
            checkBox.Text = text;
            checkBox.UseVisualStyleBackColor = false;
            return checkBox;
        }

        /// <summary>
        /// 课程图片框
        /// </summary>
        public static PictureBox CreateImageBox(int left, int top)
        {
            PictureBox pictureBox = new PictureBox();
            pictureBox.BackColor = InputBack;
            // Stretch makes any background image fill the fixed 160×90 box, whatever the image's
            // own size.
            pictureBox.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox.Location = new Point(left, top);
            pictureBox.Size = new Size(160, 90);
            // TabStop is off, so keyboard focus passes over the image box.
            pictureBox.TabStop = false;
            return pictureBox;
        }

        /// <summary>
        /// 读入图片文件（不锁定文件）；格式错误时提示并返回 null
        /// </summary>
        public static Image LoadImage(string fileName)
        {
            try
            {
                // The bytes are read and the file is closed before decoding, so the image never
                // holds the file open. GDI+ needs a stream-based image's stream to stay open, so a
                // separate Bitmap copy is made before the stream is disposed.
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)))
                {
                    return new Bitmap(Image.FromStream(stream));
                }
            }
            catch (Exception)
            {
                // A missing or unreadable file also ends here with the same format message, so
                // callers must check for null.
                MessageBox.Show("图片格式错误！");
                return null;
            }
        }
    }
}
