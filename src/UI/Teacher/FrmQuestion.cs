/*
 * Lets a teacher set up one quiz question: the question type, how many choices, the correct
 * answer, a countdown and remarks. The answer buttons are rebuilt whenever the type or the choice
 * count changes, and an answer that no longer fits is cleared. Publish requires an answer,
 * broadcasts a question packet whose Answer is -1, and closes with OK. The correct answer and the
 * countdown stay on the form, where the caller can read them through GetAnswer and GetCountDown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Model;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 答题器（老师端）：设置题型、正确答案与倒计时，发布时把题目（不含答案）发给课堂内所有学生
    /// </summary>
    public class FrmQuestion : Form
    {
        /// <summary>
        /// Bounds and starting value for nudCountdown, in seconds.
        /// </summary>
        private const int MINCOUNTDOWN = 5;
        private const int MAXCOUNTDOWN = 600;
        private const int DEFAULTCOUNTDOWN = 30;

        /// <summary>
        /// 各答案的显示文字，下标即答案值（与学生端 FrmChooseAnswer 一致：A/×=0，B/√=1，C..F=2..5）
        /// </summary>
        private static readonly string[] CHOICETEXT = new string[] { "A", "B", "C", "D", "E", "F" };
        private static readonly string[] JUDGETEXT = new string[] { "×", "√" };

        private string _nickname;
        private int _lessonsId;
        /// <summary>
        /// -1 means no answer chosen; otherwise it is an index into CHOICETEXT or JUDGETEXT.
        /// </summary>
        private int _answer = -1;
        /// <summary>
        /// Kept so that the old labels can be disposed when the buttons are rebuilt.
        /// </summary>
        private List<Label> _answerLabelList = new List<Label>();

        private IContainer components;
        private Label lbTitle;
        private RadioButton rbChoice;
        private RadioButton rbJudge;
        private Label lbOption;
        private ComboBox cbOption;
        private Label lbAnswer;
        private Panel pnlAnswer;
        private Label lbCountdown;
        private NumericUpDown nudCountdown;
        private Label lbSecond;
        private Label lbRemarks;
        private TextBox tbRemarks;
        private Button btnPublish;
        private Button btnCancel;

        /// <summary>
        /// nickname为发布者（老师）的昵称，lessonsId为本节课ID（随题目发给学生，学生回答时带回）
        /// </summary>
        public FrmQuestion(string nickname, int lessonsId)
        {
            this.InitializeComponent();
            this._nickname = nickname;
            this._lessonsId = lessonsId;
            this.cbOption.Items.AddRange(new object[] { "AB", "ABC", "ABCD", "ABCDE", "ABCDEF" });
            // Index 2 is "ABCD", which gives four answers. Setting the index raises
            // SelectedIndexChanged, which already builds the labels once.
            this.cbOption.SelectedIndex = 2;
            this.nudCountdown.Value = DEFAULTCOUNTDOWN;
            this.CreateAnswerLabels();
        }

        /// <summary>
        /// 正确答案（未选时为-1）
        /// </summary>
        public int GetAnswer()
        {
            return this._answer;
        }

        /// <summary>
        /// 倒计时（秒）
        /// </summary>
        public int GetCountDown()
        {
            return (int)this.nudCountdown.Value;
        }

        private QuestionType GetQuestionType()
        {
            // Any state other than rbJudge being checked counts as a choice question.
            return this.rbJudge.Checked ? QuestionType.TrueorFalse : QuestionType.Choice;
        }

        private ChoiceQuestionAnswer GetOption()
        {
            // Judge questions carry None. For choice questions, index 2 ("ABCD") maps to AB+2,
            // which relies on the enum members following AB in the same order as the list items.
            if (this.GetQuestionType() != QuestionType.Choice)
            {
                return ChoiceQuestionAnswer.None;
            }
            // 下拉框第0项为AB
            return (ChoiceQuestionAnswer)((int)ChoiceQuestionAnswer.AB + this.cbOption.SelectedIndex);
        }

        /// <summary>
        /// 当前题型的可选答案个数
        /// </summary>
        private int GetAnswerCount()
        {
            if (this.GetQuestionType() == QuestionType.TrueorFalse)
            {
                return JUDGETEXT.Length;
            }
            // Index 0 ("AB") gives 2 and index 4 ("ABCDEF") gives 6, which matches the six entries
            // of CHOICETEXT.
            return this.cbOption.SelectedIndex + 2;
        }

        /// <summary>
        /// 按题型与选项个数重建答案按钮，原答案超出范围时清除
        /// </summary>
        private void CreateAnswerLabels()
        {
            // Old labels are disposed and the panel is cleared before the new labels are added, so
            // no stale buttons remain.
            foreach (Label label in this._answerLabelList)
            {
                label.Dispose();
            }
            this._answerLabelList.Clear();
            this.pnlAnswer.Controls.Clear();

            bool isJudge = this.GetQuestionType() == QuestionType.TrueorFalse;
            int count = this.GetAnswerCount();
            // For example, with answer D (3) selected, switching to "ABC" gives a count of 3, so 3
            // >= 3 clears the answer; switching to "ABCDE" keeps D.
            if (this._answer >= count)
            {
                this._answer = -1;
            }
            for (int i = 0; i < count; i++)
            {
                Label label = new Label();
                label.Cursor = Cursors.Hand;
                label.Font = new Font("微软雅黑", 14f, FontStyle.Bold, GraphicsUnit.Point, 134);
                // Spaced 48 px apart, so the sixth label ends at 5*48+40 = 280, inside the
                // 290-wide panel.
                label.Location = new Point(i * 48, 0);
                label.Name = "lbAnswer" + i;
                label.Size = new Size(40, 40);
                // The Tag holds the answer value, which the click handler and SetAnswerLabelState
                // read back.
                label.Tag = i;
                label.Text = isJudge ? JUDGETEXT[i] : CHOICETEXT[i];
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.Click += new EventHandler(this.AnswerLabel_Click);
                this._answerLabelList.Add(label);
                this.pnlAnswer.Controls.Add(label);
            }
            this.SetAnswerLabelState();
        }

        private void SetAnswerLabelState()
        {
            foreach (Label label in this._answerLabelList)
            {
                bool selected = (int)label.Tag == this._answer;
                // Blue marks the selected answer and grey marks the others.
                label.BackColor = selected ? Color.FromArgb(44, 156, 218) : Color.FromArgb(90, 92, 100);
                label.ForeColor = Color.White;
            }
        }

        private void AnswerLabel_Click(object sender, EventArgs e)
        {
            this._answer = (int)((Label)sender).Tag;
            this.SetAnswerLabelState();
        }

        private void QuestionType_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the radio button that loses the check and the one that
            // gains it; only the newly checked one continues, so the rebuild runs once per switch.
            if (!((RadioButton)sender).Checked)
            {
                return;
            }
            // 题型改变后答案含义不同，重新选择
            this._answer = -1;
            // The choice count applies only to choice questions.
            this.cbOption.Enabled = this.rbChoice.Checked;
            this.CreateAnswerLabels();
        }

        private void cbOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CreateAnswerLabels();
        }

        /// <summary>
        /// 生成发给学生的题目包：正确答案不随题目发出
        /// </summary>
        private JSONAnswer CreateQuestionPacket()
        {
            JSONAnswer packet = new JSONAnswer();
            packet.Code = CODE.AnswerQuestion;
            packet.Nickname = this._nickname;
            packet.Question = new Question();
            packet.Question.Type = this.GetQuestionType();
            packet.Question.Option = this.GetOption();
            packet.Question.Answer = -1;
            packet.Countdown = this.GetCountDown();
            packet.QuestionRemarks = this.tbRemarks.Text.Trim();
            packet.LessonId = this._lessonsId;
            return packet;
        }

        private void btnPublish_Click(object sender, EventArgs e)
        {
            // Without a correct answer nothing is sent and the dialog stays open.
            if (this._answer < 0)
            {
                MessageBox.Show("请设置正确答案");
                return;
            }
            // The packet is serialized to JSON and handed to ZalreVia.SendTextMessageToAll before
            // the dialog closes.
            ZalreVia.SendTextMessageToAll(this.CreateQuestionPacket().GetJson());
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This is also the form's CancelButton, so Esc closes the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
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
            Font font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbTitle = new Label();
            this.rbChoice = new RadioButton();
            this.rbJudge = new RadioButton();
            this.lbOption = new Label();
            this.cbOption = new ComboBox();
            this.lbAnswer = new Label();
            this.pnlAnswer = new Panel();
            this.lbCountdown = new Label();
            this.nudCountdown = new NumericUpDown();
            this.lbSecond = new Label();
            this.lbRemarks = new Label();
            this.tbRemarks = new TextBox();
            this.btnPublish = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)this.nudCountdown).BeginInit();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new Font("微软雅黑", 14f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 15);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "答题器";
            // rbChoice
            this.rbChoice.AutoSize = true;
            this.rbChoice.Checked = true;
            this.rbChoice.Font = font;
            this.rbChoice.ForeColor = Color.White;
            this.rbChoice.Location = new Point(24, 60);
            this.rbChoice.Name = "rbChoice";
            this.rbChoice.TabIndex = 1;
            this.rbChoice.TabStop = true;
            this.rbChoice.Text = "选择题";
            this.rbChoice.CheckedChanged += new EventHandler(this.QuestionType_CheckedChanged);
            // rbJudge
            this.rbJudge.AutoSize = true;
            this.rbJudge.Font = font;
            this.rbJudge.ForeColor = Color.White;
            this.rbJudge.Location = new Point(160, 60);
            this.rbJudge.Name = "rbJudge";
            this.rbJudge.TabIndex = 2;
            this.rbJudge.Text = "判断题";
            this.rbJudge.CheckedChanged += new EventHandler(this.QuestionType_CheckedChanged);
            // lbOption
            this.lbOption.AutoSize = true;
            this.lbOption.Font = font;
            this.lbOption.ForeColor = Color.White;
            this.lbOption.Location = new Point(20, 102);
            this.lbOption.Name = "lbOption";
            this.lbOption.TabIndex = 3;
            this.lbOption.Text = "选项：";
            // cbOption
            this.cbOption.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOption.Font = font;
            this.cbOption.Location = new Point(100, 98);
            this.cbOption.Name = "cbOption";
            this.cbOption.Size = new Size(120, 29);
            this.cbOption.TabIndex = 4;
            this.cbOption.SelectedIndexChanged += new EventHandler(this.cbOption_SelectedIndexChanged);
            // lbAnswer
            this.lbAnswer.AutoSize = true;
            this.lbAnswer.Font = font;
            this.lbAnswer.ForeColor = Color.White;
            this.lbAnswer.Location = new Point(20, 150);
            this.lbAnswer.Name = "lbAnswer";
            this.lbAnswer.TabIndex = 5;
            this.lbAnswer.Text = "答案：";
            // pnlAnswer
            this.pnlAnswer.BackColor = Color.Transparent;
            this.pnlAnswer.Location = new Point(100, 140);
            this.pnlAnswer.Name = "pnlAnswer";
            this.pnlAnswer.Size = new Size(290, 40);
            this.pnlAnswer.TabIndex = 6;
            // lbCountdown
            this.lbCountdown.AutoSize = true;
            this.lbCountdown.Font = font;
            this.lbCountdown.ForeColor = Color.White;
            this.lbCountdown.Location = new Point(20, 202);
            this.lbCountdown.Name = "lbCountdown";
            this.lbCountdown.TabIndex = 7;
            this.lbCountdown.Text = "倒计时：";
            // nudCountdown
            this.nudCountdown.Font = font;
            this.nudCountdown.Location = new Point(100, 198);
            this.nudCountdown.Maximum = MAXCOUNTDOWN;
            this.nudCountdown.Minimum = MINCOUNTDOWN;
            this.nudCountdown.Name = "nudCountdown";
            this.nudCountdown.Size = new Size(80, 29);
            this.nudCountdown.TabIndex = 8;
            // lbSecond
            this.lbSecond.AutoSize = true;
            this.lbSecond.Font = font;
            this.lbSecond.ForeColor = Color.White;
            this.lbSecond.Location = new Point(186, 202);
            this.lbSecond.Name = "lbSecond";
            this.lbSecond.TabIndex = 9;
            this.lbSecond.Text = "秒";
            // lbRemarks
            this.lbRemarks.AutoSize = true;
            this.lbRemarks.Font = font;
            this.lbRemarks.ForeColor = Color.White;
            this.lbRemarks.Location = new Point(20, 248);
            this.lbRemarks.Name = "lbRemarks";
            this.lbRemarks.TabIndex = 10;
            this.lbRemarks.Text = "备注：";
            // tbRemarks
            this.tbRemarks.Font = font;
            this.tbRemarks.Location = new Point(100, 244);
            this.tbRemarks.MaxLength = 100;
            this.tbRemarks.Name = "tbRemarks";
            this.tbRemarks.Size = new Size(290, 29);
            this.tbRemarks.TabIndex = 11;
            // btnPublish
            this.btnPublish.BackColor = Color.FromArgb(44, 156, 218);
            this.btnPublish.FlatAppearance.BorderSize = 0;
            this.btnPublish.FlatStyle = FlatStyle.Flat;
            this.btnPublish.Font = font;
            this.btnPublish.ForeColor = Color.White;
            this.btnPublish.Location = new Point(265, 300);
            this.btnPublish.Name = "btnPublish";
            this.btnPublish.Size = new Size(125, 30);
            this.btnPublish.TabIndex = 12;
            this.btnPublish.Text = "发布";
            this.btnPublish.UseVisualStyleBackColor = false;
            this.btnPublish.Click += new EventHandler(this.btnPublish_Click);
            // btnCancel
            this.btnCancel.BackColor = Color.FromArgb(90, 92, 100);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = font;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(130, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(125, 30);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // FrmQuestion
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(410, 350);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.rbChoice);
            this.Controls.Add(this.rbJudge);
            this.Controls.Add(this.lbOption);
            this.Controls.Add(this.cbOption);
            this.Controls.Add(this.lbAnswer);
            this.Controls.Add(this.pnlAnswer);
            this.Controls.Add(this.lbCountdown);
            this.Controls.Add(this.nudCountdown);
            this.Controls.Add(this.lbSecond);
            this.Controls.Add(this.lbRemarks);
            this.Controls.Add(this.tbRemarks);
            this.Controls.Add(this.btnPublish);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmQuestion";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "答题器";
            ((ISupportInitialize)this.nudCountdown).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
