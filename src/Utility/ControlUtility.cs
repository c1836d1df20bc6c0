/*
 * Adds behaviour to WinForms controls: text-box limits counted in bytes, prompt text that clears
 * on focus, a fixed grid of course tiles, and stacks of labels used as drop-down lists. The length
 * limit uses three handlers that share one static snapshot. KeyDown and MouseDown record the text
 * and selection before a possible paste. TextChanged then uses that snapshot to cut the pasted
 * part down to what fits in MaxLength bytes, or else removes one typed character. The prompt
 * helpers keep the prompt in each box's Tag and swap it in and out on Enter and Leave. The list
 * helpers place labels 34 pixels apart and size the parent to show at most five rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace LanriLor.Utility
{
    public static class ControlUtility
    {
        /// <summary>
        /// Snapshot taken just before a possible paste. CheckPlaster says whether the next
        /// over-long change counts as a paste. Text, SelectionStart and SelectionLength are the
        /// box's state at that moment, so TextBoxTextChanged can find where the pasted part lies.
        /// </summary>
        private struct EditStatus
        {
            public bool CheckPlaster;
            public string Text;
            public int SelectionStart;
            public int SelectionLength;
        }

        /// <summary>
        /// One snapshot shared by every text box hooked through SetLengthLimit. It holds whatever
        /// the last KeyDown or MouseDown in any of those boxes recorded.
        /// </summary>
        private static EditStatus _editStatus;

        /// <summary>
        /// Boxed into a text box's Tag by InitTextBoxChangeColor. EnterChangeColor and
        /// LeaveChangeColor cast Tag back to read InputPrompt.
        /// </summary>
        private struct ChangeColor
        {
            public string InputPrompt;
            public Color EnterColor;
            public Color LeaveColor;
        }

        private delegate void ProgressStart();

        /// <summary>
        /// The limit is each box's own MaxLength, compared with the byte count from GetByteLength
        /// rather than with the character count. Each call adds the three handlers again, so
        /// hooking one box twice runs every handler twice.
        /// </summary>
        public static void SetLengthLimit(params TextBox[] textBoxList)
        {
            foreach (TextBox textBox in textBoxList)
            {
                textBox.KeyDown += new KeyEventHandler(TextBoxKeyDown);
                textBox.MouseDown += new MouseEventHandler(TextBoxMouseDown);
                textBox.TextChanged += new EventHandler(TextBoxTextChanged);
            }
        }

        /// <summary>
        /// Single-box form of the overload above, hooking the same three shared handlers.
        /// </summary>
        public static void SetLengthLimit(TextBox textBox)
        {
            textBox.KeyDown += new KeyEventHandler(TextBoxKeyDown);
            textBox.MouseDown += new MouseEventHandler(TextBoxMouseDown);
            textBox.TextChanged += new EventHandler(TextBoxTextChanged);
        }

        private static void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Ctrl+V marks the next over-long change as a paste and records the text and selection
            // it will replace. Any other key clears the mark, so an over-long change after typing
            // loses just one character.
            if (e.Control && e.KeyCode == Keys.V)
            {
                _editStatus.CheckPlaster = true;
                _editStatus.SelectionStart = textBox.SelectionStart;
                _editStatus.SelectionLength = textBox.SelectionLength;
                _editStatus.Text = textBox.Text;
            }
            else
            {
                _editStatus.CheckPlaster = false;
            }
        }

        private static void TextBoxMouseDown(object sender, MouseEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // A right click records the same snapshot as Ctrl+V, so a paste made from the context
            // menu is cut the same way. A left click clears the mark. Other buttons leave it
            // unchanged.
            if (e.Button == MouseButtons.Right)
            {
                _editStatus.CheckPlaster = true;
                _editStatus.SelectionStart = textBox.SelectionStart;
                _editStatus.SelectionLength = textBox.SelectionLength;
                _editStatus.Text = textBox.Text;
            }
            if (e.Button == MouseButtons.Left)
            {
                _editStatus.CheckPlaster = false;
            }
        }

        private static void TextBoxTextChanged(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Counted in bytes. For example, with an encoding that uses two bytes per Chinese
            // character, a MaxLength of 10 holds five such characters or ten ASCII ones.
            int textLength = GetByteLength(textBox.Text);
            if (textLength > textBox.MaxLength)
            {
                if (_editStatus.CheckPlaster)
                {
                    // The text before and after the old selection is kept. The pasted part is
                    // whatever now lies between the old selection start and the caret, which a
                    // paste leaves just after the inserted text.
                    string upText = _editStatus.Text.Substring(0, _editStatus.SelectionStart);
                    string downText = _editStatus.Text.Substring(_editStatus.SelectionStart + _editStatus.SelectionLength);
                    string plasterText = textBox.Text.Substring(_editStatus.SelectionStart,
                                      textBox.SelectionStart - _editStatus.SelectionStart
                                    );
                    // Bytes left for the paste. Example: old text "abcdef" with "cd" selected
                    // (start 2, length 2), then "XYZ" is pasted, giving "abXYZef" with the caret
                    // at 5. So upText is "ab", downText is "ef" and plasterText is "XYZ". With
                    // MaxLength 5 and one byte per char, 5-2-2 = 1 byte is left, GetCutLength
                    // gives 1, and the text becomes "abXef".
                    int leftLength = textBox.MaxLength - GetByteLength(upText) - GetByteLength(downText);
                    leftLength = GetCutLength(plasterText, leftLength);
                    // Nothing of the paste fits, so the result is the old text without the
                    // replaced selection.
                    if (leftLength == 0)
                    {
                        textBox.Text = upText + downText;
                    }
                    else
                    {
                        textBox.Text = upText + plasterText.Substring(0, leftLength) + downText;
                    }
                    // Assigning Text moves the caret, so it is set again to just after the kept
                    // part of the paste (3 in the example above).
                    textBox.SelectionStart = _editStatus.SelectionStart + leftLength;
                }
                else
                {
                    // Not a paste: the change is taken to be one typed character just before the
                    // caret. That character is removed and the caret is put back one place left.
                    // Example: typing "d" at the end of "abc" gives caret 4, and index 3 is
                    // removed.
                    if (textBox.SelectionStart > 0)
                    {
                        int selectionStart = textBox.SelectionStart;
                        // Assigning Text raises TextChanged again for the shorter text, and it
                        // moves the caret, so the caret position was saved before.
                        textBox.Text = textBox.Text.Remove(textBox.SelectionStart - 1, 1);
                        textBox.SelectionStart = selectionStart - 1;
                    }
                    else
                    {
                        // With the caret at the start, the first character is removed instead.
                        textBox.Text = textBox.Text.Remove(0, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Counts how many leading characters of plasterText fit in cutLength bytes. Each char is
        /// counted with GetByteLength, as the limit itself is. Example: with a limit of 5 and two
        /// bytes a Chinese char, the text "ab中文" gives 1+1+2 = 4 bytes after three characters;
        /// the next char would make 6, so the result is 3.
        /// </summary>
        private static int GetCutLength(string plasterText, int cutLength)
        {
            int iTotal = 0;
            int iCount = 0;
            foreach (char item in plasterText)
            {
                int itemLength = GetByteLength(item.ToString());
                if (iTotal + itemLength > cutLength)
                {
                    // Stops at the first char that would overflow, so no later, shorter chars are
                    // fitted in after it.
                    return iCount;
                }
                iTotal += itemLength;

                iCount += 1;
            }
            // Reached when all of plasterText fits. For empty text the result is 0.
            return iCount;
        }

        /// <summary>
        /// Byte count of text in Encoding.Default. This is the unit MaxLength is compared with in
        /// TextBoxTextChanged and GetCutLength. A null text throws.
        /// </summary>
        public static int GetByteLength(string text)
        {
            return Encoding.Default.GetBytes(text).Length;
        }

        /// <summary>
        /// Returns a hidden flat button with a resource image and right-aligned text beside it. The
        /// caller must give it a parent and make it visible.
        /// </summary>
        private  static Button CreateUpdateButton()
        {
            Button btn = new Button();
            btn.BackgroundImage = LanriLor.Properties.Resources.CourseBrowse_Datamodify;
            btn.BackgroundImageLayout = ImageLayout.None;
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Font = new System.Drawing.Font("微软雅黑", (float)(10.5), FontStyle.Regular, GraphicsUnit.Point, (byte)(134));
            btn.ForeColor = Color.FromArgb(240, 139, 240);
            btn.Size = new Size(65, 25);
            btn.Text = "修改";
            btn.TextAlign = ContentAlignment.MiddleRight;
            btn.Visible = false;
            return btn;
        }

        /// <summary>
        /// Same as CreateUpdateButton apart from the image, the text and a width of 60 instead of
        /// 65.
        /// </summary>
        private static Button CreateDeleteButton()
        {
            Button btn = new Button();
            btn.BackgroundImage = LanriLor.Properties.Resources.CourseBrowse_Delete;
            btn.BackgroundImageLayout = ImageLayout.None;
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Font = new System.Drawing.Font("微软雅黑", (float)(10.5), FontStyle.Regular, GraphicsUnit.Point, (byte)(134));
            btn.ForeColor = Color.FromArgb(240, 139, 240);
            btn.Size = new Size(60, 25);
            btn.Text = "删除";
            btn.TextAlign = ContentAlignment.MiddleRight;
            btn.Visible = false;
            return btn;
        }
        /// <summary>
        /// Holds the controls of one course tile so a caller can fill them in. Name2 and isStart2
        /// are the upper labels of the two shadow pairs.
        /// </summary>
        public class CourseControls
        {
            public Panel Panel { get; set; }
            public Label Name { get; set; }
            public Label Name2 { get; set; }
            public Label isStart { get; set; }
            public Label isStart2 { get; set; }
            public PictureBox Image { get; set; }
            public Label Content { get; set; }

        }
        /// <summary>
        /// Builds nine tiles on frm and returns them in build order. Index 0 is a 516×460 tile at
        /// (32,80). Indexes 1 to 8 are 254×225 tiles in two rows of four. Every call adds a new set
        /// of controls to frm.
        /// </summary>
        public static List<CourseControls> GetCourseControls(Form frm)
        {
            List<CourseControls> courseFrmControlList = new List<CourseControls>();
            int left = 32;
            int top = 80;
            
            //课程播放画中画控件
            Panel panel = new Panel();
            panel.Width = 516;
            panel.Height = 460;
            panel.Top = top;
            panel.Left = left;
            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.BackColor = Color.FromArgb(147, 147, 147);
            panel.Parent = frm;


            PictureBox pictureBox1 = new PictureBox();
            pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox1.Width = 516;
            pictureBox1.Height = 376;
            pictureBox1.Top = 0;
            pictureBox1.Left = 0;
            pictureBox1.Parent = panel;

            Label labelName = new Label();
            labelName.Left = 15;
            labelName.Top = 5;
            labelName.AutoSize = true;
            labelName.MaximumSize = new Size(478, 0);
            labelName.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            labelName.BackColor = Color.Transparent;
            labelName.ForeColor = Color.Black;
            labelName.Parent = panel;


            labelName.Visible = true;
            // The last Parent assignment wins, so the label belongs to the picture box. With its
            // transparent back colour it is drawn over the image.
            labelName.Parent = pictureBox1;

            Label labelName2 = new Label();
            labelName2.Left = -1; //上层偏移1个像素用于做阴影
            labelName2.Top = -1;
            labelName2.AutoSize = true;
            labelName2.MaximumSize = new Size(478, 0);
            labelName2.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            labelName2.BackColor = Color.Transparent;
            labelName2.ForeColor = Color.FromArgb(255, 191, 84);
            labelName2.Parent = panel;

            labelName2.Visible = true;
            // The light label sits inside the black one, so its (-1,-1) is relative to that label,
            // which shows one pixel down and right as the shadow.
            labelName2.Parent = labelName;

            Label labelStart = new Label();
            labelStart.Left = 390;
            labelStart.Top = 350;
            labelStart.AutoSize = true;
            labelStart.MaximumSize = new Size(478, 0);
            labelStart.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            labelStart.BackColor = Color.Transparent;
            labelStart.ForeColor = Color.Black;
            labelStart.Parent = panel;
            
            labelStart.Visible = true;
            // Placed at (390,350) inside the 376-pixel-high image, so the label sits near its
            // lower right corner.
            labelStart.Parent = pictureBox1;

            Label labelStart2 = new Label();
            labelStart2.Left = -1; //上层偏移1个像素用于做阴影
            labelStart2.Top = -1;
            labelStart2.AutoSize = true;
            labelStart2.MaximumSize = new Size(478, 0);
            labelStart2.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            labelStart2.BackColor = Color.Transparent;
            labelStart2.ForeColor = Color.FromArgb(255, 191, 84);
            labelStart2.Parent = panel;

            labelStart2.Visible = true;
            labelStart2.Parent = labelStart;

            Label labelContent = new Label();
            labelContent.Left = 15;
            // Placed under the image: 0 + 376 + 5 = 381.
            labelContent.Top = pictureBox1.Top + pictureBox1.Height + 5;
            labelContent.AutoSize = true;
            labelContent.BackColor = Color.Transparent;
            labelContent.ForeColor = Color.FromArgb(255, 255, 255);
            labelContent.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            labelContent.Parent = panel;

            CourseControls courseControls1 = new CourseControls();
            courseControls1.Panel = panel;
            courseControls1.Name = labelName;
            courseControls1.Name2 = labelName2;
            courseControls1.Image = pictureBox1;
            courseControls1.isStart = labelStart;
            courseControls1.isStart2 = labelStart2;
            courseControls1.Content = labelContent;
            courseFrmControlList.Add(courseControls1);
            //课程列表控件
            for (int i = 0; i < 8; i++)
            {
                // Starts the second row. Left lefts go 32, 296, 560, 824 (step 264), then left
                // resets to 32 and top becomes 80 + 235 = 315.
                if (i == 4)
                {
                    left = 32;
                    top += 235;
                }
                panel = new Panel();
                panel.Width = 254;
                panel.Height = 225;
                panel.Top = top;
                panel.Left = left;
                panel.BorderStyle = BorderStyle.FixedSingle;
                panel.BackColor = Color.FromArgb(147, 147, 147);
                panel.Parent = frm;

                pictureBox1 = new PictureBox();
                pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
                pictureBox1.Width = 254;
                pictureBox1.Height = 170;
                pictureBox1.Top = 0;
                pictureBox1.Left = 0;
                pictureBox1.Parent = panel;
                
                labelName = new Label();
                labelName.Left = 15;
                labelName.Top = 5;
                labelName.AutoSize = true;
                labelName.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                labelName.MaximumSize = new Size(216, 0);
                labelName.ForeColor = Color.Black;
                labelName.BackColor = Color.Transparent;
                labelName.Parent = panel;


                labelName.Visible = true;
                labelName.Parent = pictureBox1;

                labelName2 = new Label();
                labelName2.Left = -1;//上层偏移1个像素用于做阴影
                labelName2.Top = -1;
                labelName2.AutoSize = true;
                labelName2.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                labelName2.ForeColor = Color.FromArgb(255, 191, 84);
                labelName2.MaximumSize = new Size(216, 0);
                labelName2.BackColor = Color.Transparent;
                labelName2.Parent = panel;

                labelName2.Visible = true;
                labelName2.Parent = labelName;

                labelStart = new Label();
                labelStart.Left = 125;
                labelStart.Top = 145;
                labelStart.AutoSize = true;
                labelStart.MaximumSize = new Size(478, 0);
                labelStart.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                labelStart.BackColor = Color.Transparent;
                labelStart.ForeColor = Color.Black;
                labelStart.Parent = panel;

                labelStart.Visible = true;
                labelStart.Parent = pictureBox1;

                labelStart2 = new Label();
                labelStart2.Left = -1; //上层偏移1个像素用于做阴影
                labelStart2.Top = -1;
                labelStart2.AutoSize = true;
                labelStart2.MaximumSize = new Size(478, 0);
                labelStart2.Font = new Font("微软雅黑", (float)12, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                labelStart2.BackColor = Color.Transparent;
                labelStart2.ForeColor = Color.FromArgb(255, 191, 84);
                labelStart2.Parent = panel;

                labelStart2.Visible = true;
                labelStart2.Parent = labelStart;

                labelContent = new Label();
                labelContent.Left = 15;
                labelContent.Top = pictureBox1.Top + pictureBox1.Height + 2;
                labelContent.AutoSize = true;
                labelContent.MaximumSize = new Size(220, 0);
                labelContent.BackColor = Color.Transparent;
                labelContent.Font = new Font("微软雅黑", (float)9, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                labelContent.ForeColor = Color.FromArgb(255, 255, 255);
                labelContent.Parent = panel;

                left += 264;
                
                courseControls1 = new CourseControls();
                courseControls1.Panel = panel;
                courseControls1.Name = labelName;
                courseControls1.Name2 = labelName2;
                courseControls1.Image = pictureBox1;
                courseControls1.isStart = labelStart;
                courseControls1.isStart2 = labelStart2;
                courseControls1.Content = labelContent;
                // Only the eight list tiles set panel.Tag, which lets a handler get a tile's
                // CourseControls back from the panel it receives as sender.
                panel.Tag = courseControls1;
                courseFrmControlList.Add(courseControls1);

            }
            return courseFrmControlList;//返回
        }

        /// <summary>
        /// Each box's current text becomes its prompt, so this must be called while the boxes still
        /// show their prompt text. Tag then holds a ChangeColor rather than the plain string that
        /// InitTextBox stores.
        /// </summary>
        public static void InitTextBoxChangeColor(TextBox[] textBoxList,Color enterColor,Color leaveColor)
        {
            foreach (TextBox textBox in textBoxList)
            {
                // A struct, so each box's Tag gets its own boxed copy.
                ChangeColor changeColor;
                changeColor.InputPrompt = textBox.Text;
                changeColor.EnterColor = enterColor;
                changeColor.LeaveColor = leaveColor;
                textBox.Tag = changeColor;
                textBox.Enter += new EventHandler(EnterChangeColor);
                textBox.Leave += new EventHandler(LeaveChangeColor);
            }

        }

        /// <summary>
        /// Makes frm a borderless 1096×637 form. TopLevel must be false before frm can be placed
        /// inside another control's Controls.
        /// </summary>
        public static void InitForm(Form frm)
        {


            frm.FormBorderStyle = FormBorderStyle.None;
            frm.TopLevel = false;
            frm.Width = 1096 ;
            frm.Height = 637;
        }

        /// <summary>
        /// Stores each box's current text as its prompt in Tag. Enter clears the prompt and Leave
        /// puts it back when the box is left blank.
        /// </summary>
        public static void InitTextBox(params TextBox[] textBoxList)
        {
            foreach (TextBox textBox in textBoxList)
            {
                textBox.Tag = textBox.Text;//textbox的文本保存在tag属性中
                textBox.Enter += new EventHandler(Enter);
                textBox.Leave += new EventHandler(Leave);
            }
        }

        /// <summary>
        /// Returns the trimmed text, or empty when it equals the prompt held in Tag, so an
        /// untouched box reads as empty. Example: prompt "Name" and text " Name " give "". Input
        /// typed to match the prompt also reads as empty. A null Tag throws.
        /// </summary>
        public static string GetTextBoxValue(TextBox textBox)
        {
            string textBoxText = textBox.Text.Trim();
            string thisText = textBox.Tag.ToString();
            if (textBoxText == thisText)
                return string.Empty;
            else
                return textBoxText;
        }

        private static void EnterChangeColor(object sender, EventArgs e)
        {
            TextBox _txtBox = (TextBox)sender;
            ChangeColor oldColor = (ChangeColor)_txtBox.Tag;
            if (_txtBox.Text.Trim() == oldColor.InputPrompt)
            {
                _txtBox.Text = string.Empty;
            }
            // Applied on every entry, including when the box already holds real input.
            _txtBox.ForeColor = SystemColors.WindowText;
        }

        private static void Enter(object sender, EventArgs e)
        {
            TextBox _txtBox = (TextBox)sender;
            string thisText = _txtBox.Tag.ToString();
            if (_txtBox.Text.Trim() == thisText)
            {
                _txtBox.Text = string.Empty;
            }
        }

        private static void LeaveChangeColor(object sender, EventArgs e)
        {
            TextBox _txtBox = (TextBox)sender;
            ChangeColor oldColor = (ChangeColor)_txtBox.Tag;
            // Only blank text brings the prompt back and recolours it. Non-blank input keeps the
            // WindowText colour set on entry.
            if (_txtBox.Text.Trim() == string.Empty)
            {
                _txtBox.Text = oldColor.InputPrompt;
                _txtBox.ForeColor = Color.FromArgb(12961221);
            }

        }

        private static void Leave(object sender, EventArgs e)
        {
            TextBox _txtBox = (TextBox)sender;
            string thisText = _txtBox.Tag.ToString();
            if (_txtBox.Text.Trim() == string.Empty)
            {
                _txtBox.Text = thisText;
            }
        }

        /// <summary>
        /// Copies the direct children into a new list. The helpers below can then move or reparent
        /// them without changing the collection being looped over.
        /// </summary>
        public static List<Control> GetChildControl(Control parentControl)
        {
            List<Control> _controlList = new List<Control>();
            foreach (Control ctl in parentControl.Controls)
            {
                _controlList.Add(ctl);
            }
            return _controlList;
        }

        /// <summary>
        /// Shifts each control by x and y relative to where it is now, not to an absolute position.
        /// </summary>
        public static void SetControlLocation(List<Control> controlList, int x, int y)
        {
            foreach (Control ctl in controlList)
            {
                ctl.Left += x;
                ctl.Top += y;
            }
        }

        public static void SetControlVisible(List<Control> controlList, bool visible)
        {
            foreach (Control ctl in controlList)
            {
                ctl.Visible = visible;
            }
        }

        /// <summary>
        /// Setting Parent removes each control from its old container and adds it to parentControl.
        /// This is why callers pass a copied list from GetChildControl.
        /// </summary>
        public static void PutControlToContainer(List<Control> controlList, Control parentControl)
        {
            foreach (Control ctl in controlList)
            {
                ctl.Parent = parentControl;
                ctl.Visible = true;
            }
        }

        /// <summary>
        /// Hover colour. labelMouseLeave restores 203,203,203, the back colour every list label is
        /// given when it is created.
        /// </summary>
        private static void labelMouseEnter(object sender, EventArgs e)
        {
            Label label = (Label)sender;

            label.BackColor = Color.FromArgb(136, 136, 136);
        }

        private static void labelMouseLeave(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            label.BackColor = Color.FromArgb(203, 203, 203);
        }

        //设置课件下拉列表  
        public static void SetCourseComboItem(Dictionary<int,string> courseList,List<int> courseIdList,Control parent,List<Label> labelList,EventHandler labelClick)
        {
            foreach (Label item in labelList)
            {
                item.Visible = false;
            }
            if (courseIdList.Count > labelList.Count)
            {
                int controlCount = courseIdList.Count - labelList.Count;
                for (int i = 0; i < controlCount; i++)
                {
                    Label _label = new Label();
                    _label.Left = 0;
                    _label.TextAlign = ContentAlignment.MiddleLeft;
                    _label.Visible = false;
                    _label.Height = 33;
                    _label.BackColor = Color.FromArgb(203, 203, 203);
                    // Width is fixed when the label is created. Later changes to the parent's
                    // width do not resize pooled labels.
                    _label.Width = parent.Width - (20);
                    _label.Parent=parent;
                    _label.MouseEnter += new EventHandler(labelMouseEnter);
                    _label.MouseLeave += new EventHandler(labelMouseLeave);
                    // Only newly created labels get labelClick. Reused labels keep whatever
                    // handler they were given when they were created.
                    _label.Click += labelClick;
                    labelList.Add(_label);
                }
            }

            int thisTop = 0;
            int x = 0;
            foreach (int itemValue in courseIdList)
            {
                Label thisLabel = labelList[x];
                thisLabel.Top = thisTop;
                // Tag carries the id so the click handler can tell which item was chosen.
                thisLabel.Tag = itemValue;
                thisLabel.Text = courseList[itemValue];
                thisLabel.Visible = true;
                x++;
                thisTop += 34;
            }
            // Rows are 34 pixels apart (33 high plus a 1-pixel gap). From five items on, the
            // height stays at 170, five rows. Fewer items give count×34+2, so an empty id list
            // leaves a height of 2.
            parent.Height = courseIdList.Count >= 5 ? 170 : (courseIdList.Count * 34) + 2;
        }
        
        /// <summary>
        /// Returns a new item with Value 0 on every call.
        /// </summary>
        public static ComboBoxItem GetAllItem()
        {
            ComboBoxItem defaultItem = new ComboBoxItem();
            defaultItem.Value = 0;
            defaultItem.Text = "全部";
            return defaultItem;
        }

        /// <summary>
        /// Linear search that returns the first item with a matching Value, or empty when none
        /// matches.
        /// </summary>
        public static string GetComboItemName(int itemValue, List<ComboBoxItem> comboBoxItemList)
        {
            foreach (ComboBoxItem item in comboBoxItemList)
            {
                if (item.Value == itemValue)
                {
                    return item.Text;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Hides the pooled labels but keeps them in the list for reuse. Height 15 matches what the
        /// SetComboItem overloads set for an empty list.
        /// </summary>
        public static void ClearComboItem(List<Label> labelList, Control parent)
        {
            foreach (Label item in labelList)
            {
                item.Visible = false;
            }
            parent.Height = 15;
        }

        /// <summary>
        /// Creates a new label for every string on each call and does not remove labels added
        /// earlier. These labels get no Tag, so the click handler has only their Text to go by.
        /// </summary>
        public static void SetComboItem(String[] comboBoxItemList, Control parent, EventHandler labelClick)
        {
            if (comboBoxItemList.Length == 0)
            {
                parent.Height = 15;
                return;
            }

            int thisTop = 0;
            int x = 0;
            foreach (String item in comboBoxItemList)
            {
                Label thisLabel = new Label();
                thisLabel.Left = 0;
                thisLabel.TextAlign = ContentAlignment.MiddleLeft;
                thisLabel.Height = 33;
                thisLabel.Width = parent.Width - (30);
                thisLabel.Font = new Font("微软雅黑", (float)10.5, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                thisLabel.BackColor = Color.FromArgb(203, 203, 203);
                 
                thisLabel.Parent =parent;
                thisLabel.MouseEnter += new EventHandler(labelMouseEnter);
                thisLabel.MouseLeave += new EventHandler(labelMouseLeave);
                thisLabel.Click +=labelClick;

                thisLabel.Top = thisTop;
                thisLabel.Text = item;
                thisLabel.Visible = true;
                x++;
                thisTop += 34;
            }
            parent.Height = comboBoxItemList.Length >= 5 ? 170 : (comboBoxItemList.Length * 34) + 2;
        }

        
        /// <summary>
        /// Like the string overload, but each label's Tag holds the item's Value. New labels are
        /// created on every call.
        /// </summary>
        public static void SetComboItem(List<ComboBoxItem> comboBoxItemList,Control parent, EventHandler labelClick)
        {
            if (comboBoxItemList.Count == 0)
            {
                parent.Height = 15;
                return;
            }

            int thisTop = 0;
            int x = 0;
            thisTop = 0;
            foreach (ComboBoxItem item in comboBoxItemList)
            {
                Label thisLabel = new Label();
                thisLabel.Left = 0;
                thisLabel.TextAlign = ContentAlignment.MiddleLeft;
                thisLabel.Visible = false;
                thisLabel.Height = 33;
                thisLabel.Width = parent.Width - (30);
                thisLabel.Font = new Font("微软雅黑", (float)10.5, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                thisLabel.BackColor = Color.FromArgb(203, 203, 203);
                thisLabel.Parent = parent;
                thisLabel.MouseEnter += new EventHandler(labelMouseEnter);
                thisLabel.MouseLeave += new EventHandler(labelMouseLeave);
                thisLabel.Click += labelClick;
                thisLabel.Top = thisTop;
                thisLabel.Tag = item.Value;
                thisLabel.Text = item.Text;
                thisLabel.Visible = true;
                x++;
                thisTop += 34;
            }
            parent.Height = comboBoxItemList.Count >= 5 ? 170 : (comboBoxItemList.Count * 34) + 2;
        }

        /// <summary>
        /// Pooled form: all labels are hidden first, new ones are added only for the shortfall, and
        /// then one label per item is filled and shown in order.
        /// </summary>
        public static void SetComboItem(List<ComboBoxItem> comboBoxItemList, Control parent,List<Label> labelList, EventHandler labelClick)
        {
            foreach (Label item in labelList)
            {
                item.Visible = false;
            }
            // Returns only after the hiding above, so an empty list leaves every pooled label
            // hidden.
            if (comboBoxItemList.Count == 0)
            {
                parent.Height = 15;
                return;
            }
            if (comboBoxItemList.Count > labelList.Count)
            {
                int controlCount = comboBoxItemList.Count - labelList.Count;
                for (int i = 0; i < controlCount; i++)
                {
                    Label _label = new Label();
                    _label.Left = 0;
                    _label.TextAlign = ContentAlignment.MiddleLeft;
                    _label.Visible = false;
                    _label.Height = 33;
                    _label.Width = parent.Width - 30;
                    _label.Font = new Font("微软雅黑", (float)10.5, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                    _label.BackColor = Color.FromArgb(203, 203, 203);
                    _label.Parent = parent;
                    _label.MouseEnter += new EventHandler(labelMouseEnter);
                    _label.MouseLeave += new EventHandler(labelMouseLeave);
                    _label.Click += labelClick;
                    labelList.Add(_label);
                }
            }

            int thisTop = 0;
            int x = 0;
            foreach (ComboBoxItem item in comboBoxItemList)
            {
                // Labels are filled from index 0, so an item always uses the same pool slot as in
                // the previous call with the same order.
                Label thisLabel = labelList[x];
                thisLabel.Top = thisTop;
                thisLabel.Tag = item.Value;
                thisLabel.Text = item.Text;
                thisLabel.Visible = true;
                x++;
                thisTop += 34;
            }
            parent.Height = comboBoxItemList.Count >= 5 ? 170 : (comboBoxItemList.Count * 34) + 2;
        }

        /// <summary>
        /// For use in a KeyPress handler. It cancels every typed char except backspace (0x08) and
        /// the ASCII digits 48 to 57, '0' to '9'.
        /// </summary>
        public static void justAllowNumber(System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!(e.KeyChar == 0x08))
            {
                if ((e.KeyChar < 48) || (e.KeyChar > 57))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
