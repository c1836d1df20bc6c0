using System.Windows.Forms;
using System.Drawing;

namespace LanriLor.UI.Student
{
    partial class FrmMyCourse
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PanelScrollBar = new VscrollbarControl.VscrollbarControl();
            this.pnlCourseList = new System.Windows.Forms.Panel();
            this.PanelShow = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlCourseTitle = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lbEnter = new System.Windows.Forms.Label();
            this.lbOperate = new System.Windows.Forms.Label();
            this.lbCourseState = new System.Windows.Forms.Label();
            this.lbStartTime = new System.Windows.Forms.Label();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lbPurchaseCourse = new System.Windows.Forms.Label();
            this.lbRefresh = new System.Windows.Forms.Label();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.lbCalendar = new System.Windows.Forms.Label();
            this.lbDate = new System.Windows.Forms.Label();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.lbSearch = new System.Windows.Forms.Label();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.pnlCourseList.SuspendLayout();
            this.pnlCourseTitle.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.panel1.Controls.Add(this.PanelScrollBar);
            this.panel1.Controls.Add(this.pnlCourseList);
            this.panel1.Controls.Add(this.pnlCourseTitle);
            this.panel1.Controls.Add(this.pnlTitle);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1096, 599);
            this.panel1.TabIndex = 0;
            // 
            // PanelScrollBar
            // 
            this.PanelScrollBar.BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.PanelScrollBar.Location = new System.Drawing.Point(1075, 112);
            this.PanelScrollBar.MouseDownSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.PanelScrollBar.MouseOverSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.PanelScrollBar.Name = "PanelScrollBar";
            this.PanelScrollBar.Size = new System.Drawing.Size(21, 484);
            this.PanelScrollBar.SliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.PanelScrollBar.SliderHeight = 100;
            this.PanelScrollBar.SliderWidthPercent = 0.5;
            this.PanelScrollBar.SmallChange = 5;
            this.PanelScrollBar.TabIndex = 2;
            this.PanelScrollBar.Value = 0;
            // 
            // pnlCourseList
            // 
            this.pnlCourseList.AutoScroll = true;
            this.pnlCourseList.Controls.Add(this.PanelShow);
            this.pnlCourseList.Location = new System.Drawing.Point(0, 112);
            this.pnlCourseList.Name = "pnlCourseList";
            this.pnlCourseList.Size = new System.Drawing.Size(1096, 484);
            this.pnlCourseList.TabIndex = 4;
            // 
            // PanelShow
            // 
            this.PanelShow.AutoSize = true;
            this.PanelShow.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.PanelShow.Location = new System.Drawing.Point(20, 1);
            this.PanelShow.Name = "PanelShow";
            this.PanelShow.Size = new System.Drawing.Size(1056, 483);
            this.PanelShow.TabIndex = 1;
            // 
            // pnlCourseTitle
            // 
            this.pnlCourseTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(40)))), ((int)(((byte)(47)))));
            this.pnlCourseTitle.Controls.Add(this.label1);
            this.pnlCourseTitle.Controls.Add(this.lbEnter);
            this.pnlCourseTitle.Controls.Add(this.lbOperate);
            this.pnlCourseTitle.Controls.Add(this.lbCourseState);
            this.pnlCourseTitle.Controls.Add(this.lbStartTime);
            this.pnlCourseTitle.Controls.Add(this.lbTitle);
            this.pnlCourseTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.pnlCourseTitle.Location = new System.Drawing.Point(23, 65);
            this.pnlCourseTitle.Name = "pnlCourseTitle";
            this.pnlCourseTitle.Size = new System.Drawing.Size(1050, 47);
            this.pnlCourseTitle.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(404, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "课程性质";
            // 
            // lbEnter
            // 
            this.lbEnter.AutoSize = true;
            this.lbEnter.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbEnter.ForeColor = System.Drawing.Color.White;
            this.lbEnter.Location = new System.Drawing.Point(970, 12);
            this.lbEnter.Name = "lbEnter";
            this.lbEnter.Size = new System.Drawing.Size(37, 20);
            this.lbEnter.TabIndex = 4;
            this.lbEnter.Text = "进入";
            // 
            // lbOperate
            // 
            this.lbOperate.AutoSize = true;
            this.lbOperate.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbOperate.ForeColor = System.Drawing.Color.White;
            this.lbOperate.Location = new System.Drawing.Point(862, 12);
            this.lbOperate.Name = "lbOperate";
            this.lbOperate.Size = new System.Drawing.Size(37, 20);
            this.lbOperate.TabIndex = 3;
            this.lbOperate.Text = "教师";
            // 
            // lbCourseState
            // 
            this.lbCourseState.AutoSize = true;
            this.lbCourseState.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbCourseState.ForeColor = System.Drawing.Color.White;
            this.lbCourseState.Location = new System.Drawing.Point(723, 12);
            this.lbCourseState.Name = "lbCourseState";
            this.lbCourseState.Size = new System.Drawing.Size(65, 20);
            this.lbCourseState.TabIndex = 2;
            this.lbCourseState.Text = "课程状态";
            // 
            // lbStartTime
            // 
            this.lbStartTime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbStartTime.ForeColor = System.Drawing.Color.White;
            this.lbStartTime.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_down;
            this.lbStartTime.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lbStartTime.Location = new System.Drawing.Point(556, 12);
            this.lbStartTime.Name = "lbStartTime";
            this.lbStartTime.Size = new System.Drawing.Size(79, 20);
            this.lbStartTime.TabIndex = 1;
            this.lbStartTime.Text = "开课时间";
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(31, 12);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(65, 20);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "课程列表";
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lbPurchaseCourse);
            this.pnlTitle.Controls.Add(this.lbRefresh);
            this.pnlTitle.Controls.Add(this.pnlDate);
            this.pnlTitle.Controls.Add(this.pnlSearch);
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(1096, 65);
            this.pnlTitle.TabIndex = 1;
            // 
            // lbPurchaseCourse
            // 
            this.lbPurchaseCourse.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbPurchaseCourse.ForeColor = System.Drawing.Color.White;
            this.lbPurchaseCourse.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_PurchaseCourse;
            this.lbPurchaseCourse.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbPurchaseCourse.Location = new System.Drawing.Point(281, 17);
            this.lbPurchaseCourse.Name = "lbPurchaseCourse";
            this.lbPurchaseCourse.Size = new System.Drawing.Size(103, 35);
            this.lbPurchaseCourse.TabIndex = 5;
            this.lbPurchaseCourse.Text = "购买课程";
            this.lbPurchaseCourse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbPurchaseCourse.Visible = false;
            this.lbPurchaseCourse.Click += new System.EventHandler(this.lbPurchaseCourse_Click);
            // 
            // lbRefresh
            // 
            this.lbRefresh.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbRefresh.ForeColor = System.Drawing.Color.White;
            this.lbRefresh.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_Refresh;
            this.lbRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbRefresh.Location = new System.Drawing.Point(960, 17);
            this.lbRefresh.Name = "lbRefresh";
            this.lbRefresh.Size = new System.Drawing.Size(113, 35);
            this.lbRefresh.TabIndex = 2;
            this.lbRefresh.Text = "刷新列表";
            this.lbRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            // 
            // pnlDate
            // 
            this.pnlDate.BackgroundImage = global::LanriLor.Properties.Resources.FrmCourseBrowse_Calendarframe;
            this.pnlDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlDate.Controls.Add(this.lbCalendar);
            this.pnlDate.Controls.Add(this.lbDate);
            this.pnlDate.Location = new System.Drawing.Point(495, 17);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(160, 41);
            this.pnlDate.TabIndex = 1;
            this.pnlDate.Visible = false;
            // 
            // lbCalendar
            // 
            this.lbCalendar.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_Calendar;
            this.lbCalendar.Location = new System.Drawing.Point(122, 6);
            this.lbCalendar.Name = "lbCalendar";
            this.lbCalendar.Size = new System.Drawing.Size(28, 27);
            this.lbCalendar.TabIndex = 1;
            // 
            // lbDate
            // 
            this.lbDate.AutoSize = true;
            this.lbDate.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbDate.ForeColor = System.Drawing.Color.DimGray;
            this.lbDate.Location = new System.Drawing.Point(12, 10);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(37, 20);
            this.lbDate.TabIndex = 0;
            this.lbDate.Text = "全部";
            this.lbDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlSearch
            // 
            this.pnlSearch.BackgroundImage = global::LanriLor.Properties.Resources.FrmCourseBrowse_Searchframe;
            this.pnlSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlSearch.Controls.Add(this.lbSearch);
            this.pnlSearch.Controls.Add(this.tbSearch);
            this.pnlSearch.Location = new System.Drawing.Point(21, 17);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(255, 41);
            this.pnlSearch.TabIndex = 0;
            // 
            // lbSearch
            // 
            this.lbSearch.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSearch.ForeColor = System.Drawing.Color.White;
            this.lbSearch.Image = global::LanriLor.Properties.Resources.FrmCourseBrowse_Search;
            this.lbSearch.Location = new System.Drawing.Point(230, 12);
            this.lbSearch.Name = "lbSearch";
            this.lbSearch.Size = new System.Drawing.Size(16, 16);
            this.lbSearch.TabIndex = 1;
            // 
            // tbSearch
            // 
            this.tbSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.tbSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbSearch.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.tbSearch.ForeColor = System.Drawing.Color.DimGray;
            this.tbSearch.Location = new System.Drawing.Point(5, 10);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(219, 19);
            this.tbSearch.TabIndex = 0;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.Enter += new System.EventHandler(this.textBox1_Enter);
            this.tbSearch.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // timer
            // 
            this.timer.Interval = 60000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // FrmMyCourse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.ClientSize = new System.Drawing.Size(1096, 599);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMyCourse";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FrmMyCourse";
            this.panel1.ResumeLayout(false);
            this.pnlCourseList.ResumeLayout(false);
            this.pnlCourseList.PerformLayout();
            this.pnlCourseTitle.ResumeLayout(false);
            this.pnlCourseTitle.PerformLayout();
            this.pnlTitle.ResumeLayout(false);
            this.pnlDate.ResumeLayout(false);
            this.pnlDate.PerformLayout();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lbRefresh;
        private System.Windows.Forms.Panel pnlDate;
       
        private System.Windows.Forms.Label lbCalendar;
        private System.Windows.Forms.Label lbDate;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.Label lbSearch;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Panel pnlCourseTitle;
        private System.Windows.Forms.Label lbEnter;
        private System.Windows.Forms.Label lbOperate;
        private System.Windows.Forms.Label lbCourseState;
        private System.Windows.Forms.Label lbStartTime;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel pnlCourseList;
        private System.Windows.Forms.FlowLayoutPanel PanelShow;
        private VscrollbarControl.VscrollbarControl PanelScrollBar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer;
        private Label lbPurchaseCourse;

    }
}
