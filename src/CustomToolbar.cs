/*
 * Builds a custom whiteboard toolbar out of picture-box buttons and turns clicks on them into
 * calls on a WhiteBoardConnector, covering tool view types, line and fill colours, line width,
 * dash style, text format, image insertion, screen capture and removal of drawn views. InitToolbar
 * must run first: it stores the connector, hides the connector's built-in toolbar, hooks the
 * canvas mouse events and creates every control the handlers use. All state is static. Selected
 * and OldSelected track the active tool and drive the highlight handling in SelectedStop. Paired
 * boolean flags let one button open and close its popup on alternate clicks, and CloseSelect and
 * CloseColor reset those flags. Percent, which WhiteBoardZoom sets, converts mouse positions into
 * page positions when erasing and stamping marks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using OMCS.Passive;
using ESBasic;
using OMCS.Passive.WhiteBoard;
using OMCS.Engine.Paint;
using OMCS.Engine.Paint.Views;

namespace LanriLor
{
    /// <summary>
    /// Every member is static, so the process holds one toolbar and one connector; calling
    /// InitToolbar again replaces the stored controls and subscribes the canvas handlers a second
    /// time.
    /// </summary>
    class CustomToolbar
    {
        /// <summary>
        /// The scoring button. Its Tag (1, 2 or 3, set from the submenu) chooses which mark image
        /// Canvas_MouseDown inserts.
        /// </summary>
        private static PictureBox pbYesOrNo;
        /// <summary>
        /// The Tag values 1, 2 and 3 map to the Line, UpArrow and DoubleArrow view types, both here
        /// and in the submenu handler.
        /// </summary>
        private static PictureBox PbLine;
        /// <summary>
        /// The Tag values 1, 2 and 3 map to the Rectangle, Ellipse and Triangle view types.
        /// </summary>
        private static PictureBox PbGraphical;
        /// <summary>
        /// One three-slot submenu shared by the line, shape, scoring and thickness buttons. Its Tag
        /// (1 line, 2 shape, 3 score, 4 thickness) tells lbIncompleteYes_MouseClick which button a
        /// slot click applies to.
        /// </summary>
        private static Panel pnlSelect;
        /// <summary>
        /// The three submenu slots keep fixed Tags 1, 2 and 3. Whichever button opens the menu
        /// rewrites their images.
        /// </summary>
        private static PictureBox pbSelectOne;
        private static PictureBox pbSelectTwo;
        private static PictureBox pbSelectThree;

        private static PictureBox pbDottedLine;
        private static PictureBox pbthickness;
        /// <summary>
        /// The nine-swatch colour panel. Its Tag routes a swatch click: 1 goes to SetLineColor and
        /// 2 goes to SetFilledColor.
        /// </summary>
        private static Panel pnlBGColor;
        private static PictureBox pbFillColor;
        private static PictureBox pbLineColor;

        private static ToolTip toolTip;

        private static PictureBox PbFreeBrush;

        /// <summary>
        /// Toggle flags for pnlSelect. When a flag is true, the next click on its button shows the
        /// menu; each click shows the panel using the flag's value and then inverts the flag.
        /// </summary>
        private static bool LineFlag = true;
        private static bool GraphicalFlag = true;
        private static bool YesOrNoFlag = true;
        private static bool ThicknessFlag = true;

        /// <summary>
        /// Only the eraser button sets this flag to true. While it is set, a canvas click removes
        /// the view under the pointer, and a press-and-drag removes views along the way.
        /// </summary>
        private static bool EraserFlag = false;
        /// <summary>
        /// While this flag is set, every left mouse-down on the canvas stamps the mark chosen by
        /// pbYesOrNo.Tag.
        /// </summary>
        private static bool ScoreFlag = false;
        /// <summary>
        /// False means solid lines. The dotted-line button flips the flag before passing it to
        /// SetLineDash.
        /// </summary>
        private static bool DottedLineFlag = false;

        /// <summary>
        /// Toggle flags for pnlBGColor; they follow the same rule as the pnlSelect flags.
        /// </summary>
        private static bool LineColorFlag = true;
        private static bool FillColorFlag = true;
        private static bool PenColorFlag = true;

        /// <summary>
        /// Any value outside 1 to 4 is converted as 100 percent, including the 0 that
        /// WhiteBoardZoom stores on zoom-out.
        /// </summary>
        private static int Percent = 1;     //页面缩放，默认100，75（Percent=4），100（Percent=1），125（Percent=2），150（Percent=3）

        private static PictureBox pbSelected;   //将种类图片作为当前选择显示
        /// <summary>
        /// The same codes, 0 to 7, are the switch cases in selectMouseForPicAndScr and
        /// SelectedStop.
        /// </summary>
        private static int Selected = 0;        //依次是鼠标/自由画笔/线/图形/插入文本/橡皮/激光笔/打分
        /// <summary>
        /// Holds the previous tool code so that SelectedStop can clear that button's highlight. The
        /// value -1 matches no case, so nothing is cleared.
        /// </summary>
        private static int OldSelected = -1;        //依次是鼠标/自由画笔/线/图形/插入文本/橡皮/激光笔/打分
        private static PictureBox PbMouse;
        private static PictureBox PbText;
        private static PictureBox PbEraser;
        private static PictureBox PbLaserPen;

        private static Panel pnlBG;     //白板背景
        private static Panel pnlMainBackground;
        private static PictureBox pbScreenshot;
        private static PictureBox pbPicture;

        private static PictureBox pbSelectFont;

        /// <summary>
        /// Set only by InitToolbar. Every handler dereferences it, so no handler may run before
        /// InitToolbar.
        /// </summary>
        private static WhiteBoardConnector whiteBoardConnector1;

        /// <summary>
        /// Creates the control tree and wires it to the connector. Tool buttons sit on the left, 35
        /// px apart, starting at Left 15 (15, 50, …, 260). Setting buttons run leftward from 1230
        /// in 35 px steps down to 1020. All buttons are 34 px square and sit 12 px below the top of
        /// the 57 px strip.
        /// </summary>
        public static void InitToolbar(WhiteBoardConnector whiteBoardConnector)
        {
            // pnlBG is not parented here. ToolbarVisible(false, …) attaches it and places the
            // connector inside it.
            pnlBG = new Panel();//白板背景的初始化
            pnlBG.Top = 57;
            pnlBG.Left = 0;
            pnlBG.Width = 1280;
            pnlBG.Height = 663;

            whiteBoardConnector.ToolBarVisiable = false;//去掉白板原有的工具栏
            // These canvas handlers are added, not replaced, so each call to InitToolbar adds
            // another set.
            whiteBoardConnector.Canvas.MouseDown += new MouseEventHandler(Canvas_MouseDown);
            whiteBoardConnector.Canvas.MouseUp += new MouseEventHandler(Canvas_MouseUp);
            whiteBoardConnector.Canvas.MouseClick += new MouseEventHandler(Canvas_MouseClick);
            // The page is 10 px smaller in each direction than the 1280 × 663 background panel
            // that will hold the connector.
            whiteBoardConnector.PageSize = new Size(1270, 653);
            whiteBoardConnector.DisplayPageBorder = false;
            whiteBoardConnector1 = whiteBoardConnector;
            #region 工具栏按钮
            pnlMainBackground = new Panel();
            pnlMainBackground.Left = 0;
            pnlMainBackground.Top = 0;
            pnlMainBackground.Width = 1280;
            pnlMainBackground.Height = 57;
            pnlMainBackground.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_MainBackground;
            // Clicking empty space on the strip closes both popups and resets their toggle flags.
            pnlMainBackground.MouseClick += new MouseEventHandler(pnlMainBackground_MouseClick);

            //鼠标
            PbMouse = new PictureBox();
            // The pointer tool is active at start (Selected = 0), so this button starts with the
            // highlight image. It gets no MouseLeave handler, so the highlight stays when the
            // mouse moves off it, until SelectedStop adds one.
            PbMouse.Left = 15;
            PbMouse.Top = 12;
            PbMouse.Width = 34;
            PbMouse.Height = 34;
            PbMouse.BackColor = System.Drawing.Color.Transparent;
            PbMouse.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Mouse;
            PbMouse.BackgroundImageLayout = ImageLayout.Center;
            PbMouse.Parent = pnlMainBackground;
            // The same hover handler is shared by every strip button and swatch. It shows the
            // highlight image and a Hand or No cursor depending on IsManager.
            PbMouse.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            PbMouse.MouseClick += new MouseEventHandler(PbMouse_MouseClick);
            PbMouse.Image = LanriLor.Properties.Resources.WhiteBoard_choose;

            //自由画笔
            PbFreeBrush = new PictureBox();
            PbFreeBrush.Left = 50;
            PbFreeBrush.Top = 12;
            PbFreeBrush.Width = 34;
            PbFreeBrush.Height = 34;
            PbFreeBrush.BackColor = System.Drawing.Color.Transparent;
            PbFreeBrush.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Curve;
            PbFreeBrush.BackgroundImageLayout = ImageLayout.Center;
            PbFreeBrush.Parent = pnlMainBackground;
            PbFreeBrush.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            // The leave handler clears the hover image. SelectedStop removes it from the active
            // tool's button, and that is what keeps the active tool highlighted.
            PbFreeBrush.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            PbFreeBrush.MouseClick += new MouseEventHandler(PbFreeBrush_MouseClick);

            //线条线条类型
            PbLine = new PictureBox();
            PbLine.Left = 85;
            PbLine.Top = 12;
            PbLine.Width = 34;
            PbLine.Height = 34;
            PbLine.BackColor = System.Drawing.Color.Transparent;
            PbLine.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line;
            PbLine.BackgroundImageLayout = ImageLayout.Center;
            PbLine.Parent = pnlMainBackground;
            PbLine.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            PbLine.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            PbLine.MouseClick += new MouseEventHandler(PbLine_MouseClick);
            // Starts on the plain line. The submenu handler overwrites this Tag.
            PbLine.Tag = 1;//直线

            //图形类型
            PbGraphical = new PictureBox();
            PbGraphical.Left = 120;
            PbGraphical.Top = 12;
            PbGraphical.Width = 34;
            PbGraphical.Height = 34;
            PbGraphical.BackColor = System.Drawing.Color.Transparent;
            PbGraphical.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Rectangle;
            PbGraphical.BackgroundImageLayout = ImageLayout.Center;
            PbGraphical.Parent = pnlMainBackground;
            PbGraphical.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            PbGraphical.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            PbGraphical.MouseClick += new MouseEventHandler(PbRectangle_MouseClick);
            // Starts on the rectangle. PbRectangle_MouseClick reads this Tag to reapply the last
            // chosen shape.
            PbGraphical.Tag = 1;//矩形

            //插入文本
            PbText = new PictureBox();
            PbText.Left = 155;
            PbText.Top = 12;
            PbText.Width = 34;
            PbText.Height = 34;
            PbText.BackColor = System.Drawing.Color.Transparent;
            PbText.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Text;
            PbText.BackgroundImageLayout = ImageLayout.Center;
            PbText.Parent = pnlMainBackground;
            PbText.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            PbText.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            PbText.MouseClick += new MouseEventHandler(PbText_MouseClick);

            //橡皮擦
            PbEraser = new PictureBox();
            PbEraser.Left = 190;
            PbEraser.Top = 12;
            PbEraser.Width = 34;
            PbEraser.Height = 34;
            PbEraser.BackColor = System.Drawing.Color.Transparent;
            PbEraser.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Eraser;
            PbEraser.BackgroundImageLayout = ImageLayout.Center;
            PbEraser.Parent = pnlMainBackground;
            PbEraser.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            PbEraser.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            PbEraser.MouseClick += new MouseEventHandler(PbEraser_MouseClick);
            //激光笔
            PbLaserPen = new PictureBox();
            PbLaserPen.Left = 225;
            PbLaserPen.Top = 12;
            PbLaserPen.Width = 34;
            PbLaserPen.Height = 34;
            PbLaserPen.BackColor = System.Drawing.Color.Transparent;
            PbLaserPen.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_LaserPen;
            PbLaserPen.BackgroundImageLayout = ImageLayout.Center;
            PbLaserPen.Parent = pnlMainBackground;
            PbLaserPen.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            PbLaserPen.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            PbLaserPen.MouseClick += new MouseEventHandler(PbLaserPen_MouseClick);

            //灵动课件红勾叉点勾
            pbYesOrNo = new PictureBox();
            pbYesOrNo.Left = 260;
            pbYesOrNo.Top = 12;
            pbYesOrNo.Width = 34;
            pbYesOrNo.Height = 34;
            pbYesOrNo.BackColor = System.Drawing.Color.Transparent;
            pbYesOrNo.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Yes;
            pbYesOrNo.BackgroundImageLayout = ImageLayout.Center;
            pbYesOrNo.Parent = pnlMainBackground;
            pbYesOrNo.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbYesOrNo.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbYesOrNo.MouseClick += new MouseEventHandler(lbYesOrNo_MouseClick);
            // Starts on the tick mark, which Canvas_MouseDown stamps while ScoreFlag is set.
            pbYesOrNo.Tag = 1;//勾

            //笔芯粗细
            pbthickness = new PictureBox();
            // The setting buttons on the right are the only buttons that WhiteBoardZoom moves; the
            // tool buttons on the left keep their positions.
            pbthickness.Left = 1230;
            pbthickness.Top = 12;
            pbthickness.Width = 34;
            pbthickness.Height = 34;
            pbthickness.BackColor = System.Drawing.Color.Transparent;
            pbthickness.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Thickness;
            pbthickness.BackgroundImageLayout = ImageLayout.Center;
            pbthickness.Parent = pnlMainBackground;
            pbthickness.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbthickness.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbthickness.MouseClick += new MouseEventHandler(pbthickness_MouseClick);

            //画笔虚线
            pbDottedLine = new PictureBox();
            pbDottedLine.Left = 1195;
            pbDottedLine.Top = 12;
            pbDottedLine.Width = 34;
            pbDottedLine.Height = 34;
            pbDottedLine.BackColor = System.Drawing.Color.Transparent;
            pbDottedLine.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_SolidLine;
            pbDottedLine.BackgroundImageLayout = ImageLayout.Center;
            pbDottedLine.Parent = pnlMainBackground;
            pbDottedLine.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbDottedLine.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbDottedLine.MouseClick += new MouseEventHandler(pbDottedLine_MouseClick);

            //填充颜色
            pbFillColor = new PictureBox();
            pbFillColor.Left = 1160;
            pbFillColor.Top = 12;
            pbFillColor.Width = 34;
            pbFillColor.Height = 34;
            pbFillColor.BackColor = System.Drawing.Color.Transparent;
            pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_transparent;
            pbFillColor.BackgroundImageLayout = ImageLayout.Center;
            pbFillColor.Parent = pnlMainBackground;
            pbFillColor.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbFillColor.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbFillColor.MouseClick += new MouseEventHandler(pbFillColor_MouseClick);

            //线条颜色
            pbLineColor = new PictureBox();
            pbLineColor.Left = 1125;
            pbLineColor.Top = 12;
            pbLineColor.Width = 34;
            pbLineColor.Height = 34;
            pbLineColor.BackColor = System.Drawing.Color.Transparent;
            pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_gray;
            pbLineColor.BackgroundImageLayout = ImageLayout.Center;
            pbLineColor.Parent = pnlMainBackground;
            pbLineColor.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbLineColor.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbLineColor.MouseClick += new MouseEventHandler(pbLineColor_MouseClick);

            //文字选择
            pbSelectFont = new PictureBox();
            pbSelectFont.Left = 1090;
            pbSelectFont.Top = 12;
            pbSelectFont.Width = 34;
            pbSelectFont.Height = 34;
            pbSelectFont.BackColor = System.Drawing.Color.Transparent;
            pbSelectFont.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_SelectFont;
            pbSelectFont.BackgroundImageLayout = ImageLayout.Center;
            pbSelectFont.Parent = pnlMainBackground;
            pbSelectFont.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbSelectFont.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbSelectFont.MouseClick += new MouseEventHandler(pbSelectFont_MouseClick);

            //插入图片
            pbPicture = new PictureBox();
            pbPicture.Left = 1055;
            pbPicture.Top = 12;
            pbPicture.Width = 34;
            pbPicture.Height = 34;
            pbPicture.BackColor = System.Drawing.Color.Transparent;
            pbPicture.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Picture;
            pbPicture.BackgroundImageLayout = ImageLayout.Center;
            pbPicture.Parent = pnlMainBackground;
            pbPicture.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbPicture.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbPicture.MouseClick += new MouseEventHandler(pbPicture_MouseClick);

            //截图
            pbScreenshot = new PictureBox();
            pbScreenshot.Left = 1020;
            pbScreenshot.Top = 12;
            pbScreenshot.Width = 34;
            pbScreenshot.Height = 34;
            pbScreenshot.BackColor = System.Drawing.Color.Transparent;
            pbScreenshot.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Screenshot;
            pbScreenshot.BackgroundImageLayout = ImageLayout.Center;
            pbScreenshot.Parent = pnlMainBackground;
            pbScreenshot.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
            pbScreenshot.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbScreenshot.MouseClick += new MouseEventHandler(pbScreenshot_MouseClick);

            //线条类型/图形/灵动教学勾的三级菜单
            pnlSelect = new Panel();
            pnlSelect.Visible = false;
            // Each opener moves the panel to its own Left minus 10. With a 54 px panel over a 34
            // px button, that centres the panel: (54 − 34) / 2 = 10.
            pnlSelect.Left = pbYesOrNo.Left - 10;
            pnlSelect.Top = -2;
            // The panel is parented to the canvas rather than the strip, so it is drawn over the
            // drawing page.
            pnlSelect.Parent = whiteBoardConnector.Canvas;
            pnlSelect.BackgroundImage = global::LanriLor.Properties.Resources.WhiteBoard_zhong;
            pnlSelect.BackgroundImageLayout = ImageLayout.Stretch;
            pnlSelect.Width = 54;
            pnlSelect.Height = 93;
            pnlSelect.BackColor = Color.Transparent;

            // The slots are 27 px high and stacked at Top 1, 29 and 57, so each starts 28 px below
            // the previous one inside the 93 px panel.
            pbSelectOne = new PictureBox();
            pbSelectOne.Left = 6;
            pbSelectOne.Top = 1;
            pbSelectOne.Width = 42;
            pbSelectOne.Height = 27;
            pbSelectOne.BackColor = System.Drawing.Color.Transparent;
            pbSelectOne.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Yes;
            pbSelectOne.BackgroundImageLayout = ImageLayout.Center;
            pbSelectOne.Parent = pnlSelect;
            // Submenu slots use their own hover handler, which overlays a different image from the
            // strip buttons.
            pbSelectOne.MouseEnter += new EventHandler(lbYes_MouseEnter);
            pbSelectOne.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbSelectOne.MouseClick += new MouseEventHandler(lbIncompleteYes_MouseClick);
            // Slot Tags never change. Only the images change with the menu that is open.
            pbSelectOne.Tag = 1;//勾

            pbSelectTwo = new PictureBox();
            pbSelectTwo.Left = 6;
            pbSelectTwo.Top = 29;
            pbSelectTwo.Width = 42;
            pbSelectTwo.Height = 27;
            pbSelectTwo.BackColor = System.Drawing.Color.Transparent;
            pbSelectTwo.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_No;
            pbSelectTwo.BackgroundImageLayout = ImageLayout.Center;
            pbSelectTwo.Parent = pnlSelect;
            pbSelectTwo.MouseEnter += new EventHandler(lbYes_MouseEnter);
            pbSelectTwo.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbSelectTwo.MouseClick += new MouseEventHandler(lbIncompleteYes_MouseClick);
            pbSelectTwo.Tag = 2;//叉

            pbSelectThree = new PictureBox();
            pbSelectThree.Left = 6;
            pbSelectThree.Top = 57;
            pbSelectThree.Width = 42;
            pbSelectThree.Height = 27;
            pbSelectThree.BackColor = System.Drawing.Color.Transparent;
            pbSelectThree.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_IncompleteYes;
            pbSelectThree.BackgroundImageLayout = ImageLayout.Center;
            pbSelectThree.Parent = pnlSelect;
            pbSelectThree.MouseEnter += new EventHandler(lbYes_MouseEnter);
            pbSelectThree.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            pbSelectThree.MouseClick += new MouseEventHandler(lbIncompleteYes_MouseClick);
            pbSelectThree.Tag = 3;//点勾

            //提示
            toolTip = new ToolTip();
            toolTip.SetToolTip(PbText, "插入文本");
            toolTip.SetToolTip(PbEraser, "橡皮擦");
            toolTip.SetToolTip(PbMouse, "指针");
            toolTip.SetToolTip(PbFreeBrush, "自由画笔");
            toolTip.SetToolTip(PbGraphical, "图形");
            toolTip.SetToolTip(PbLine, "线条");
            toolTip.SetToolTip(PbLaserPen, "激光笔");
            toolTip.SetToolTip(pbYesOrNo, "打分");
            toolTip.SetToolTip(pbScreenshot, "截图");
            toolTip.SetToolTip(pbPicture, "插入图片");
            toolTip.SetToolTip(pbDottedLine, "线条类型：实线");
            toolTip.SetToolTip(pbFillColor, "填充颜色");
            toolTip.SetToolTip(pbLineColor, "线条颜色");
            toolTip.SetToolTip(pbSelectFont, "文字选择");
            toolTip.SetToolTip(pbthickness, "笔芯");

            //颜色选择子菜单
            pnlBGColor = new Panel();
            // Starts hidden. The line colour, fill colour and free brush buttons position it, set
            // its Tag and toggle it.
            pnlBGColor.Visible = false;
            pnlBGColor.Top = -2;
            pnlBGColor.Parent = whiteBoardConnector.Canvas;
            pnlBGColor.BackgroundImage = global::LanriLor.Properties.Resources.WhiteBoard_ColorBGImage;
            pnlBGColor.BackgroundImageLayout = ImageLayout.Stretch;
            pnlBGColor.Width = 114;
            pnlBGColor.Height = 146;
            pnlBGColor.BackColor = System.Drawing.Color.Transparent;

            // Lays the nine swatches out in a 3 × 3 grid: column (i − 1) % 3 times 34 px plus 6,
            // row (i − 1) / 3 times 36 px plus 30. For example, i = 5 gives Left 40 and Top 66,
            // and i = 9 gives Left 74 and Top 102, so the last column ends at 108 inside the 114
            // px panel.
            for (int i = 1; i < 10; i++)
            {
                PictureBox pbColor = new PictureBox();
                pbColor.Left = 6 + (i - 1) % 3 * 34;
                pbColor.Top = 30 + (i - 1) / 3 * 36;
                pbColor.Width = 34;
                pbColor.Height = 34;
                pbColor.BackColor = System.Drawing.Color.Transparent;
                switch (i)
                {
                    case 1: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_gray;
                        toolTip.SetToolTip(pbColor, "灰色");
                        break;
                    case 2: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_white;
                        toolTip.SetToolTip(pbColor, "白色");
                        break;
                    case 3: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_black;
                        toolTip.SetToolTip(pbColor, "黑色");
                        break;
                    case 4: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_blue;
                        toolTip.SetToolTip(pbColor, "蓝色");
                        break;
                    case 5: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_green;
                        toolTip.SetToolTip(pbColor, "绿色");
                        break;
                    case 6: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_orange;
                        toolTip.SetToolTip(pbColor, "橙色");
                        break;
                    case 7: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_red;
                        toolTip.SetToolTip(pbColor, "红色");
                        break;
                    case 8: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_yellow;
                        toolTip.SetToolTip(pbColor, "黄色");
                        break;
                    case 9: pbColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_transparent;
                        toolTip.SetToolTip(pbColor, "透明");
                        break;
                }
                pbColor.BackgroundImageLayout = ImageLayout.Center;
                pbColor.Parent = pnlBGColor;
                pbColor.MouseEnter += new EventHandler(lbYesOrNo_MouseEnter);
                pbColor.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                pbColor.MouseClick += new MouseEventHandler(pbColor_MouseClick);
                // The swatch index matches the case numbers in pbColor_MouseClick, which picks the
                // RGB value from it.
                pbColor.Tag = i;
            }

            //三角标签
            List<PictureBox> pbList = new List<PictureBox>();
            pbList.Add(PbLine);
            pbList.Add(pbYesOrNo);
            pbList.Add(pbthickness);
            pbList.Add(pbLineColor);
            pbList.Add(pbFillColor);
            pbList.Add(PbGraphical);
            pbList.Add(pbDottedLine);

            for (int i = 0; i < pbList.Count; i++)
            {
                PictureBox pbLittleTriangle = new PictureBox();
                pbLittleTriangle.Left = 28;
                pbLittleTriangle.Top = 28;
                pbLittleTriangle.Width = 5;
                pbLittleTriangle.Height = 5;
                pbLittleTriangle.BackColor = System.Drawing.Color.Transparent;
                pbLittleTriangle.BackgroundImage = global::LanriLor.Properties.Resources.WhiteBoard_LittleTriangle;
                pbLittleTriangle.BackgroundImageLayout = ImageLayout.Center;
                pbLittleTriangle.Parent = pbList[i];
            }

            pbSelected = new PictureBox();
            // Placed exactly over the pointer button and given the same highlight image.
            pbSelected.Left = PbMouse.Left;
            pbSelected.Top = PbMouse.Top;
            pbSelected.Width = 34;
            pbSelected.Height = 34;
            pbSelected.BackColor = System.Drawing.Color.Transparent;
            pbSelected.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_choose;
            pbSelected.BackgroundImageLayout = ImageLayout.Center;
            pbSelected.Parent = pnlMainBackground;
            #endregion
        }

        #region 画布鼠标事件

        //橡皮擦状态下点击删除
        static void Canvas_MouseClick(object sender, MouseEventArgs e)
        {
            // Works with Canvas_MouseDown's drag handling: in eraser mode, a single click also
            // removes the view at the click point.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            if (EraserFlag)
            {
                delete(e);
            }
        }

        //设置字体
        private static void pbSelectFont_MouseClick(object sender, MouseEventArgs e)
        {
            // Closes both popups before the modal dialog opens. The chosen font and colour are
            // applied only when the dialog returns OK; cancelling leaves the text format
            // unchanged.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }

            CloseColor();
            CloseSelect();
            FontDialog fd = new FontDialog();
            fd.ShowColor = true;
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Color fontcolor = fd.Color;     //字体颜色
                Font font = fd.Font;            //字体
                whiteBoardConnector1.SetTextFormat(font, fontcolor);

            }
        }

        //设置线条颜色
        private static void pbLineColor_MouseClick(object sender, MouseEventArgs e)
        {
            // A toggle. The first click sees LineColorFlag true, shows the panel and sets the flag
            // false; the second click hides the panel and sets the flag true. The other two colour
            // flags are reset so that switching from the fill button opens the panel on the first
            // click.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            pnlBGColor.Visible = LineColorFlag;
            LineColorFlag = !LineColorFlag;
            FillColorFlag = true;
            PenColorFlag = true;
            // Centres the 114 px panel on the 34 px button: (114 − 34) / 2 = 40.
            pnlBGColor.Left = pbLineColor.Left - 40;
            pnlBGColor.Tag = 1;
            // Closes the shared submenu so that only one popup is open at a time.
            CloseSelect();
        }

        //颜色选择
        private static void pbColor_MouseClick(object sender, MouseEventArgs e)
        {
            // CloseColor runs first, so the panel hides and all colour flags reset, whichever
            // swatch is clicked. Both Tags are read as boxed ints: the swatch Tag comes from
            // InitToolbar, and the panel Tag is set by the button that opened the panel.
            CloseColor();
            PictureBox pb = (PictureBox)sender;
            int whatcolor = (int)pb.Tag;//线条颜色、填充颜色、画笔颜色的哪种
            int whatbutton = (int)pnlBGColor.Tag;//按的是线条颜色、填充颜色、画笔颜色的哪个
            // Tag 1 is set by both the line colour button and the free brush button. A colour
            // picked after opening the panel from the brush therefore also goes through
            // SetLineColor and changes pbLineColor's icon.
            if (whatbutton == 1)
            {
                switch (whatcolor)
                {
                    case 1: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(129, 129, 129));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_gray;
                        break;
                    case 2: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(255, 255, 255));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_white;
                        break;
                    case 3: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(0, 0, 0));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_black;
                        break;
                    case 4: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(0, 0, 255));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_blue;
                        break;
                    case 5: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(0, 129, 0));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_green;
                        break;
                    case 6: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(255, 165, 0));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_orange;
                        break;
                    case 7: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(255, 0, 0));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_red;
                        break;
                    case 8: whiteBoardConnector1.SetLineColor(System.Drawing.Color.FromArgb(255, 255, 0));
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_yellow;
                        break;
                    // Swatch 9 passes Color.Transparent instead of an RGB value. A swatch index
                    // outside 1 to 9 changes nothing.
                    case 9: whiteBoardConnector1.SetLineColor(System.Drawing.Color.Transparent);
                        pbLineColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line_transparent;
                        break;
                }
            }
            else if (whatbutton == 2)
            {
                // The same nine colours applied as the fill colour. They update the fill button's
                // icon instead of the line button's.
                switch (whatcolor)
                {
                    case 1: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(129, 129, 129));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_gray;
                        break;
                    case 2: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(255, 255, 255));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_white;
                        break;
                    case 3: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(0, 0, 0));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_black;
                        break;
                    case 4: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(0, 0, 255));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_blue;
                        break;
                    case 5: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(0, 129, 0));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_green;
                        break;
                    case 6: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(255, 165, 0));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_orange;
                        break;
                    case 7: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(255, 0, 0));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_red;
                        break;
                    case 8: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.FromArgb(255, 255, 0));
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_yellow;
                        break;
                    case 9: whiteBoardConnector1.SetFilledColor(System.Drawing.Color.Transparent);
                        pbFillColor.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Fill_transparent;
                        break;
                }
            }
        }

        //设置填充颜色
        private static void pbFillColor_MouseClick(object sender, MouseEventArgs e)
        {
            // Same toggle and centring as the line colour button, but it tags the panel 2 so that
            // the swatch goes to SetFilledColor.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            pnlBGColor.Visible = FillColorFlag;
            FillColorFlag = !FillColorFlag;
            LineColorFlag = true;
            PenColorFlag = true;
            pnlBGColor.Left = pbFillColor.Left - 40;
            pnlBGColor.Tag = 2;
            CloseSelect();
        }

        //关闭二级菜单和子菜单
        private static void pnlMainBackground_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks on empty strip space close both popups and reset every toggle flag.
            CloseSelect();
            CloseColor();
        }

        //设置笔芯粗细
        private static void pbthickness_MouseClick(object sender, MouseEventArgs e)
        {
            // Reuses the shared submenu with Tag 4, showing three widths that the submenu handler
            // maps to 3, 6 and 10. It does not change Selected, so the active tool stays as it is.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            
            PictureBox pb = (PictureBox)sender;
            pnlSelect.Left = pb.Left - 10;
            pnlSelect.Tag = 4;
            pbSelectOne.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Thickness;
            pbSelectTwo.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_secondary;
            pbSelectThree.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Maximum;

            // Toggles the menu. The other three menu flags are reset so that the next line, shape
            // or score click opens the menu on the first click.
            pnlSelect.Visible = ThicknessFlag;
            ThicknessFlag = !ThicknessFlag;

            GraphicalFlag = true;
            LineFlag = true;
            YesOrNoFlag = true;
            CloseColor();
        }

        //虚线
        private static void pbDottedLine_MouseClick(object sender, MouseEventArgs e)
        {
            // A two-state switch with no popup. The flag flips first, so the first click starts
            // from false and ends with dashed lines.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            DottedLineFlag = !DottedLineFlag;
            if (DottedLineFlag)
            {
                pbDottedLine.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_DottedLine;
                toolTip.SetToolTip(pbDottedLine, "线条类型：虚线");
            }
            else
            {
                pbDottedLine.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_SolidLine;
                toolTip.SetToolTip(pbDottedLine, "线条类型：实线");
            }
            // The connector receives the new state after the icon and tooltip have been updated to
            // match it.
            whiteBoardConnector1.SetLineDash(DottedLineFlag);
            CloseSelect();
            CloseColor();
        }

        //选择哪个鼠标态（插入图片和屏幕截图用，见下）
        private static void selectMouseForPicAndScr()
        {
            // Moves the highlight back to the pointer button by clearing whichever tool button is
            // active. When Selected is already 0, no case matches and nothing changes.
            switch (Selected)
            {
                case 1: SelectMouse(PbFreeBrush); break;
                case 2: SelectMouse(PbLine); break;
                case 3: SelectMouse(PbGraphical); break;
                case 4: SelectMouse(PbText); break;
                case 5: SelectMouse(PbEraser); break;
                case 6: SelectMouse(PbLaserPen); break;
                case 7: SelectMouse(pbYesOrNo); break;
            }
        }

        //插入图片
        private static void pbPicture_MouseClick(object sender, MouseEventArgs e)
        {
            // Drops eraser and scoring modes and returns to pointer mode with the Cursor view type
            // before asking the connector to insert an image from a file.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            CloseSelect();
            CloseColor();
            ScoreFlag = false;
            EraserFlag = false;
            selectMouseForPicAndScr();
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Cursor);
            whiteBoardConnector1.InsertImageFromFile();
        }

        //截图
        private static void pbScreenshot_MouseClick(object sender, MouseEventArgs e)
        {
            // Follows the same reset sequence as picture insertion, then starts the connector's
            // screen capture.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            CloseSelect();
            CloseColor();
            ScoreFlag = false;
            EraserFlag = false;
            selectMouseForPicAndScr();
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Cursor);
            whiteBoardConnector1.CaptureScreen();
        }

        //橡皮擦的相关函数
        private static void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Subscribed only from a left press in eraser mode until the matching MouseUp, so it
            // removes views along a drag. It resets the view type to None on every move.
            delete(e);
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.None);
        }
        /// <summary>
        /// Converts a canvas point to page coordinates by dividing by the zoom percentage. With
        /// Percent 3 (150), a point at (300, 150) becomes (200, 100). The division is integer
        /// division, so 301 also maps to 200.
        /// </summary>
        private static void delete(MouseEventArgs e)
        {
            int percent = 100;
            if (Percent == 1)
                percent = 100;
            else if (Percent == 2)
                percent = 125;
            else if (Percent == 3)
                percent = 150;
            else if (Percent == 4)
                percent = 75;
            whiteBoardConnector1.RemoveView(new System.Drawing.Point(e.X * 100 / percent, e.Y * 100 / percent));
        }
        /// <summary>
        /// Unsubscribes the drag-erase handler. A new delegate to the same static method compares
        /// equal, so this removes one earlier subscription. The removal happens only while
        /// EraserFlag is still set.
        /// </summary>
        private static void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            if (EraserFlag)
            {
                whiteBoardConnector1.Canvas.MouseMove -= new MouseEventHandler(Canvas_MouseMove);
            }
        }

        //选择鼠标态
        private static void SelectMouse(Control control)
        {
            // Clears the given button's highlight and gives it back its leave handler, then makes
            // the pointer the selected tool with a persistent highlight. It does not change the
            // connector's view type; callers do that when needed.
            PictureBox pbTemp = (PictureBox)control;
            pbTemp.Image = null;
            pbTemp.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
            Selected = 0;
            OldSelected = -1;
            PbMouse.Image = LanriLor.Properties.Resources.WhiteBoard_choose;
            PbMouse.MouseLeave -= new EventHandler(lbYesOrNo_MouseLeave);
        }

        //使画布能自由操作
        static void Canvas_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-click cancels: the toolbar returns to pointer mode, eraser and scoring are
            // cleared, and the method returns before any erasing or stamping.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            CloseSelect();
            CloseColor();
            if (e.Button == MouseButtons.Right)
            {
                selectMouseForPicAndScr();
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Cursor);
                EraserFlag = false;
                ScoreFlag = false;
                return;
            }
            if (EraserFlag)//橡皮擦状态
            {
                // Each left press in eraser mode adds the move handler once, and MouseUp removes
                // it once.
                whiteBoardConnector1.Canvas.MouseMove += new MouseEventHandler(Canvas_MouseMove);
            }
            // After one press with the line, shape, text or laser tool, the toolbar highlight
            // returns to the pointer. The connector's view type is not changed here.
            switch (Selected)
            {
                case 2: SelectMouse(PbLine); break;
                case 3: SelectMouse(PbGraphical); break;
                case 4: SelectMouse(PbText); break;
                case 6: SelectMouse(PbLaserPen); break;
            }

            if (ScoreFlag)//勾叉
            {
                // Uses the same Percent-to-percentage conversion as delete, so stamps land on the
                // page point under the cursor at any zoom.
                int percent = 100;
                if (Percent == 1)
                    percent = 100;
                else if (Percent == 2)
                    percent = 125;
                else if (Percent == 3)
                    percent = 150;
                else if (Percent == 4)
                    percent = 75;
                // The Tag (1 tick, 2 cross, 3 partial tick) comes from the submenu; any other
                // value inserts nothing.
                int whatBt = (int)pbYesOrNo.Tag;
                if (whatBt == 1)
                {
                    whiteBoardConnector1.InsertImage(LanriLor.Properties.Resources.WhiteBoard_MouseYes, new System.Drawing.Point(e.X * 100 / percent, e.Y * 100 / percent));
                }
                else if (whatBt == 2)
                {
                    whiteBoardConnector1.InsertImage(LanriLor.Properties.Resources.WhiteBoard_MouseNo, new System.Drawing.Point(e.X * 100 / percent, e.Y * 100 / percent));
                }
                else if (whatBt == 3)
                {
                    whiteBoardConnector1.InsertImage(LanriLor.Properties.Resources.WhiteBoard_MouseIncompleteYes, new System.Drawing.Point(e.X * 100 / percent, e.Y * 100 / percent));
                }
                // Sets the view type to None after stamping, as in scoring mode.
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.None);
            }
        }

        //关闭二级菜单
        private static void CloseSelect()
        {
            // Hides the shared submenu and resets all four menu flags, so the next click on any
            // menu button opens it.
            pnlSelect.Visible = false;
            GraphicalFlag = true;
            LineFlag = true;
            YesOrNoFlag = true;
            ThicknessFlag = true;
        }
        //关闭三级菜单
        private static void CloseColor()
        {
            // Hides the colour panel and resets its three flags.
            pnlBGColor.Visible = false;
            LineColorFlag = true;
            FillColorFlag = true;
            PenColorFlag = true;
        }
        #endregion

        #region 工具栏按钮
        //橡皮擦
        private static void PbEraser_MouseClick(object sender, MouseEventArgs e)
        {
            // Uses the view type None, so the connector draws nothing while clicks and drags
            // remove views through delete.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            ScoreFlag = false;
            EraserFlag = true;
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.None);
            CloseSelect();
            CloseColor();
            // Saves the old code before setting the new one, so that SelectedStop can clear the
            // previous button's highlight.
            OldSelected = Selected;
            Selected = 5;
            SelectedStop(sender);
        }

        //激光笔
        private static void PbLaserPen_MouseClick(object sender, MouseEventArgs e)
        {
            // Calls the connector's laser pointer state change without setting a view type, then
            // marks the laser tool (6) as selected.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            ScoreFlag = false;
            EraserFlag = false;
            whiteBoardConnector1.ChangeLaserPointerState();
            CloseSelect();
            CloseColor();
            OldSelected = Selected;
            Selected = 6;//激光笔
            SelectedStop(sender);
        }

        //插入文本
        private static void PbText_MouseClick(object sender, MouseEventArgs e)
        {
            // Uses the Text view type and records code 4, which Canvas_MouseDown uses to move the
            // highlight back to the pointer after one press.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            ScoreFlag = false;
            EraserFlag = false;
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Text);
            CloseSelect();
            CloseColor();
            OldSelected = Selected;
            Selected = 4;
            SelectedStop(sender);
        }

        //选择鼠标态
        private static void PbMouse_MouseClick(object sender, MouseEventArgs e)
        {
            // Uses the Cursor view type. Re-clicking while the pointer is already active reaches
            // SelectedStop with equal codes and changes no highlight.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }
            ScoreFlag = false;
            EraserFlag = false;
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Cursor);
            CloseSelect();
            CloseColor();
            OldSelected = Selected;
            Selected = 0;
            SelectedStop(sender);
        }

        //自由画笔
        private static void PbFreeBrush_MouseClick(object sender, MouseEventArgs e)
        {
            // Chooses FreePen and also toggles the colour panel under the brush. The panel is
            // tagged 1, so the picked colour is applied with SetLineColor.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }

            ScoreFlag = false;
            EraserFlag = false;
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.FreePen);
            CloseSelect();
            pnlBGColor.Visible = PenColorFlag;
            PenColorFlag = !PenColorFlag;
            FillColorFlag = true;
            LineColorFlag = true;
            pnlBGColor.Left = PbFreeBrush.Left - 40;
            pnlBGColor.Tag = 1;
            OldSelected = Selected;
            Selected = 1;
            SelectedStop(sender);
        }

        //图形
        private static void PbRectangle_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the shape button applies the shape last chosen in the submenu (from its
            // Tag) and also toggles the submenu, whose slots are filled with the three shape
            // images.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }

            ScoreFlag = false;
            EraserFlag = false;
            PictureBox pb = (PictureBox)sender;
            pnlSelect.Left = pb.Left - 10;
            pnlSelect.Tag = 2;
            pbSelectOne.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Rectangle;
            pbSelectTwo.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Ellipse;
            pbSelectThree.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Triangle;
            int whatline = (int)pb.Tag;
            if (whatline == 1)
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Rectangle);
            else if (whatline == 2)
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Ellipse);
            else if (whatline == 3)
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Triangle);

            pnlSelect.Visible = GraphicalFlag;
            GraphicalFlag = !GraphicalFlag;
            LineFlag = true;
            YesOrNoFlag = true;
            ThicknessFlag = true;
            CloseColor();
            OldSelected = Selected;
            Selected = 3;
            SelectedStop(sender);
        }


        //线条类型
        private static void PbLine_MouseClick(object sender, MouseEventArgs e)
        {
            // Works like the shape button. It applies the line style stored in PbLine.Tag and
            // toggles the submenu with the three line-style images under Tag 1.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }

            ScoreFlag = false;
            EraserFlag = false;
            PictureBox pb = (PictureBox)sender;
            pnlSelect.Left = pb.Left - 10;
            pnlSelect.Tag = 1;
            pbSelectOne.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Line;
            pbSelectTwo.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_SinglePoint;
            pbSelectThree.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_DoublePoint;


            int whatline = (int)pb.Tag;
            if (whatline == 1)
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Line);
            else if (whatline == 2)
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.UpArrow);
            else if (whatline == 3)
                whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.DoubleArrow);

            pnlSelect.Visible = LineFlag;
            LineFlag = !LineFlag;
            GraphicalFlag = true;
            YesOrNoFlag = true;
            ThicknessFlag = true;
            CloseColor();
            OldSelected = Selected;
            Selected = 2;//选择线条
            SelectedStop(sender);
        }

        //灵动课件红勾叉点勾
        private static void lbYesOrNo_MouseClick(object sender, MouseEventArgs e)
        {
            // Enters scoring mode and sets the view type to None, so that left presses on the
            // canvas only stamp marks. It opens the submenu with the three mark images under Tag
            // 3.
            if (!whiteBoardConnector1.IsManager)
            {
                return;
            }

            EraserFlag = false;
            ScoreFlag = true;
            PictureBox pb = (PictureBox)sender;
            pnlSelect.Left = pb.Left - 10;
            pnlSelect.Tag = 3;//打分二级菜单
            pbSelectOne.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_Yes;
            pbSelectTwo.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_No;
            pbSelectThree.BackgroundImage = LanriLor.Properties.Resources.WhiteBoard_IncompleteYes;
            whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.None);
            pnlSelect.Visible = YesOrNoFlag;
            YesOrNoFlag = !YesOrNoFlag;
            GraphicalFlag = true;
            LineFlag = true;
            ThicknessFlag = true;
            CloseColor();
            OldSelected = Selected;
            Selected = 7;
            SelectedStop(sender);
        }

        //线条类型 图型 灵动教学打分小菜单
        private static void lbIncompleteYes_MouseClick(object sender, MouseEventArgs e)
        {
            // Handles a submenu slot click. The panel's Tag selects which strip button takes the
            // slot's image and Tag and which connector call follows. The menu is closed afterwards
            // in every case.
            PictureBox pb = (PictureBox)sender;
            int whatmunu = (int)pb.Parent.Tag;//二级菜单内容
            int whatbt = (int)pb.Tag;
            if (whatmunu == 1)//线条类型
            {
                // Copying the slot image makes the strip button show the current choice.
                PbLine.BackgroundImage = pb.BackgroundImage;
                PbLine.Tag = whatbt;
                if (whatbt == 1)
                    whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Line);
                else if (whatbt == 2)
                    whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.UpArrow);
                else if (whatbt == 3)
                    whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.DoubleArrow);
            }
            else if (whatmunu == 2)//图型
            {
                PbGraphical.BackgroundImage = pb.BackgroundImage;
                PbGraphical.Tag = whatbt;
                if (whatbt == 1)
                    whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Rectangle);
                else if (whatbt == 2)
                    whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Ellipse);
                else if (whatbt == 3)
                    whiteBoardConnector1.SetCurrentViewType(OMCS.Engine.Paint.Views.ViewType.Triangle);
            }
            else if (whatmunu == 3)//如果是 灵动教学打分 菜单
            {
                // Only the choice is recorded here. The mark is inserted on the next canvas press
                // while ScoreFlag is set.
                pbYesOrNo.BackgroundImage = pb.BackgroundImage;
                pbYesOrNo.Tag = whatbt;//设置 勾、叉、完全正确按钮的Tag信息
            }
            else if (whatmunu == 4)//笔芯
            {
                // The thickness button takes the slot's image, but its Tag is not set; the slot
                // number chooses the width directly.
                pbthickness.BackgroundImage = pb.BackgroundImage;
                if (whatbt == 1)
                    whiteBoardConnector1.SetLineWidth(3);
                else if (whatbt == 2)
                    whiteBoardConnector1.SetLineWidth(6);
                else if (whatbt == 3)
                    whiteBoardConnector1.SetLineWidth(10);
            }
            CloseSelect();
        }

        //鼠标经过二级菜单栏的方块
        private static void lbYes_MouseEnter(object sender, EventArgs e)
        {
            // The hover overlay for submenu slots. The shared leave handler clears it again.
            PictureBox pictureBox = (PictureBox)sender;
            pictureBox.Image = LanriLor.Properties.Resources.WhiteBoard_Stop;
            pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        //鼠标离开时去掉背景
        private static void lbYesOrNo_MouseLeave(object sender, EventArgs e)
        {
            // Clearing Image removes only the overlay; BackgroundImage, the button's icon, is
            // untouched.
            PictureBox pictureBox = (PictureBox)sender;
            pictureBox.Image = null;
        }
        private static void lbYesOrNo_MouseEnter(object sender, EventArgs e)
        {
            // Non-managers get the No cursor, matching the click handlers that return early when
            // IsManager is false.
            PictureBox pictureBox = (PictureBox)sender;
            pictureBox.Image = LanriLor.Properties.Resources.WhiteBoard_choose;
            if (whiteBoardConnector1.IsManager)
            {
                pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            else
            {
                pictureBox.Cursor = System.Windows.Forms.Cursors.No;
            }
        }
        /// <summary>
        /// Moves the persistent highlight. The clicked button already shows the hover image, so
        /// removing its leave handler keeps that image. The previous button gets its leave handler
        /// back and its image cleared. Equal codes mean the same tool was clicked again, so nothing
        /// changes; the value -1 matches no case.
        /// </summary>
        private static void SelectedStop(object sender)
        {
            PictureBox pb = (PictureBox)sender;
            if (OldSelected == Selected)
            {
                return;
            }
            switch (OldSelected)
            {
                case 0:
                    PbMouse.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    PbMouse.Image = null;
                    break;
                case 1:
                    PbFreeBrush.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    PbFreeBrush.Image = null;
                    break;
                case 2:
                    PbLine.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    PbLine.Image = null;
                    break;
                case 3:
                    PbGraphical.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    PbGraphical.Image = null;
                    break;
                case 4:
                    PbText.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    PbText.Image = null;
                    break;
                case 5:
                    PbEraser.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    PbEraser.Image = null;
                    break;
                case 6:
                    PbLaserPen.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    PbLaserPen.Image = null;
                    break;
                case 7:
                    pbYesOrNo.MouseLeave += new EventHandler(lbYesOrNo_MouseLeave);
                    pbYesOrNo.Image = null;
                    break;
            }
            pb.MouseLeave -= new EventHandler(lbYesOrNo_MouseLeave);
        }
        /// <summary>
        /// Must run after InitToolbar. Passing true removes both panels from their parent, and
        /// places the connector in pnlWhiteBoard hidden. Passing false puts both panels in
        /// pnlWhiteBoard, and places the connector in pnlBG shown.
        /// </summary>
        public static void ToolbarVisible(bool flag, Panel pnlWhiteBoard)
        {

            if (flag)
            {
                //载入工具栏
                pnlBG.Parent = null;
                pnlMainBackground.Parent = null;
                whiteBoardConnector1.Parent = pnlWhiteBoard;
                whiteBoardConnector1.Visible = false;
            }
            else
            {
                pnlBG.Parent = pnlWhiteBoard;
                pnlMainBackground.Parent = pnlWhiteBoard;
                whiteBoardConnector1.Parent = pnlBG;
                whiteBoardConnector1.Visible = true;

            }
        }
        #endregion
        /// <summary>
        /// Switches between two layouts, chosen by the strip width. From 1280 it grows the strip to
        /// 1920 and pnlBG to 1920 × 983, and sets 150 percent zoom. The setting buttons shift by
        /// 640 so that they keep their distance from the right edge; for example, the thickness
        /// button moves from 1230 to 1870, 50 px from the edge both times.
        /// </summary>
        public static void WhiteBoardZoom()
        {
            if (pnlMainBackground.Width == 1280)
            {
                pnlMainBackground.Width += 640;
                pnlBG.Width += 640;
                pnlBG.Height += 320;
                pbthickness.Left += 640;
                pbDottedLine.Left += 640;
                pbFillColor.Left += 640;
                pbLineColor.Left += 640;
                pbSelectFont.Left += 640;
                pbPicture.Left += 640;
                pbScreenshot.Left += 640;

                whiteBoardConnector1.ZoomFactor = WhiteBoardZoomFactor.Percent_150;
                Percent = 3;
            }
            else
            {
                // Reverses the growth exactly. The Percent value of 0 stored here is converted as
                // 100 percent in delete and Canvas_MouseDown, the same as the initial value 1.
                pnlMainBackground.Width -= 640;
                pnlBG.Width -= 640;
                pnlBG.Height -= 320;
                pbthickness.Left -= 640;
                pbDottedLine.Left -= 640;
                pbFillColor.Left -= 640;
                pbLineColor.Left -= 640;
                pbSelectFont.Left -= 640;
                pbPicture.Left -= 640;
                pbScreenshot.Left -= 640;
                whiteBoardConnector1.ZoomFactor = WhiteBoardZoomFactor.Percent_100;
                Percent = 0;
            }
        }
    }
}
