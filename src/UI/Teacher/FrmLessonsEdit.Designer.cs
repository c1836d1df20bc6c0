namespace LanriLor.UI.Teacher
{
    partial class FrmLessonsEdit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.panel = new System.Windows.Forms.Panel();
            this.pbDay = new System.Windows.Forms.PictureBox();
            this.pnTime = new System.Windows.Forms.Panel();
            this.pbTime = new System.Windows.Forms.PictureBox();
            this.cbYearMonth = new System.Windows.Forms.ComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbCount = new System.Windows.Forms.TextBox();
            this.btnPlan = new System.Windows.Forms.Button();
            this.cbPlanWays = new System.Windows.Forms.ComboBox();
            this.rbWeek = new System.Windows.Forms.RadioButton();
            this.rbEveryDay = new System.Windows.Forms.RadioButton();
            this.pnlCourseList = new System.Windows.Forms.FlowLayoutPanel();
            this.btnHistoryLessons = new System.Windows.Forms.Button();
            this.pbRightVertical = new System.Windows.Forms.PictureBox();
            this.btnCopy = new System.Windows.Forms.Button();
            this.pbLeftVertical = new System.Windows.Forms.PictureBox();
            this.lbRight = new System.Windows.Forms.Label();
            this.lbLeft = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDay)).BeginInit();
            this.pnTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftVertical)).BeginInit();
            this.SuspendLayout();
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(60, 612);
            this.hScrollBar.Maximum = 60;
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(1015, 15);
            this.hScrollBar.TabIndex = 32;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Location = new System.Drawing.Point(1075, 75);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(15, 533);
            this.vScrollBar.TabIndex = 31;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // panel
            // 
            this.panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel.Controls.Add(this.pbDay);
            this.panel.Controls.Add(this.pnTime);
            this.panel.Location = new System.Drawing.Point(0, 75);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1075, 535);
            this.panel.TabIndex = 30;
            // 
            // pbDay
            // 
            this.pbDay.Location = new System.Drawing.Point(0, 0);
            this.pbDay.Name = "pbDay";
            this.pbDay.Size = new System.Drawing.Size(60, 450);
            this.pbDay.TabIndex = 22;
            this.pbDay.TabStop = false;
            // 
            // pnTime
            // 
            this.pnTime.Controls.Add(this.pbTime);
            this.pnTime.Location = new System.Drawing.Point(60, 0);
            this.pnTime.Name = "pnTime";
            this.pnTime.Size = new System.Drawing.Size(1532, 450);
            this.pnTime.TabIndex = 21;
            // 
            // pbTime
            // 
            this.pbTime.Location = new System.Drawing.Point(0, 0);
            this.pbTime.Name = "pbTime";
            this.pbTime.Size = new System.Drawing.Size(1532, 450);
            this.pbTime.TabIndex = 2;
            this.pbTime.TabStop = false;
            this.pbTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbHour_MouseClick);
            // 
            // cbYearMonth
            // 
            this.cbYearMonth.BackColor = System.Drawing.Color.FromArgb(38, 40, 48);
            this.cbYearMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYearMonth.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbYearMonth.ForeColor = System.Drawing.Color.DimGray;
            this.cbYearMonth.FormattingEnabled = true;
            this.cbYearMonth.Location = new System.Drawing.Point(11, 25);
            this.cbYearMonth.Name = "cbYearMonth";
            this.cbYearMonth.Size = new System.Drawing.Size(72, 25);
            this.cbYearMonth.TabIndex = 207;
            this.cbYearMonth.TabStop = false;
            this.cbYearMonth.SelectedIndexChanged += new System.EventHandler(this.cbYearMonth_SelectedIndexChanged);
            this.cbYearMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbYearMonth_KeyPress);
            this.cbYearMonth.MouseLeave += new System.EventHandler(this.cbYearMonth_MouseLeave);
            // 
            // toolTip
            // 
            this.toolTip.BackColor = System.Drawing.Color.FromArgb(39, 41, 49);
            this.toolTip.ForeColor = System.Drawing.Color.FromArgb(155, 155, 155);
            this.toolTip.ShowAlways = true;
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.FromArgb(193, 98, 36);
            this.btnSave.Location = new System.Drawing.Point(1012, 22);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 32);
            this.btnSave.TabIndex = 218;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(901, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 215;
            this.label1.Text = "次数";
            // 
            // tbCount
            // 
            this.tbCount.BackColor = System.Drawing.Color.FromArgb(64, 64, 72);
            this.tbCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCount.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.tbCount.ForeColor = System.Drawing.Color.White;
            this.tbCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbCount.Location = new System.Drawing.Point(862, 28);
            this.tbCount.MaxLength = 3;
            this.tbCount.Name = "tbCount";
            this.tbCount.Size = new System.Drawing.Size(33, 19);
            this.tbCount.TabIndex = 214;
            this.tbCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCount_KeyPress);
            // 
            // btnPlan
            // 
            this.btnPlan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlan.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPlan.ForeColor = System.Drawing.Color.FromArgb(193, 98, 36);
            this.btnPlan.Location = new System.Drawing.Point(939, 22);
            this.btnPlan.Name = "btnPlan";
            this.btnPlan.Size = new System.Drawing.Size(62, 32);
            this.btnPlan.TabIndex = 213;
            this.btnPlan.Text = "安排";
            this.btnPlan.UseVisualStyleBackColor = true;
            this.btnPlan.Click += new System.EventHandler(this.btnPlan_Click);
            // 
            // cbPlanWays
            // 
            this.cbPlanWays.BackColor = System.Drawing.Color.FromArgb(38, 40, 48);
            this.cbPlanWays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPlanWays.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbPlanWays.ForeColor = System.Drawing.Color.DimGray;
            this.cbPlanWays.FormattingEnabled = true;
            this.cbPlanWays.Items.AddRange(new object[] {
            "每天",
            "每周"});
            this.cbPlanWays.Location = new System.Drawing.Point(806, 25);
            this.cbPlanWays.Name = "cbPlanWays";
            this.cbPlanWays.Size = new System.Drawing.Size(48, 25);
            this.cbPlanWays.TabIndex = 219;
            this.cbPlanWays.TabStop = false;
            // 
            // rbWeek
            // 
            this.rbWeek.AutoSize = true;
            this.rbWeek.ForeColor = System.Drawing.Color.White;
            this.rbWeek.Location = new System.Drawing.Point(1023, 632);
            this.rbWeek.Name = "rbWeek";
            this.rbWeek.Size = new System.Drawing.Size(47, 16);
            this.rbWeek.TabIndex = 221;
            this.rbWeek.TabStop = true;
            this.rbWeek.Text = "每周";
            this.rbWeek.UseVisualStyleBackColor = true;
            this.rbWeek.Visible = false;
            // 
            // rbEveryDay
            // 
            this.rbEveryDay.AutoSize = true;
            this.rbEveryDay.Checked = true;
            this.rbEveryDay.ForeColor = System.Drawing.Color.White;
            this.rbEveryDay.Location = new System.Drawing.Point(970, 632);
            this.rbEveryDay.Name = "rbEveryDay";
            this.rbEveryDay.Size = new System.Drawing.Size(47, 16);
            this.rbEveryDay.TabIndex = 220;
            this.rbEveryDay.TabStop = true;
            this.rbEveryDay.Text = "每天";
            this.rbEveryDay.UseVisualStyleBackColor = true;
            this.rbEveryDay.Visible = false;
            // 
            // pnlCourseList
            // 
            this.pnlCourseList.AutoScroll = true;
            this.pnlCourseList.Location = new System.Drawing.Point(88, 19);
            this.pnlCourseList.Name = "pnlCourseList";
            this.pnlCourseList.Size = new System.Drawing.Size(603, 45);
            this.pnlCourseList.TabIndex = 222;
            // 
            // btnHistoryLessons
            // 
            this.btnHistoryLessons.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHistoryLessons.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnHistoryLessons.ForeColor = System.Drawing.Color.FromArgb(193, 98, 36);
            this.btnHistoryLessons.Location = new System.Drawing.Point(699, 22);
            this.btnHistoryLessons.Name = "btnHistoryLessons";
            this.btnHistoryLessons.Size = new System.Drawing.Size(99, 32);
            this.btnHistoryLessons.TabIndex = 223;
            this.btnHistoryLessons.Text = "查看历史课程";
            this.btnHistoryLessons.UseVisualStyleBackColor = true;
            this.btnHistoryLessons.Click += new System.EventHandler(this.btnHistoryLessons_Click);
            // 
            // pbRightVertical
            // 
            this.pbRightVertical.BackColor = System.Drawing.Color.FromArgb(248, 119, 25);
            this.pbRightVertical.Location = new System.Drawing.Point(500, 630);
            this.pbRightVertical.Name = "pbRightVertical";
            this.pbRightVertical.Size = new System.Drawing.Size(1, 20);
            this.pbRightVertical.TabIndex = 212;
            this.pbRightVertical.TabStop = false;
            this.pbRightVertical.Visible = false;
            // 
            // btnCopy
            // 
            this.btnCopy.BackgroundImage = global::LanriLor.Properties.Resources.FrmLessonsEdit_Dot;
            this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCopy.FlatAppearance.BorderSize = 0;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.Font = new System.Drawing.Font("微软雅黑", 4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCopy.ForeColor = System.Drawing.Color.Red;
            this.btnCopy.Location = new System.Drawing.Point(551, 629);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(10, 10);
            this.btnCopy.TabIndex = 210;
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Visible = false;
            this.btnCopy.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbLeft_MouseDown);
            this.btnCopy.MouseEnter += new System.EventHandler(this.btnCopy_MouseEnter);
            this.btnCopy.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnCopy_MouseMove);
            // 
            // pbLeftVertical
            // 
            this.pbLeftVertical.BackColor = System.Drawing.Color.FromArgb(248, 119, 25);
            this.pbLeftVertical.Location = new System.Drawing.Point(338, 630);
            this.pbLeftVertical.Name = "pbLeftVertical";
            this.pbLeftVertical.Size = new System.Drawing.Size(1, 20);
            this.pbLeftVertical.TabIndex = 209;
            this.pbLeftVertical.TabStop = false;
            this.pbLeftVertical.Visible = false;
            // 
            // lbRight
            // 
            this.lbRight.BackColor = System.Drawing.Color.White;
            this.lbRight.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.lbRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbRight.Image = global::LanriLor.Properties.Resources.FrmLessonsEdit_Block;
            this.lbRight.Location = new System.Drawing.Point(607, 626);
            this.lbRight.Name = "lbRight";
            this.lbRight.Size = new System.Drawing.Size(3, 20);
            this.lbRight.TabIndex = 28;
            this.lbRight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbRight.Visible = false;
            this.lbRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbRight_MouseDown);
            this.lbRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbRight_MouseMove);
            this.lbRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbRight_MouseUp);
            // 
            // lbLeft
            // 
            this.lbLeft.BackColor = System.Drawing.Color.White;
            this.lbLeft.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.lbLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbLeft.Image = global::LanriLor.Properties.Resources.FrmLessonsEdit_Block;
            this.lbLeft.Location = new System.Drawing.Point(591, 626);
            this.lbLeft.Name = "lbLeft";
            this.lbLeft.Size = new System.Drawing.Size(3, 20);
            this.lbLeft.TabIndex = 27;
            this.lbLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbLeft.Visible = false;
            this.lbLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbLeft_MouseDown);
            this.lbLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbLeft_MouseMove);
            this.lbLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbLeft_MouseUp);
            // 
            // FrmLessonsEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(38, 40, 48);
            this.ClientSize = new System.Drawing.Size(1094, 643);
            this.Controls.Add(this.btnHistoryLessons);
            this.Controls.Add(this.pnlCourseList);
            this.Controls.Add(this.rbWeek);
            this.Controls.Add(this.rbEveryDay);
            this.Controls.Add(this.cbPlanWays);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbCount);
            this.Controls.Add(this.btnPlan);
            this.Controls.Add(this.pbRightVertical);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.pbLeftVertical);
            this.Controls.Add(this.cbYearMonth);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lbRight);
            this.Controls.Add(this.lbLeft);
            this.Name = "FrmLessonsEdit";
            this.Text = "课时编辑";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLessonsEdit_FormClosed);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDay)).EndInit();
            this.pnTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightVertical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftVertical)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.PictureBox pbDay;
        private System.Windows.Forms.Panel pnTime;
        private System.Windows.Forms.PictureBox pbTime;
        private System.Windows.Forms.Label lbRight;
        private System.Windows.Forms.Label lbLeft;
        private System.Windows.Forms.ComboBox cbYearMonth;
        private System.Windows.Forms.PictureBox pbLeftVertical;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.PictureBox pbRightVertical;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbCount;
        private System.Windows.Forms.Button btnPlan;
        private System.Windows.Forms.ComboBox cbPlanWays;
        private System.Windows.Forms.RadioButton rbWeek;
        private System.Windows.Forms.RadioButton rbEveryDay;
        private System.Windows.Forms.FlowLayoutPanel pnlCourseList;
        private System.Windows.Forms.Button btnHistoryLessons;
    }
}
