/*
 * Shows a teacher the results of one question as a ranked list of student answers, and writes the
 * same results to a spreadsheet under the application folder. The constructor stores the answer
 * list and correct answer, builds one row of labels per student, and starts a background thread
 * that runs ExportExcel. The answer list is shared between that thread and the UI thread. Both the
 * close and publish handlers therefore Join the thread before clearing the list. When the
 * spreadsheet named for the stored lesson or the current minute already exists, a new column is
 * added to it; otherwise a new workbook is created.
 */
using Aspose.Cells;
using LanriLor.Utility;
using LanriLor.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LanriLor.UI.Teacher
{
	public class FrmQuestionResult : Form
	{
		/// <summary>
		/// These message and hit-test values are the ones WndProc matches by their literal numbers.
		/// </summary>
		private const int WM_NCHITTEST = 132;

		private const int HTCLIENT = 1;

		private const int HTCAPTION = 2;

		private const int WM_NCLBUTTONDBLCLK = 163;

		/// <summary>
		/// Order of this list is the ranking shown on screen; it is read by ExportExcel on the
		/// worker thread and cleared by the button handlers.
		/// </summary>
		private List<JSONAnswer> _listAnswer;

		/// <summary>
		/// Compared against each answer's Question.Answer to colour the answer label and to choose
		/// the status written to the spreadsheet.
		/// </summary>
		private int _rightAnswer;

		/// <summary>
		/// Started in the constructor and joined before the list is cleared, so the export never
		/// reads a list emptied underneath it.
		/// </summary>
		private Thread _thread;

		private IContainer components;

		private Panel pnlTitle;

		private Label lbTitleRanking;

		private Label lbTitleName;

		private Label lbTitleTime;

		private Label lbTitleStatus;

		private Label lbTitleAnswer;

		private Panel pnlRanking;

		private Label lbClose;

		private Label lbPublish;

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// Adds one extended window style bit on top of the base ones.
				createParams.ExStyle |= 33554432;
				return createParams;
			}
		}

		public FrmQuestionResult()
		{
			this.InitializeComponent();
		}

		public FrmQuestionResult(List<JSONAnswer> list, int rightAnswer)
		{
			this.InitializeComponent();
			this._listAnswer = list;
			this._rightAnswer = rightAnswer;
			// The rows are built before the export thread starts, so both read the list before
			// either handler can clear it.
			this.SetStudentAnswer(this._listAnswer);
			this._thread = new Thread(new ThreadStart(this.ExportExcel));
			this._thread.Start();
		}

		private void SetStudentAnswer(List<JSONAnswer> jsonlist)
		{
			if (jsonlist == null)
			{
				return;
			}
			// Each row is 33 pixels below the previous one starting at 5, so the third student
			// sits at 5 + 33 * 2 = 71 within the scrolling panel.
			int rowTop = 5;
			foreach (JSONAnswer current in jsonlist)
			{
				FrmQuestionResult.AnswerRecordRanking answerRecordRanking = new FrmQuestionResult.AnswerRecordRanking();
				answerRecordRanking.lbRanking = new Label();
				answerRecordRanking.lbRanking.AutoSize = true;
				answerRecordRanking.lbRanking.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
				answerRecordRanking.lbRanking.BackColor = Color.Transparent;
				answerRecordRanking.lbRanking.ForeColor = Color.FromArgb(211, 211, 212);
				// Rank is the list position plus one, so the caller's ordering decides the
				// ranking.
				answerRecordRanking.lbRanking.Text = (jsonlist.IndexOf(current) + 1).ToString();
				answerRecordRanking.lbRanking.Top = rowTop;
				answerRecordRanking.lbRanking.Left = 36;
				answerRecordRanking.lbRanking.Parent = this.pnlRanking;
				answerRecordRanking.lbName = new Label();
				answerRecordRanking.lbName.AutoSize = true;
				answerRecordRanking.lbName.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
				answerRecordRanking.lbName.BackColor = Color.Transparent;
				answerRecordRanking.lbName.ForeColor = Color.FromArgb(211, 211, 212);
				answerRecordRanking.lbName.Text = current.Nickname;
				answerRecordRanking.lbName.Top = rowTop;
				answerRecordRanking.lbName.Left = 150;
				answerRecordRanking.lbName.Parent = this.pnlRanking;
				answerRecordRanking.lbTime = new Label();
				answerRecordRanking.lbTime.AutoSize = true;
				answerRecordRanking.lbTime.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
				answerRecordRanking.lbTime.BackColor = Color.Transparent;
				answerRecordRanking.lbTime.ForeColor = Color.FromArgb(211, 211, 212);
				// A Countdown of -1 marks a student who did not answer; the time, status and
				// answer labels all branch on it.
				if (current.Countdown == -1)
				{
					answerRecordRanking.lbTime.Text = "超时";
					answerRecordRanking.lbTime.Left = 302;
				}
				else
				{
					answerRecordRanking.lbTime.Text = current.Countdown.ToString();
					answerRecordRanking.lbTime.Left = 307;
				}
				answerRecordRanking.lbTime.Top = rowTop;
				answerRecordRanking.lbTime.Parent = this.pnlRanking;
				answerRecordRanking.lbStatus = new Label();
				answerRecordRanking.lbStatus.AutoSize = true;
				answerRecordRanking.lbStatus.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
				answerRecordRanking.lbStatus.BackColor = Color.Transparent;
				answerRecordRanking.lbStatus.ForeColor = Color.FromArgb(211, 211, 212);
				if (current.Countdown == -1)
				{
					answerRecordRanking.lbStatus.Text = "未答题";
				}
				else
				{
					answerRecordRanking.lbStatus.Text = "已答题";
					answerRecordRanking.lbStatus.ForeColor = Color.FromArgb(0, 163, 254);
				}
				answerRecordRanking.lbStatus.Top = rowTop;
				answerRecordRanking.lbStatus.Left = 460;
				answerRecordRanking.lbStatus.Parent = this.pnlRanking;
				answerRecordRanking.lbAnswer = new Label();
				answerRecordRanking.lbAnswer.AutoSize = true;
				answerRecordRanking.lbAnswer.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
				answerRecordRanking.lbAnswer.BackColor = Color.Transparent;
				answerRecordRanking.lbAnswer.ForeColor = Color.FromArgb(211, 211, 212);
				if (current.Countdown == -1)
				{
					answerRecordRanking.lbAnswer.Text = "";
				}
				else
				{
					// True/false questions map 0 and 1 to a cross and a tick; other types map 0 to
					// 5 to letters A to F. Any other value leaves the label text empty.
					if (current.Question.Type == QuestionType.TestQuestion)
					{
						switch (current.Question.Answer)
						{
							case 0:
							{
								answerRecordRanking.lbAnswer.Text = "×";
								break;
							}
							case 1:
							{
								answerRecordRanking.lbAnswer.Text = "√";
								break;
							}
						}
						answerRecordRanking.lbAnswer.Left = 642;
					}
					else
					{
						switch (current.Question.Answer)
						{
							case 0:
							{
								answerRecordRanking.lbAnswer.Text = "A";
								break;
							}
							case 1:
							{
								answerRecordRanking.lbAnswer.Text = "B";
								break;
							}
							case 2:
							{
								answerRecordRanking.lbAnswer.Text = "C";
								break;
							}
							case 3:
							{
								answerRecordRanking.lbAnswer.Text = "D";
								break;
							}
							case 4:
							{
								answerRecordRanking.lbAnswer.Text = "E";
								break;
							}
							case 5:
							{
								answerRecordRanking.lbAnswer.Text = "F";
								break;
							}
						}
					}
					answerRecordRanking.lbAnswer.Left = 640;
					// Green for an answer equal to _rightAnswer, red otherwise; unanswered rows
					// keep the default grey.
					if (this._rightAnswer == current.Question.Answer)
					{
						answerRecordRanking.lbAnswer.ForeColor = Color.FromArgb(2, 186, 93);
					}
					else
					{
						answerRecordRanking.lbAnswer.ForeColor = Color.FromArgb(206, 0, 0);
					}
				}
				answerRecordRanking.lbAnswer.Top = rowTop;
				answerRecordRanking.lbAnswer.Parent = this.pnlRanking;
				// Labels live on through their Parent panel; the AnswerRecordRanking object itself
				// is dropped after each pass.
				rowTop += 33;
			}
		}

		/// <summary>
		/// Lets the borderless form be dragged by any point of its client area and ignores
		/// double-clicks on the caption.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 132:
				{
					base.WndProc(ref m);
					// Reporting a client hit as a caption hit makes Windows treat a drag anywhere
					// on the form as a title-bar drag.
					if ((int)m.Result == 1)
					{
						m.Result = (IntPtr)2;
					}
					return;
				}
				case 163:
				{
					// Returning without calling the base stops the default caption double-click
					// handling from running.
					return;
				}
			}
			base.WndProc(ref m);
		}

		private void lbClose_Click(object sender, EventArgs e)
		{
			// Waits for the export to finish before the list it reads is cleared.
			this._thread.Join();
			this._listAnswer.Clear();
			base.Close();
		}

		private void lbPublish_Click(object sender, EventArgs e)
		{
			JSONPublishResult jSONPublishResult = new JSONPublishResult();
			jSONPublishResult.Code = CODE.PublishResult;
			jSONPublishResult.Nickname = PubUtility.USER.Name;
			// The message holds the same list object, so GetJson must run before the Clear below
			// for the answers to be sent.
			jSONPublishResult.AnswerList = this._listAnswer;
			jSONPublishResult.RightAnswer = this._rightAnswer;
			ZalreVia.SendTextMessageToAll(jSONPublishResult.GetJson());
			this._thread.Join();
			this._listAnswer.Clear();
			base.Close();
		}

		/// <summary>
		/// Runs on the worker thread. The last answer's QuestionRemarks and LessonId are taken for
		/// the whole export. Config.ini is read for a stored lesson id and timestamp. Answers for
		/// the stored lesson go to the workbook named by that timestamp, and any other lesson gets
		/// a file named by the current minute.
		/// </summary>
		private void ExportExcel()
		{
			string questionRemarks = "";
			int lessonId = -1;
			int storedLessonId = -1;
			DateTime now = DateTime.Now;
			string pathName = Application.StartupPath + "\\Config.ini";
			IniFile iniFile = new IniFile(pathName);
			foreach (JSONAnswer current in this._listAnswer)
			{
				questionRemarks = current.QuestionRemarks;
				lessonId = current.LessonId;
			}
			int.TryParse(iniFile.GetString("ExportExcel", "LessonId", "-1"), out storedLessonId);
			if (storedLessonId != -1)
			{
				string storedDateTime = iniFile.GetString("ExportExcel", "DateTime", string.Empty);
				// Only reached when a lesson id is stored; the stored DateTime must then match
				// yyyyMMdd_HHmm or ParseExact throws, which this method does not catch.
				now = DateTime.ParseExact(storedDateTime, "yyyyMMdd_HHmm", CultureInfo.CurrentCulture);
			}
			string fileName;
			// When the ids match, the file name repeats the stored timestamp, so each question of
			// one lesson lands in the same workbook.
			if (lessonId == storedLessonId && storedLessonId != -1)
			{
				fileName = Application.StartupPath + "//Question/学生答题数据统计_" + now.ToString("yyyyMMdd_HHmm") + ".xlsx";
			}
			else
			{
				fileName = Application.StartupPath + "//Question/学生答题数据统计_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + ".xlsx";
			}
			if (File.Exists(fileName))
			{
				try
				{
					Workbook workbook = new Workbook(fileName);
					Worksheet worksheet = workbook.Worksheets[0];
					Cells cells = worksheet.Cells;
					Style style = workbook.Styles[workbook.Styles.Add()];
					style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
					style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
					style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
					style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
					style.HorizontalAlignment = TextAlignmentType.Center;
					style.Font.Name = "宋体";
					style.Font.Size = 11;
					// Row 0 holds question numbers and row 1 the remarks, so students start at row
					// 2 and MaxRow minus 1 is the number of student rows.
					int rowCount = cells.MaxRow;
					// Rows are added only when the list has more students than the sheet. Then
					// names not yet in column 0 are appended below the existing ones.
					if (cells.MaxRow - 1 < this._listAnswer.Count)
					{
						// Example: MaxRow 5 means four student rows; with six answers, 5 - 1 < 6
						// holds, so 6 - 5 + 1 = 2 rows are inserted and rowCount becomes 7.
						int count = this._listAnswer.Count - cells.MaxRow + 1;
						int lastExistingRow = cells.MaxRow;
						int lastRow = lastExistingRow;
						cells.InsertRows(cells.MaxRow + 2, count);
						rowCount = this._listAnswer.Count + 1;
						for (int i = 1; i < rowCount; i++)
						{
							bool found = false;
							for (int r = 2; r <= lastExistingRow; r++)
							{
								if (cells[r, 0].StringValue.Trim() == this._listAnswer[i - 1].Nickname)
								{
									found = true;
								}
							}
							if (!found)
							{
								lastRow++;
								cells[lastRow, 0].PutValue(this._listAnswer[i - 1].Nickname);
								cells[lastRow, 0].SetStyle(style);
							}
						}
						rowCount = Math.Max(rowCount, lastRow);
					}
					// Each export adds one column; the loop below renumbers the whole header row
					// 1, 2, 3 and so on.
					cells.InsertColumn(cells.MaxColumn + 1, true);
					for (int j = 1; j < cells.MaxColumn + 1; j++)
					{
						cells[0, j].PutValue(j);
						cells[0, j].SetStyle(style);
					}
					for (int k = 0; k < rowCount; k++)
					{
						for (int l = 0; l < this._listAnswer.Count; l++)
						{
							// Students are matched by trimmed nickname in column 0, and the status
							// goes into the last column: not answered, correct or wrong.
							if (this._listAnswer[l].Nickname == cells[k + 1, 0].StringValue.Trim())
							{
								if (this._listAnswer[l].Countdown == -1)
								{
									cells[k + 1, cells.MaxColumn].PutValue("未答题");
								}
								else if (this._listAnswer[l].Question.Answer == this._rightAnswer)
								{
									cells[k + 1, cells.MaxColumn].PutValue("正确");
								}
								else
								{
									cells[k + 1, cells.MaxColumn].PutValue("错误");
								}
							}
						}
						// Row 1 of the new column receives the remarks of this question.
						if (k == 1)
						{
							cells[1, cells.MaxColumn].PutValue(questionRemarks);
							cells[1, cells.MaxColumn].SetStyle(style);
						}
						cells[k + 1, cells.MaxColumn].SetStyle(style);
					}
					worksheet.AutoFitColumns();
					workbook.Save(fileName);
					GC.Collect();
					return;
				}
				catch (Exception ex)
				{
					MessageBox.Show("生成excel出错：" + ex.Message);
					return;
				}
			}
			try
			{
				if (!Directory.Exists(Application.StartupPath + "//Question"))
				{
					Directory.CreateDirectory(Application.StartupPath + "//Question");
				}
				Workbook workbook2 = new Workbook();
				Worksheet worksheet2 = workbook2.Worksheets[0];
				Cells cells2 = worksheet2.Cells;
				Style style2 = workbook2.Styles[workbook2.Styles.Add()];
				style2.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
				style2.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
				style2.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
				style2.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
				style2.HorizontalAlignment = TextAlignmentType.Center;
				style2.Font.Name = "宋体";
				style2.Font.Size = 11;
				// One more than the answer count, so n runs over the students from 1 and student n
				// is written to row n + 1.
				int count2 = this._listAnswer.Count + 1;
				cells2[0, 0].PutValue("题号");
				cells2[0, 0].SetStyle(style2);
				cells2.InsertColumn(cells2.MaxColumn + 1, true);
				for (int m = 1; m < cells2.MaxColumn + 1; m++)
				{
					cells2[0, m].PutValue(m);
					cells2[0, m].SetStyle(style2);
				}
				for (int n = 1; n < count2; n++)
				{
					for (int column = 0; column < cells2.MaxColumn + 1; column++)
					{
						if (n == 1)
						{
							// Column 0 gets a question-number label in row 0 and a remarks label
							// in row 1, matching the layout the existing-file branch expects.
							cells2[1, 0].PutValue("备注");
							cells2[1, 0].SetStyle(style2);
						}
						if (column == 0)
						{
							cells2[1 + n, 0].PutValue(this._listAnswer[n - 1].Nickname);
						}
						else
						{
							if (n == 1)
							{
								cells2[1, column].PutValue(questionRemarks);
								cells2[1, column].SetStyle(style2);
							}
							// The same three-way status as the existing-file branch: Countdown -1,
							// answer equal to _rightAnswer, or anything else.
							if (this._listAnswer[n - 1].Countdown == -1)
							{
								cells2[1 + n, column].PutValue("未答题");
							}
							else if (this._listAnswer[n - 1].Question.Answer == this._rightAnswer)
							{
								cells2[1 + n, column].PutValue("正确");
							}
							else
							{
								cells2[1 + n, column].PutValue("错误");
							}
						}
						cells2[n + 1, column].SetStyle(style2);
					}
				}
				worksheet2.AutoFitColumns();
				workbook2.Save(fileName);
				GC.Collect();
			}
			catch (Exception ex)
			{
				// A failure is reported in a message box from the worker thread rather than
				// rethrown, so the form still closes when the thread is joined.
				MessageBox.Show("生成excel出错：" + ex.Message);
			}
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
		/// The header labels sit at x positions close to the ones SetStudentAnswer uses for each
		/// row, and pnlRanking scrolls when the rows overflow its 244-pixel height.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlTitle = new Panel();
			this.lbTitleAnswer = new Label();
			this.lbTitleStatus = new Label();
			this.lbTitleTime = new Label();
			this.lbTitleName = new Label();
			this.lbTitleRanking = new Label();
			this.pnlRanking = new Panel();
			this.lbClose = new Label();
			this.lbPublish = new Label();
			this.pnlTitle.SuspendLayout();
			base.SuspendLayout();
			this.pnlTitle.BackColor = Color.Transparent;
			this.pnlTitle.Controls.Add(this.lbTitleAnswer);
			this.pnlTitle.Controls.Add(this.lbTitleStatus);
			this.pnlTitle.Controls.Add(this.lbTitleTime);
			this.pnlTitle.Controls.Add(this.lbTitleName);
			this.pnlTitle.Controls.Add(this.lbTitleRanking);
			this.pnlTitle.Location = new Point(3, 49);
			this.pnlTitle.Name = "pnlTitle";
			this.pnlTitle.Size = new Size(710, 45);
			this.pnlTitle.TabIndex = 0;
			this.lbTitleAnswer.AutoSize = true;
			this.lbTitleAnswer.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbTitleAnswer.ForeColor = Color.FromArgb(211, 211, 212);
			this.lbTitleAnswer.Location = new Point(630, 13);
			this.lbTitleAnswer.Name = "lbTitleAnswer";
			this.lbTitleAnswer.Size = new Size(39, 20);
			this.lbTitleAnswer.TabIndex = 4;
			this.lbTitleAnswer.Text = "答案";
			this.lbTitleStatus.AutoSize = true;
			this.lbTitleStatus.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbTitleStatus.ForeColor = Color.FromArgb(211, 211, 212);
			this.lbTitleStatus.Location = new Point(465, 13);
			this.lbTitleStatus.Name = "lbTitleStatus";
			this.lbTitleStatus.Size = new Size(39, 20);
			this.lbTitleStatus.TabIndex = 3;
			this.lbTitleStatus.Text = "状态";
			this.lbTitleTime.AutoSize = true;
			this.lbTitleTime.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbTitleTime.ForeColor = Color.FromArgb(211, 211, 212);
			this.lbTitleTime.Location = new Point(302, 13);
			this.lbTitleTime.Name = "lbTitleTime";
			this.lbTitleTime.Size = new Size(39, 20);
			this.lbTitleTime.TabIndex = 2;
			this.lbTitleTime.Text = "时间";
			this.lbTitleName.AutoSize = true;
			this.lbTitleName.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbTitleName.ForeColor = Color.FromArgb(211, 211, 212);
			this.lbTitleName.Location = new Point(155, 13);
			this.lbTitleName.Name = "lbTitleName";
			this.lbTitleName.Size = new Size(39, 20);
			this.lbTitleName.TabIndex = 1;
			this.lbTitleName.Text = "姓名";
			this.lbTitleRanking.AutoSize = true;
			this.lbTitleRanking.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbTitleRanking.ForeColor = Color.FromArgb(211, 211, 212);
			this.lbTitleRanking.Location = new Point(25, 13);
			this.lbTitleRanking.Name = "lbTitleRanking";
			this.lbTitleRanking.Size = new Size(39, 20);
			this.lbTitleRanking.TabIndex = 0;
			this.lbTitleRanking.Text = "排名";
			this.pnlRanking.AutoScroll = true;
			this.pnlRanking.BackColor = Color.Transparent;
			this.pnlRanking.Location = new Point(3, 94);
			this.pnlRanking.Name = "pnlRanking";
			this.pnlRanking.Size = new Size(710, 244);
			this.pnlRanking.TabIndex = 1;
			this.lbClose.FlatStyle = FlatStyle.Flat;
			this.lbClose.Image = Properties.Resources.FrmQuestion_Close;
			this.lbClose.Location = new Point(668, 1);
			this.lbClose.Name = "lbClose";
			this.lbClose.Size = new Size(45, 45);
			this.lbClose.TabIndex = 2;
			this.lbClose.Click += new EventHandler(this.lbClose_Click);
			this.lbPublish.Font = new Font("微软雅黑", 18f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			this.lbPublish.ForeColor = Color.FromArgb(211, 211, 212);
			this.lbPublish.Location = new Point(278, 345);
			this.lbPublish.Name = "lbPublish";
			this.lbPublish.Size = new Size(100, 39);
			this.lbPublish.TabIndex = 3;
			this.lbPublish.Text = "排名公布";
			this.lbPublish.TextAlign = ContentAlignment.MiddleCenter;
			this.lbPublish.Click += new EventHandler(this.lbPublish_Click);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(28, 29, 33);
			this.BackgroundImage = Properties.Resources.FrmQuestionResult_Background;
			base.ClientSize = new Size(716, 389);
			base.Controls.Add(this.lbPublish);
			base.Controls.Add(this.lbClose);
			base.Controls.Add(this.pnlRanking);
			base.Controls.Add(this.pnlTitle);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "FrmQuestionResult";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "FrmQuestionResult";
			this.pnlTitle.ResumeLayout(false);
			this.pnlTitle.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Groups the five labels of one ranking row while SetStudentAnswer fills them in.
		/// </summary>
		private class AnswerRecordRanking
		{
			public Label lbRanking;

			public Label lbName;

			public Label lbTime;

			public Label lbStatus;

			public Label lbAnswer;
		}
	}
}
