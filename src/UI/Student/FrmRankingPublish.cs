/*
 * Shows a borderless, draggable pop-up that lists each student's answer to one published question,
 * then closes itself. The constructor takes a result holding the answer list and the correct
 * answer index, and builds one row of five labels per entry inside the scrolling ranking panel. It
 * then writes the correct answer below the panel and plays a sound. StudentAnswer colors each
 * given answer by comparing it with _rightAnswer, while IntAnswerTransformString picks letters or
 * tick/cross from _questionType. The form closes when the close label is clicked or when the
 * designer timer first ticks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanriLor.UI.Student
{
    public partial class FrmRankingPublish : Form
    {
        #region 窗口无边框拖动代码
        /// <summary>
        /// Win32 message and hit-test codes used by WndProc to let the whole client area act as a
        /// title bar, since the form has no border to drag by.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int HTCLIENT = 0x01;
        private const int HTCAPTION = 0x02;

        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        #endregion
        /// <summary>
        /// The entries in display order; a row's rank is its position in this list, so the sender
        /// must order it.
        /// </summary>
        private List<JSONAnswer> _listAnswer;
        private Model.QuestionType _questionType;
        /// <summary>
        /// Correct answer index; each row's answer is green when equal to it and red otherwise.
        /// </summary>
        private int _rightAnswer;
        /// <summary>
        /// The path is only stored here; the file is not read until Play is called in the
        /// constructor.
        /// </summary>
        private System.Media.SoundPlayer _player = new System.Media.SoundPlayer(Application.StartupPath + @"\DeviceTest\Ranking.wav");
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmRankingPublish()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmRankingPublish(JSONPublishResult result, Model.QuestionType type)
        {
            // Controls must exist before StudentAnswer parents rows to pnlRanking and before
            // lbRightAnwser is written.
            InitializeComponent();
            _listAnswer = result.AnswerList;
            _rightAnswer = result.RightAnswer;

            StudentAnswer(_listAnswer);
            // Must be assigned before IntAnswerTransformString runs on the next line, which reads
            // it; StudentAnswer does not use it and reads each entry's own question type instead.
            _questionType = type;
            lbRightAnwser.Text = "正确答案:" + IntAnswerTransformString(result.RightAnswer);
            
            //播放声音
            try
            {
                // Play loads and plays the wave file without blocking; a missing or unreadable
                // file throws, and the empty catch lets the form still show.
                _player.Play();
            }
            catch { }
        }

        #endregion
        #region 窗体委托代理

        /// <summary>
        /// 窗体委托代理
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Sets the WS_EX_COMPOSITED extended style so Windows paints the form and its
                // children double-buffered, cutting flicker from the many transparent labels drawn
                // over the background image.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        #endregion
        #region 窗口拖动代码

        /// <summary>
        /// 窗口拖动代码
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    // The default handler decides the hit area first; only a plain client-area hit
                    // is rewritten, so other results are left as they are.
                    base.WndProc(ref m);
                    if ((int)m.Result == HTCLIENT)
                        m.Result = (IntPtr)HTCAPTION;
                    return;
                // Double-clicking a caption area would maximize or restore the window, and the
                // whole client area now reports as caption, so the message is swallowed.
                case WM_NCLBUTTONDBLCLK:
                    return;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion

        #region 显示学生答题

        /// <summary>
        /// 显示学生答题
        /// </summary>
        private void StudentAnswer(List<JSONAnswer> jsonlist)
        {
            // A null list leaves the panel empty; an empty list also adds nothing.
            if (jsonlist == null)
            {
                return;
            }
            const int top = 5;
            // Vertical position of the current row, starting at 5 and stepping 33 pixels per
            // entry, so the third row sits at 5 + 66 = 71; rows past the 244-pixel panel height
            // are reached through the panel's AutoScroll.
            int recordy = top;
            foreach (JSONAnswer json in jsonlist)
            {
                // Only groups the five labels while a row is built; the labels stay alive because
                // setting Parent adds them to pnlRanking.Controls.
                AnswerRecordRanking recordRanking = new AnswerRecordRanking();
                #region 排名

                recordRanking.lbRanking = new Label();
                recordRanking.lbRanking.AutoSize = true;
                recordRanking.lbRanking.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                recordRanking.lbRanking.BackColor = System.Drawing.Color.Transparent;
                recordRanking.lbRanking.ForeColor = Color.FromArgb(211, 211, 212);
                // IndexOf finds the entry's zero-based position, so the first entry shows rank 1.
                recordRanking.lbRanking.Text = (jsonlist.IndexOf(json)+1).ToString();
                recordRanking.lbRanking.Top = recordy;
                recordRanking.lbRanking.Left = 36;
                recordRanking.lbRanking.Parent = pnlRanking;
                #endregion
                #region 姓名
                recordRanking.lbName = new Label();
                recordRanking.lbName.AutoSize = true;
                recordRanking.lbName.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                recordRanking.lbName.BackColor = System.Drawing.Color.Transparent;
                recordRanking.lbName.ForeColor = Color.FromArgb(211, 211, 212);
                recordRanking.lbName.Text = json.Nickname;
                recordRanking.lbName.Top = recordy;
                recordRanking.lbName.Left = 150;
                recordRanking.lbName.Parent = pnlRanking;
                #endregion
                #region 时间
                recordRanking.lbTime = new Label();
                recordRanking.lbTime.AutoSize = true;
                recordRanking.lbTime.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                recordRanking.lbTime.BackColor = Color.Transparent;
                recordRanking.lbTime.ForeColor = Color.FromArgb(211, 211, 212);
                // A Countdown of -1 marks a student who ran out of time; the label then shows a
                // timeout text, placed 5 pixels further left than a number.
                if (json.Countdown == -1)
                {
                    recordRanking.lbTime.Text = "超时";
                    recordRanking.lbTime.Left = 302;
                }
                else
                {
                    recordRanking.lbTime.Text = json.Countdown.ToString();
                    recordRanking.lbTime.Left = 307;
                }
                recordRanking.lbTime.Top = recordy;
                recordRanking.lbTime.Parent = pnlRanking;
                #endregion
                #region 状态
                recordRanking.lbStatus = new Label();
                recordRanking.lbStatus.AutoSize = true;
                recordRanking.lbStatus.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                recordRanking.lbStatus.BackColor = Color.Transparent;
                recordRanking.lbStatus.ForeColor = Color.FromArgb(211, 211, 212);
                if (json.Countdown == -1)
                {
                    recordRanking.lbStatus.Text = "未答题";
                }
                else
                {
                    recordRanking.lbStatus.Text = "已答题";
                    // Answered rows get a blue status; unanswered rows keep the default grey.
                    recordRanking.lbStatus.ForeColor = Color.FromArgb(0, 163, 254);
                }
                recordRanking.lbStatus.Top = recordy;
                recordRanking.lbStatus.Left = 460;
                recordRanking.lbStatus.Parent = pnlRanking;
                #endregion
                #region 答案

                recordRanking.lbAnswer = new Label();
                recordRanking.lbAnswer.AutoSize = true;
                recordRanking.lbAnswer.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                recordRanking.lbAnswer.BackColor = System.Drawing.Color.Transparent;
                recordRanking.lbAnswer.ForeColor = Color.FromArgb(211, 211, 212);
                if (json.Countdown == -1)
                {
                    // No answer is shown for a timed-out student, so the answer color logic below
                    // is skipped.
                    recordRanking.lbAnswer.Text = "";
                }
                else
                {
                    // Each entry's own question type picks between tick/cross and letters; an
                    // index outside the listed cases leaves the label text empty.
                    if (json.Question.Type == Model.QuestionType.Judgement)
                    {
                        switch (json.Question.Answer)
                        {
                            case 0:
                                recordRanking.lbAnswer.Text = "×";
                                break;
                            case 1:
                                recordRanking.lbAnswer.Text = "√";
                                break;
                        }
                        recordRanking.lbAnswer.Left = 642;
                    }
                    else
                    {
                        switch (json.Question.Answer)
                        {
                            case 0:
                                recordRanking.lbAnswer.Text = "A";
                                break;
                            case 1:
                                recordRanking.lbAnswer.Text = "B";
                                break;
                            case 2:
                                recordRanking.lbAnswer.Text = "C";
                                break;
                            case 3:
                                recordRanking.lbAnswer.Text = "D";
                                break;
                            case 4:
                                recordRanking.lbAnswer.Text = "E";
                                break;
                            case 5:
                                recordRanking.lbAnswer.Text = "F";
                                break;
                        }
                    }
                    // Every answered row ends up at this left position, whatever the question
                    // type.
                    recordRanking.lbAnswer.Left = 640;
                    // Compares raw indexes, so for example a stored answer of 2 with _rightAnswer
                    // 2 is green ("C" for a choice question).
                    if (_rightAnswer == json.Question.Answer)
                    {
                        recordRanking.lbAnswer.ForeColor = Color.FromArgb(2, 186, 93);
                    }
                    else
                    {
                        recordRanking.lbAnswer.ForeColor = Color.FromArgb(206, 0, 0);
                    }
                }

                recordRanking.lbAnswer.Top = recordy;
                recordRanking.lbAnswer.Parent = pnlRanking;
                #endregion
                // Advances to the next row; labels are AutoSize, so the fixed 33-pixel step must
                // exceed the 14-pixel font's label height.
                recordy = recordy + 33;
            }
        }
        #endregion

        #region 显示答案
        /// <summary>
        /// 收到学生已提交的消息显示右下角答案和文字
        /// </summary>
        private string IntAnswerTransformString(int answer)
        {
            // Returned unchanged for an index no case matches, so the caption then reads the
            // prefix with nothing after it.
            string stu_anwser = "";
            // Only Choice uses letters; every other type, including Judgement, falls to the
            // tick/cross mapping, where 0 is a cross and 1 a tick.
            if (_questionType == Model.QuestionType.Choice)
            {
                switch (answer)
                {
                    case 0:
                        stu_anwser = "A";
                        break;
                    case 1:
                        stu_anwser = "B";
                        break;
                    case 2:
                        stu_anwser = "C";
                        break;
                    case 3:
                        stu_anwser = "D";
                        break;
                    case 4:
                        stu_anwser = "E";
                        break;
                    case 5:
                        stu_anwser = "F";
                        break;
                }
            }
            else
            {
                switch (answer)
                {
                    case 0:
                        stu_anwser = "×";
                        break;
                    case 1:
                        stu_anwser = "√";
                        break;
                }
            }
            return stu_anwser;
        }
        #endregion

        /// <summary>
        /// Holds one row's labels: rank, name, time, status and answer, matching the five header
        /// columns.
        /// </summary>
        private class AnswerRecordRanking
        {
            public Label lbRanking;
            public Label lbName;
            public Label lbTime;
            public Label lbStatus;
            public Label lbAnswer;
        }

        private void lbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The designer enables this timer with a 10000 ms interval, so the form closes itself 10
        /// seconds after it is created unless closed earlier.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
