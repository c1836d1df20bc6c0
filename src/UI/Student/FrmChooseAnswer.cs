/*
 * A borderless dialog in which a student answers one question received as a JSONAnswer and sends
 * the result back to the sender's id through ZalreVia.SendTextMessage. The constructor stores the
 * question, starts a one-second timer and hides the option labels the question type does not use.
 * Clicking an option swaps label images so that one option shows as checked, and that label is
 * remembered in _isSelected. Submitting maps the remembered label's Tag to an index, sends it and
 * closes the form; if the countdown reaches zero first, the timer sends an answer of -1 and closes
 * instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Model;

namespace LanriLor.UI.Student
{
    /// <summary>
    /// 回答问题窗体
    /// </summary>
    public partial class FrmChooseAnswer : Form
    {
        /// <summary>
        /// Message and hit-test codes used by WndProc so the form, which has no border, can be
        /// dragged by its client area.
        /// </summary>
        private const int WM_NCHITTEST = 0x84;  //非客户区

        private const int HTCLIENT = 0x1;  //客户区
        private const int HTCAPTION = 0x2;  //标题栏
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;  //双击非客户区

        /// <summary>
        /// Holds the incoming message; only its QuestionRemarks and LessonId are read later, and
        /// both are copied into each reply.
        /// </summary>
        private JSONAnswer _jsonAnswer = new JSONAnswer();
        /// <summary>
        /// Seconds left. It is set from the incoming Countdown and lowered by one on each timer
        /// tick.
        /// </summary>
        private int _countdown = 0;
        private Question _question = new Question();
        /// <summary>
        /// The option label currently shown as checked. It is null until the first click, and
        /// submit refuses to send while it is null.
        /// </summary>
        private Label _isSelected = null;
        /// <summary>
        /// The sound file path is built from the application's startup folder; Label_Click swallows
        /// any exception thrown by Play.
        /// </summary>
        private System.Media.SoundPlayer _player = new System.Media.SoundPlayer(System.Windows.Forms.Application.StartupPath + @"\DeviceTest\Click.wav");
        /// <summary>
        /// Id that both the submit reply and the timeout reply are sent to.
        /// </summary>
        private int _teacherAnychatId;

        /// <summary>
        /// 产生一个FrmChooseAnswer的实例
        /// </summary>
        public FrmChooseAnswer()
        {
            // This constructor leaves the timer disabled and all eight option labels visible, with
            // a default Question.
            InitializeComponent();
        }

        /// <summary>
        /// 产生一个FrmChooseAnswer的实例
        /// </summary>
        public FrmChooseAnswer(JSONAnswer json,int fromAnychatId)
        {
            InitializeComponent();
            this._question = json.Question;
            this._jsonAnswer.QuestionRemarks = json.QuestionRemarks;
            this._jsonAnswer.Question = new Question();
            // From here on, _jsonAnswer is the caller's own object, so later reads of
            // QuestionRemarks and LessonId return the incoming message's values.
            this._jsonAnswer = json;
            // The designer sets Interval to 1000 ms, so each tick is one second; ticks are raised
            // through the message loop, so none runs before the constructor returns.
            this.timer1.Enabled = true;
            this._countdown = json.Countdown;
            this.lbCountdown.Text = "倒计时：" + json.Countdown + "秒";
            this._teacherAnychatId = fromAnychatId;
            this.SetView();//设置界面样式
        }


        /// <summary>
        /// 设置界面样式
        /// </summary>
        private void SetView()
        {
            // The designer makes every option label visible, so this method only hides labels. The
            // one exception is True/False, which it also makes visible explicitly.
            switch (_question.Type)
            {
                case QuestionType.Choice: //选择题
                    #region 选择题
                    this.lbTrue.Visible = false;
                    this.lbFalse.Visible = false;
                    // A and B stay visible for every choice question, and Option decides the last
                    // letter shown; for example, ABC hides D, E and F. Any Option value not listed
                    // here leaves all six letters visible.
                    switch (_question.Option)
                    {
                        case ChoiceQuestionAnswer.AB:
                            this.lbC.Visible = false;
                            this.lbD.Visible = false;
                            this.lbE.Visible = false;
                            this.lbF.Visible = false;
                            break;
                        case ChoiceQuestionAnswer.ABC:
                            this.lbD.Visible = false;
                            this.lbE.Visible = false;
                            this.lbF.Visible = false;
                            break;
                        case ChoiceQuestionAnswer.ABCD:
                            this.lbE.Visible = false;
                            this.lbF.Visible = false;
                            break;
                        case ChoiceQuestionAnswer.ABCDE:
                            this.lbF.Visible = false;
                            break;
                    }
                    #endregion
                    break;
                case QuestionType.TrueorFalse://判断题
                    #region 判断题
                    this.lbTrue.Visible = true;
                    this.lbFalse.Visible = true;
                    this.lbA.Visible = false;
                    this.lbB.Visible = false;
                    this.lbC.Visible = false;
                    this.lbD.Visible = false;
                    this.lbE.Visible = false;
                    this.lbF.Visible = false;
                    #endregion
                    break;
            }

        }

        /// <summary>重写窗口过程。
        /// 响应消息</summary>
        /// <param name="m">消息结构</param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Let the base class compute the hit area first, then report client-area hits as
                // the caption. Pressing anywhere on the form itself then moves the window.
                case WM_NCHITTEST:  //非客户区
                    base.WndProc(ref m);//调用基类的窗口

                    if ((int)m.Result == HTCLIENT)  //如果是客户区
                    {
                        m.Result = (IntPtr)HTCAPTION;   //把标记替换成为标题栏
                    }
                    break;
                // Double-clicks on the reported caption are dropped, so they do not trigger the
                // usual caption double-click behaviour.
                case WM_NCLBUTTONDBLCLK:  //双击非客户区
                    break;
                default:
                    base.WndProc(ref m);    //调用基类的窗口
                    break;
            }
        }

        /// <summary>
        /// Repaints the group box in its own back colour and draws its frame with a pen of the same
        /// colour. The top edge at y=7 is split around the text: a stub runs from x=1 to 8, and the
        /// right part starts at the measured text width plus 10, so a 40-pixel caption leaves a gap
        /// from 8 to 50.
        /// </summary>
        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
            GroupBox gr = (GroupBox)sender;


            Pen p = new Pen(Color.FromArgb(28, 29, 33), 1.0F);
            e.Graphics.Clear(gr.BackColor); //清除原来的图像
            e.Graphics.DrawString(gr.Text, gr.Font, Brushes.Blue, 10, 1);
            e.Graphics.DrawLine(p, 1, 7, 8, 7);
            //                                   字符宽度                 起始位置
            e.Graphics.DrawLine(p, e.Graphics.MeasureString(gr.Text, gr.Font).Width + 8 + 2, 7, gr.Width - 2, 7);

            e.Graphics.DrawLine(p, 1, 7, 1, gr.Height - 2);
            e.Graphics.DrawLine(p, 1, gr.Height - 2, gr.Width - 2, gr.Height - 2);
            e.Graphics.DrawLine(p, gr.Width - 2, 7, gr.Width - 2, gr.Height - 2);

        }

        #region 倒计时控制
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Decrement first, then display. A starting value of 5 shows 4, 3, 2, 1 and 0 on later
            // ticks, and the reply is sent on the fifth tick.
            _countdown--;
          
            lbCountdown.Text = "倒计时：" + _countdown + "秒";
            if (_countdown == 0)
            {
                // The timer is stopped before the reply is sent, so no further tick runs while the
                // form closes.
                timer1.Enabled = false;
                //时间到了自动关闭该窗口
                JSONAnswer jo = new JSONAnswer();
                // Countdown -1, Answer -1 and Option None mark this reply as a timeout rather than
                // a chosen answer, while Type still carries the question's type.
                jo.Countdown = -1;
                jo.Code = CODE.AnswerQuestionComplete;
                jo.Nickname = Utility.PubUtility.USER.Name;
                jo.Question = new Model.Question();
                jo.QuestionRemarks = this._jsonAnswer.QuestionRemarks;
                jo.LessonId = this._jsonAnswer.LessonId;
                jo.Question.Answer = -1;
                jo.Question.Option = ChoiceQuestionAnswer.None;
                jo.Question.Type = _question.Type;
                ZalreVia.SendTextMessage(_teacherAnychatId, jo.GetJson());
                this.Close();
            }
        }
        #endregion

        #region 选项Label的鼠标事件
        /// <summary>
        /// 选项标签鼠标单击
        /// </summary>
        private void Label_Click(object sender, EventArgs e)
        {
            // Every option label shares this handler. The previous selection gets its unchecked
            // image back, matched by Tag, and then the clicked label gets its checked image.
            // Clicking the same label twice resets it and then checks it again, so it stays
            // checked.
            Label lb = (Label)sender;
            if (this._isSelected != null)
            {
                switch (this._isSelected.Tag.ToString())
                {
                    case "A":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_ANotChecked;
                        break;
                    case "B":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_BNotChecked;
                        break;
                    case "C":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_CNotChecked;
                        break;
                    case "D":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_DNotChecked;
                        break;
                    case "E":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_ENotChecked;
                        break;
                    case "F":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_FNotChecked;
                        break;
                    case "True":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_TrueNotChecked;
                        break;
                    case "False":
                        this._isSelected.Image = Properties.Resources.FrmChooseAnswer_FalseNotChecked;
                        break;
                }
            }

            // These Tag strings must match the Tag values set in the designer; a label with any
            // other Tag keeps its image but still becomes the selection.
            switch (lb.Tag.ToString())
            {
                case "A":
                    lb.Image = Properties.Resources.FrmChooseAnswer_AChecked;
                    break;
                case "B":
                    lb.Image = Properties.Resources.FrmChooseAnswer_BChecked;
                    break;
                case "C":
                    lb.Image = Properties.Resources.FrmChooseAnswer_CChecked;
                    break;
                case "D":
                    lb.Image = Properties.Resources.FrmChooseAnswer_DChecked;
                    break;
                case "E":
                    lb.Image = Properties.Resources.FrmChooseAnswer_EChecked;
                    break;
                case "F":
                    lb.Image = Properties.Resources.FrmChooseAnswer_FChecked;
                    break;
                case "True":
                    lb.Image = Properties.Resources.FrmChooseAnswer_TrueChecked;
                    break;
                case "False":
                    lb.Image = Properties.Resources.FrmChooseAnswer_FalseChecked;
                    break;
            }
            this._isSelected = lb;
            try
            {
                this._player.Play();
            }
            catch
            {

            }
        }
        #endregion

        #region 提交回答
        /// <summary>
        /// Sends the selected answer, unless nothing has been selected.
        /// </summary>
        private void lbSubmit_Click(object sender, EventArgs e)
        {
            if (_isSelected == null)
            {
                MessageBox.Show("请选择答案后提交");
                return;
            }
            JSONAnswer jo = new JSONAnswer();
            jo.Nickname = Utility.PubUtility.USER.Name;
            jo.Countdown = _countdown;
            // The reply holds the same Question object, so setting Answer below also changes
            // _question.
            jo.Question = _question;
            jo.QuestionRemarks = this._jsonAnswer.QuestionRemarks;
            jo.LessonId = this._jsonAnswer.LessonId;

            // The index is taken from the Tag: A and False map to 0, B and True map to 1, then C
            // to 2, D to 3, E to 4 and F to 5. For example, a checked True label sends Answer 1,
            // and any other Tag leaves -1.
            int ii = -1;
            switch (_isSelected.Tag.ToString())
            {
                case "A":
                case "False":
                    ii = 0;
                    break;
                case "B":
                case "True":
                    ii = 1;
                    break;
                case "C":
                    ii = 2;
                    break;
                case "D":
                    ii = 3;
                    break;
                case "E":
                    ii = 4;
                    break;
                case "F":
                    ii = 5;
                    break;
               
            }
            jo.Question.Answer = ii;
            jo.Code = CODE.AnswerQuestionComplete;
            ZalreVia.SendTextMessage(_teacherAnychatId, jo.GetJson());

            //关闭定时器
            timer1.Enabled = false;
            //关闭窗口
            this.Close();
            //弹出定时自动关闭的提示窗口
            Utility.PubUtility.MessageBoxTimeoutA(new IntPtr(0), "已提交答案", "提示", 0, 0, 1500);
        }

        private void lbSubmit_MouseEnter(object sender, EventArgs e)
        {
            // Hover colour for the submit label; MouseLeave sets a grey that differs from the
            // designer's starting colour.
            this.lbSubmit.ForeColor = Color.FromArgb(0, 162, 252);
        }

        private void lbSubmit_MouseLeave(object sender, EventArgs e)
        {
            this.lbSubmit.ForeColor = Color.FromArgb(139, 139, 139);
        }
        #endregion
    }
}
