/*
 * Runs a test classroom window driven by AnyChat notifications that arrive as window messages.
 * Login stores the local user, room and configuration, then starts a server connection. WndProc
 * routes each reply to a handler: a successful connect leads to platform login, login leads to
 * entering the room, and entering the room starts local head and desktop video. A failure at any
 * of these steps is logged and ends the process. The remote user list is filled from the
 * online-user notification and updated as users enter and leave the room, and the buttons open or
 * close the selected user's remote streams.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ANYCHATAPI;
using LanriLor.Utility;
using LanriLor.WebReference;
using static LanriLor.Utility.ConfigUtility;
using LanriLor.Model;

namespace LanriLor
{
    public class FrmTest : Form
    {
        #region 属性定义
        /// <summary>
        /// Login fills UserId, Nickname and UserType. AnyChatId is only assigned in LoginSystem
        /// from the login notification, so anything that runs earlier must not depend on it.
        /// </summary>
        private User _localUser = new User();
        /// <summary>
        /// Room to enter once platform login succeeds; it stays 1 unless Login supplies another id.
        /// </summary>
        private int _roomId = 1;
        /// <summary>
        /// Set by btnStartHead_Click and read by btnEndVideo_Click, so closing ends the stream that
        /// was opened even if the list selection has changed since.
        /// </summary>
        private User remoteHead;
        private User remoteDesk;
        #region 配置对像
        /// <summary>
        /// Stored by Login and only used when the room is entered, where it is passed to
        /// ZalreVia.StartLocalVideo.
        /// </summary>
        private ConfigData _configData;
        #endregion
        #endregion

        #region 方法定义
        /// <summary>
        /// 构造函数，初始化组件。
        /// </summary>
        public FrmTest()
        {
            InitializeComponent();
            // Reading Handle creates the window if needed, so SystemSetting.Init gets the same
            // handle on which WndProc receives the notifications.
            SystemSetting.Init(this.Handle, null);
        }
        #endregion

        #region 创建控件
        private IContainer components;
        private GroupBox localHeadGroup;
        private GroupBox remoteHeadGroup;
        private GroupBox whiteBoardGroup;
        private Panel whiteBoardPanel;
        private Panel localHeadPnl;
        private Panel remoteHeadPnl;
        private Button btnStartHead;
        private Button btnEndHead;
        private ListBox lbRemote;
        private Label label1;
        private GroupBox groupBox1;
        private Panel localDeskPnl;
        private GroupBox remoteDeskGroup;
        private Panel remoteDeskPnl;
        private Button btnEndDesk;
        private Button btnStartDesk;
        #endregion

        #region 教师登录处理
        /// <summary>
        /// 进入视频会议室处理后
        /// </summary>
        private void EnterRoom(Message m)
        {
            // LParam holds the result code of the room request, and 0 means success. Local video
            // is then started with the AnyChatId saved earlier by LoginSystem.
            if (m.LParam.ToInt32() == 0)
            {
                //成功进入会议室
                // 发送本地视频
                ZalreVia.StartLocalVideo(localHeadPnl, localDeskPnl, _configData, false, _localUser.AnyChatId);
            }
            else
            {
                // Any nonzero code is written to the log and shown to the user, and the process
                // ends with exit code -1.
                Log.Append(("ACLogin failed. " + m.LParam.ToInt32()), true);
                System.Environment.Exit(-1);
            }
        }

        /// <summary>
        /// 连接服务器后
        /// </summary>
        private void Connect(Message m)
        {
            // Reached after Login's Connect call; LParam 0 means the server connection succeeded.
            if (m.LParam.ToInt32() == 0)
            {
                //登录到视频平台
                string strUserID = string.Format("0,{0},{1},{2},false,false", _localUser.UserId.ToString(), ((int)_localUser.UserType).ToString(), _localUser.Nickname);
                // The result comes back as a login-system notification, which LoginSystem handles.
                AnyChatCoreSDK.Login(strUserID, "", 0);
            }
            else
            {
                Log.Append(("无法连接服务器，请检查网络。" + m.LParam.ToInt32()), true);
                System.Environment.Exit(-1);
            }
        }

        /// <summary>
        /// 登录视频平台
        /// </summary>
        private void LoginSystem(Message m)
        {
            if (m.LParam.ToInt32() == 0)
            {
                // On success WParam carries the id the platform assigned to this client. It is
                // stored and shown in the title before the room is requested, because EnterRoom
                // later starts local video under this id.
                _localUser.AnyChatId = m.WParam.ToInt32();
                this.Text = "AnyChatId：  " + _localUser.AnyChatId.ToString();
                //成功登录平台,进入会议室                
                AnyChatCoreSDK.EnterRoom(_roomId, "", 0);
            }
            else
            {
                Log.Append(("ACLogin failed. " + m.LParam.ToInt32()), true);
                System.Environment.Exit(-1);
            }
        }

        /// <summary>
        /// 在线用户列表
        /// </summary>
        private void OnLineUser()
        {
            int userNumber;
            // Each user returned becomes one entry whose Value is the AnyChatId and whose Text is
            // the nickname. New entries are appended after any entries already in the list.
            List<User> list = ZalreVia.GetUserList(out userNumber);
            foreach (User item in list)
            {
                ComboBoxItem cbitem = new ComboBoxItem();
                cbitem.Value = item.AnyChatId;
                cbitem.Text = item.Nickname;
                this.lbRemote.Items.Add(cbitem);
            }
        }

        /// <summary>
        /// 用户进出房间事件
        /// </summary>
        private void UserAtRoom(Message m)
        {
            int id = m.WParam.ToInt32();
            // Only LParam 1 counts as entering; any other value is handled as leaving.
            bool bEnterRoom = m.LParam.ToInt32() == 1 ? true : false;
            if (bEnterRoom == false)
            {
                #region 有人退出房间
                // Removes the first entry whose Value equals the id. The break ends the loop right
                // after Remove, before the enumerator would touch the changed collection. An id
                // not in the list leaves it unchanged.
                foreach (object obj in this.lbRemote.Items)
                {
                    ComboBoxItem cbItem = (ComboBoxItem)obj;
                    if (cbItem.Value == id)
                    {
                        this.lbRemote.Items.Remove(obj);
                        break;
                    }
                }
                #endregion
            }
            else
            {
                #region 有人进入房间
                // The newcomer's details are fetched by id, so the entry has the same Value and
                // Text form as those added by OnLineUser.
                User user = ZalreVia.GetRemoteUser(id);
                ComboBoxItem cbitem = new ComboBoxItem();
                cbitem.Value = user.AnyChatId;
                cbitem.Text = user.Nickname;
                this.lbRemote.Items.Add(cbitem);
                #endregion
            }
        }
        #endregion

        #region AnyChat消息处理
        /// <summary>
        /// 重写WndProc方法，以便接收全局消息。
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                #region 连接服务器消息
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_CONNECT://连接服务器消息                       
                    Connect(m);
                    break;
                #endregion
                #region 登录到视频会议器消息
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_LOGINSYSTEM://消息                       
                    LoginSystem(m);
                    break;
                #endregion
                #region 进入房间消息
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_ENTERROOM://进入房间消息
                    EnterRoom(m);
                    break;
                #endregion
                #region 在线用户消息
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_ONLINEUSER://在线用户消息                    
                    OnLineUser();
                    break;
                #endregion
                #region 用户进入退出房间事件
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_USERATROOM:
                    UserAtRoom(m);
                    break;
                #endregion

                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_LINKCLOSE://连接关闭事件
                    // A closed link only shows a notice; unlike the login steps, the process keeps
                    // running.
                    MessageBox.Show("网络连接已断开。");
                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_LOGINMESSAGE:// 登陆信息事件

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_CAMERASTATE://摄像头状态改变事件

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_CHATMODE://聊天模式改变事件

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_FRIENDSTATUS://好友状态改变事件

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_INBUFSIZECHANGE://输入缓冲区大小发生变化

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_MICSTATE://麦克风状态改变事件

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_PRIVATEREQUEST://私聊事件

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_PRIVATEEXIT://退出私聊事件

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_PRIVATEECHO://私聊响应(Invite/Quick)

                    break;
                case (int)CoreConfig.AnyChatNotifyMessage.WM_GV_CONNECTSTATE://网络连接状态变化

                    break;
            }
            // Every message, whether handled above or not, is still passed to the base form so
            // normal window processing continues.
            base.WndProc(ref m);
        }
        #endregion

        #region 登录视频系统
        /// <summary>
        /// Only starts the chain: the connect result arrives later as a WM_GV_CONNECT message. The
        /// user, configuration and room must therefore be stored before Connect is called.
        /// </summary>
        public void Login(int userId, string nickname, UserType userType, int roomId, ConfigData configData)
        {
            this._localUser.UserId = userId;
            this._localUser.Nickname = nickname;
            this._localUser.UserType = userType;

            this._configData = configData;
            this._roomId = roomId;

            // The application GUID is handed to the SDK as option 300 before the connection is
            // opened.
            AnyChatCoreSDK.SetSDKOption(300, ZalreVia.AppGuid, ZalreVia.AppGuid.Length);
            //连接服务器
            AnyChatCoreSDK.Connect(ZalreVia.ServerDomain, ZalreVia.ServerPort);
        }
        #endregion

        #region 视频通信

        #region 视频方法
        /// <summary>
        /// 刷新远程Pnl中的视频位置。包括Visible属性，Parent属性以及位置属性等。
        /// </summary>
        public void RefreshVideoPos(User enterUser, VideoType videoType, Panel remotePnl)
        {
            ZalreVia.RefreshRemoteVideoPos(enterUser.AnyChatId, videoType, remotePnl);
        }

        /// <summary>
        /// 打开学生端的远程视频
        /// </summary>
        /// <param name="enterUser">教学点</param>
        /// <param name="videoType">学生视频类型</param>
        /// <param name="remotePnl">学生视频显示Pnl</param>
        private void StartRemoteVideo(User enterUser, VideoType videoType, Panel remotePnl, bool hightBitRate)
        {
            // After the stream is opened, the panel's parent group box gets its caption set; for
            // example, nickname Li with StudentDesk gives "Li（桌面）". LocalHead and any other type
            // leave the caption as it was.
            Control gb = remotePnl.Parent;
            ZalreVia.StartRemoteVideo(enterUser.AnyChatId, videoType, remotePnl);
            switch (videoType)
            {
                case VideoType.LocalHead://教师头像
                    break;
                case VideoType.StudentHead://学生头像
                    gb.Text = enterUser.Nickname + "（视频）";
                    break;
                case VideoType.StudentDesk://学生桌面
                    gb.Text = enterUser.Nickname + "（桌面）";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 关闭指定用户远程视频
        /// </summary>
        private void EndRemoteVideo(User enterUser, VideoType ideoType)
        {
            ZalreVia.EndRemoteVideo(enterUser.AnyChatId, ideoType);
        }

        /// <summary>
        /// 退出时调用关闭视频
        /// </summary>
        private void EndLocalVideo()
        {
            // Ends both the head and the desktop stream for the local user in the current room.
            ZalreVia.EndVideo(_localUser.UserId, _roomId, VideoType.StudentHead);
            ZalreVia.EndVideo(_localUser.UserId, _roomId, VideoType.StudentDesk);
        }
        /// <summary>
        /// Logs out and releases the SDK without stopping local video or leaving the room first,
        /// unlike Classroom_FormClosed.
        /// </summary>
        public void ReleaseAnyChat() 
        {
            AnyChatCoreSDK.Logout();
            AnyChatCoreSDK.Release();
        }

        /// <summary>
        /// 窗体关闭时
        /// </summary>       
        private void Classroom_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Shutdown order matters: local video is stopped and the room left while still logged
            // in, then logout runs. Release comes last because it tears down the SDK that the
            // earlier calls use.
            EndLocalVideo();
            AnyChatCoreSDK.LeaveRoom(this._roomId);
            AnyChatCoreSDK.Logout();
            AnyChatCoreSDK.Release();
        }
        #endregion
        #region 视频通信控件事件
        private void btnEndVideo_Click(object sender, EventArgs e)
        {
            // Closes the head stream of the user stored by btnStartHead_Click. This button is only
            // enabled after that click, so remoteHead is set by then.
            EndRemoteVideo(this.remoteHead, VideoType.StudentHead);
            // Repaints the panel, then swaps the button states so only the opposite action is
            // available.
            this.remoteHeadPnl.Refresh();
            this.btnStartHead.Enabled = true;
            this.btnEndHead.Enabled = false;
        }


        private void btnStartHead_Click(object sender, EventArgs e)
        {
            // Without a selection nothing opens and both buttons keep their states.
            if (this.lbRemote.SelectedItem == null)
            {
                MessageBox.Show("请选择用户！");
                return;
            }
            ComboBoxItem id = (ComboBoxItem)this.lbRemote.SelectedItem;
            // The selected entry's Value is the AnyChatId. The user fetched by it is kept in
            // remoteHead so the close button ends the same stream.
            this.remoteHead = ZalreVia.GetRemoteUser(id.Value);
            StartRemoteVideo(remoteHead, VideoType.StudentHead, this.remoteHeadPnl, false);
            this.btnStartHead.Enabled = false;
            this.btnEndHead.Enabled = true;
        }

        private void btnStartDesk_Click(object sender, EventArgs e)
        {
            if (this.lbRemote.SelectedItem == null)
            {
                MessageBox.Show("请选择用户！");
                return;
            }
            ComboBoxItem id = (ComboBoxItem)this.lbRemote.SelectedItem;
            this.remoteDesk = ZalreVia.GetRemoteUser(id.Value);
            StartRemoteVideo(remoteDesk, VideoType.StudentDesk, this.remoteDeskPnl, false);
            this.btnStartDesk.Enabled = false;
            this.btnEndDesk.Enabled = true;
        }

        private void btnEndDesk_Click(object sender, EventArgs e)
        {
            EndRemoteVideo(this.remoteDesk, VideoType.StudentDesk);
            this.remoteDeskPnl.Refresh();
            this.btnStartDesk.Enabled = true;
            this.btnEndDesk.Enabled = false;
        }
        #endregion
        #endregion

        #region Initialize Components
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


        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.localHeadGroup = new System.Windows.Forms.GroupBox();
            this.localHeadPnl = new System.Windows.Forms.Panel();
            this.remoteHeadGroup = new System.Windows.Forms.GroupBox();
            this.remoteHeadPnl = new System.Windows.Forms.Panel();
            this.whiteBoardGroup = new System.Windows.Forms.GroupBox();
            this.whiteBoardPanel = new System.Windows.Forms.Panel();
            this.btnStartHead = new System.Windows.Forms.Button();
            this.btnEndHead = new System.Windows.Forms.Button();
            this.lbRemote = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.localDeskPnl = new System.Windows.Forms.Panel();
            this.remoteDeskGroup = new System.Windows.Forms.GroupBox();
            this.remoteDeskPnl = new System.Windows.Forms.Panel();
            this.btnEndDesk = new System.Windows.Forms.Button();
            this.btnStartDesk = new System.Windows.Forms.Button();
            this.localHeadGroup.SuspendLayout();
            this.remoteHeadGroup.SuspendLayout();
            this.whiteBoardGroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.remoteDeskGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // localHeadGroup
            // 
            this.localHeadGroup.Controls.Add(this.localHeadPnl);
            this.localHeadGroup.Location = new System.Drawing.Point(9, 10);
            this.localHeadGroup.Margin = new System.Windows.Forms.Padding(1);
            this.localHeadGroup.Name = "localHeadGroup";
            this.localHeadGroup.Padding = new System.Windows.Forms.Padding(1);
            this.localHeadGroup.Size = new System.Drawing.Size(280, 208);
            this.localHeadGroup.TabIndex = 2;
            this.localHeadGroup.TabStop = false;
            this.localHeadGroup.Text = "我的头像";
            // 
            // localHeadPnl
            // 
            this.localHeadPnl.Location = new System.Drawing.Point(3, 15);
            this.localHeadPnl.Margin = new System.Windows.Forms.Padding(1);
            this.localHeadPnl.Name = "localHeadPnl";
            this.localHeadPnl.Size = new System.Drawing.Size(270, 180);
            this.localHeadPnl.TabIndex = 0;
            // 
            // remoteHeadGroup
            // 
            this.remoteHeadGroup.Controls.Add(this.remoteHeadPnl);
            this.remoteHeadGroup.Location = new System.Drawing.Point(310, 5);
            this.remoteHeadGroup.Margin = new System.Windows.Forms.Padding(1);
            this.remoteHeadGroup.Name = "remoteHeadGroup";
            this.remoteHeadGroup.Padding = new System.Windows.Forms.Padding(1);
            this.remoteHeadGroup.Size = new System.Drawing.Size(1290, 750);
            this.remoteHeadGroup.TabIndex = 3;
            this.remoteHeadGroup.TabStop = false;
            this.remoteHeadGroup.Text = "对方视频";
            // 
            // remoteHeadPnl
            // 
            this.remoteHeadPnl.Location = new System.Drawing.Point(3, 17);
            this.remoteHeadPnl.Margin = new System.Windows.Forms.Padding(1);
            this.remoteHeadPnl.Name = "remoteHeadPnl";
            this.remoteHeadPnl.Size = new System.Drawing.Size(1280, 720);
            this.remoteHeadPnl.TabIndex = 0;
            // 
            // whiteBoardGroup
            // 
            this.whiteBoardGroup.Controls.Add(this.whiteBoardPanel);
            this.whiteBoardGroup.Location = new System.Drawing.Point(1610, 250);
            this.whiteBoardGroup.Margin = new System.Windows.Forms.Padding(1);
            this.whiteBoardGroup.Name = "whiteBoardGroup";
            this.whiteBoardGroup.Padding = new System.Windows.Forms.Padding(1);
            this.whiteBoardGroup.Size = new System.Drawing.Size(280, 205);
            this.whiteBoardGroup.TabIndex = 6;
            this.whiteBoardGroup.TabStop = false;
            this.whiteBoardGroup.Text = "白板";
            // 
            // whiteBoardPanel
            // 
            this.whiteBoardPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.whiteBoardPanel.Location = new System.Drawing.Point(3, 17);
            this.whiteBoardPanel.Margin = new System.Windows.Forms.Padding(1);
            this.whiteBoardPanel.Name = "whiteBoardPanel";
            this.whiteBoardPanel.Size = new System.Drawing.Size(270, 180);
            this.whiteBoardPanel.TabIndex = 0;
            // 
            // btnStartHead
            // 
            this.btnStartHead.Location = new System.Drawing.Point(8, 606);
            this.btnStartHead.Name = "btnStartHead";
            this.btnStartHead.Size = new System.Drawing.Size(93, 23);
            this.btnStartHead.TabIndex = 10;
            this.btnStartHead.Text = "打开头像视频";
            this.btnStartHead.UseVisualStyleBackColor = true;
            this.btnStartHead.Click += new System.EventHandler(this.btnStartHead_Click);
            // 
            // btnEndHead
            // 
            this.btnEndHead.Enabled = false;
            this.btnEndHead.Location = new System.Drawing.Point(119, 606);
            this.btnEndHead.Name = "btnEndHead";
            this.btnEndHead.Size = new System.Drawing.Size(93, 23);
            this.btnEndHead.TabIndex = 12;
            this.btnEndHead.Text = "关闭头像视频";
            this.btnEndHead.UseVisualStyleBackColor = true;
            this.btnEndHead.Click += new System.EventHandler(this.btnEndVideo_Click);
            // 
            // lbRemote
            // 
            this.lbRemote.FormattingEnabled = true;
            this.lbRemote.ItemHeight = 12;
            this.lbRemote.Location = new System.Drawing.Point(9, 471);
            this.lbRemote.Name = "lbRemote";
            this.lbRemote.Size = new System.Drawing.Size(277, 100);
            this.lbRemote.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 445);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "用户清单：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.localDeskPnl);
            this.groupBox1.Location = new System.Drawing.Point(8, 223);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(1);
            this.groupBox1.Size = new System.Drawing.Size(280, 208);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "我的桌面";
            // 
            // localDeskPnl
            // 
            this.localDeskPnl.Location = new System.Drawing.Point(3, 16);
            this.localDeskPnl.Margin = new System.Windows.Forms.Padding(1);
            this.localDeskPnl.Name = "localDeskPnl";
            this.localDeskPnl.Size = new System.Drawing.Size(270, 180);
            this.localDeskPnl.TabIndex = 0;
            // 
            // remoteDeskGroup
            // 
            this.remoteDeskGroup.Controls.Add(this.remoteDeskPnl);
            this.remoteDeskGroup.Location = new System.Drawing.Point(1610, 500);
            this.remoteDeskGroup.Margin = new System.Windows.Forms.Padding(1);
            this.remoteDeskGroup.Name = "remoteDeskGroup";
            this.remoteDeskGroup.Padding = new System.Windows.Forms.Padding(1);
            this.remoteDeskGroup.Size = new System.Drawing.Size(280, 208);
            this.remoteDeskGroup.TabIndex = 18;
            this.remoteDeskGroup.TabStop = false;
            this.remoteDeskGroup.Text = "对方桌面";
            // 
            // remoteDeskPnl
            // 
            this.remoteDeskPnl.Location = new System.Drawing.Point(3, 16);
            this.remoteDeskPnl.Margin = new System.Windows.Forms.Padding(1);
            this.remoteDeskPnl.Name = "remoteDeskPnl";
            this.remoteDeskPnl.Size = new System.Drawing.Size(270, 180);
            this.remoteDeskPnl.TabIndex = 0;
            // 
            // btnEndDesk
            // 
            this.btnEndDesk.Enabled = false;
            this.btnEndDesk.Location = new System.Drawing.Point(119, 651);
            this.btnEndDesk.Name = "btnEndDesk";
            this.btnEndDesk.Size = new System.Drawing.Size(93, 23);
            this.btnEndDesk.TabIndex = 20;
            this.btnEndDesk.Text = "关闭桌面视频";
            this.btnEndDesk.UseVisualStyleBackColor = true;
            this.btnEndDesk.Click += new System.EventHandler(this.btnEndDesk_Click);
            // 
            // btnStartDesk
            // 
            this.btnStartDesk.Location = new System.Drawing.Point(8, 651);
            this.btnStartDesk.Name = "btnStartDesk";
            this.btnStartDesk.Size = new System.Drawing.Size(93, 23);
            this.btnStartDesk.TabIndex = 19;
            this.btnStartDesk.Text = "打开桌面视频";
            this.btnStartDesk.UseVisualStyleBackColor = true;
            this.btnStartDesk.Click += new System.EventHandler(this.btnStartDesk_Click);
            // 
            // FrmTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1904, 1041);
            this.Controls.Add(this.btnEndDesk);
            this.Controls.Add(this.btnStartDesk);
            this.Controls.Add(this.remoteDeskGroup);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbRemote);
            this.Controls.Add(this.btnEndHead);
            this.Controls.Add(this.btnStartHead);
            this.Controls.Add(this.whiteBoardGroup);
            this.Controls.Add(this.remoteHeadGroup);
            this.Controls.Add(this.localHeadGroup);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FrmTest";
            this.Text = "Classroom";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Classroom_FormClosed);
            this.localHeadGroup.ResumeLayout(false);
            this.remoteHeadGroup.ResumeLayout(false);
            this.whiteBoardGroup.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.remoteDeskGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
