namespace LanriLor.Properties
{
    using System.Drawing;

    /// <summary>
    /// 程序的图片资源。原图不在本仓库中：每个名称都给出一张空白（透明）的占位图片。
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each call allocates a new 32×32 Bitmap (Format32bppArgb, all pixels transparent). Every
        /// property below calls this, so each read returns a separate object. Two reads of the same
        /// property are never reference-equal, and each Bitmap holds its own GDI+ handle that the
        /// caller should dispose once it is done with it.
        /// </summary>
        private static Bitmap Placeholder()
        {
            return new Bitmap(32, 32);
        }

        /// <summary>
        /// Reading a property inside a paint handler or loop creates a new bitmap on every read.
        /// Read it once and keep the instance if it is used repeatedly.
        /// </summary>
        internal static Bitmap BaseDataDottedlineFrame
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Background
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_CancelBox
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_CertificatesDelete
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Choice
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Delete
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_DottedLine
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_HandCharge
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Left
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Middle
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Modify
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Next
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_NotChoice
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Prior
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Recharge
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Right
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_Save
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_SaveBox
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_SolidLine
        {
            get { return Placeholder(); }
        }

        internal static Bitmap BaseData_UploadHead
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Cancel
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Close
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Confirm
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Cursor
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_DropDown
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Input
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Line
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Minimize
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_NoSelected
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_PicMouse
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_Selected
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Common_SmallBackground
        {
            get { return Placeholder(); }
        }

        internal static Bitmap CourseBrowse_Datamodify
        {
            get { return Placeholder(); }
        }

        internal static Bitmap CourseBrowse_Delete
        {
            get { return Placeholder(); }
        }

        internal static Bitmap CourseEdit_Delete
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmAnswerQuestion_Start
        {
            get { return Placeholder(); }
        }

        /// <summary>
        /// The Checked/NotChecked pairs run from A to F, six letters, matching
        /// ChoiceQuestionAnswer.ABCDEF and the answer indexes 0..5 in Question.
        /// </summary>
        internal static Bitmap FrmChooseAnswer_AChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_ANotChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_BChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_BNotChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_Background
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_CChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_CNotChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_DChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_DNotChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_EChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_ENotChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_FChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_FNotChecked
        {
            get { return Placeholder(); }
        }

        /// <summary>
        /// These two pairs cover the true/false question type, where Question.Answer 0 means × and
        /// 1 means √.
        /// </summary>
        internal static Bitmap FrmChooseAnswer_FalseChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_FalseNotChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_TrueChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmChooseAnswer_TrueNotChecked
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_HandoverControl
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_PausePatrol
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_RecyclingControl
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_StartPatrol
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_StopPatrol
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_help
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_wifi_1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_wifi_2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_wifi_3
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_wifi_4
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmClassroom_wifi_5
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourseBrowse_Calendar
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourseBrowse_Calendarframe
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourseBrowse_PurchaseCourse
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourseBrowse_Refresh
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourseBrowse_Search
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourseBrowse_Searchframe
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourseBrowse_down
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourse_ButtonFrame
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourse_NoCourse
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmCourse_StuNoCourse
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_BtnBorder
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_CameraTest
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_CameraTestFailed
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_CameraTestPass
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_CameraTips
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_DeviceError
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_DeviceNormal
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_DisableBtnBorder
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_MicTest
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_MicTestFailed
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_MicTestPass
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_MicTips
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_PreTestImg
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_SpeakerTest
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_SpeakerTestFailed
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_SpeakerTestPass
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_SpeakerTips
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmDeviceTest_TitleBg
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmLessonsEdit_Block
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmLessonsEdit_Dot
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmMinClassroom_PausePatrol
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmMinClassroom_StartPatrol
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmPrivateVoice_End
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmPrivateVoice_Start
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmQuestionResult_Background
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmQuestion_Close
        {
            get { return Placeholder(); }
        }

        internal static Bitmap FrmRankingPublish_Background
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Login_Choice
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Login_NoChoice
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Main_Background
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Main_Logo
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Main_Personal
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Main_TransverseLine
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_AllCancelRaiseHands
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_BackGround
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_BigLose
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_CancelOperator
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_CancelRaiseHands
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Center
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_ChangeControl1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_ChangeControl2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_ClassIsOver111
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_ClassIsOver2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Control1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Control2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Delete
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Desk
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Down
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Down1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Eye
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Folder1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_HandOverControl
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_InsertWhiteBoard
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_LeftBack
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_LeftShift1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_LeftShift2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_LeftShift4
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_LeftShift5
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Lose
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MidCancelOperator
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MidCancelRaiseHands
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MidOperator
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MidRaiseHands
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MinLose
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MiniCancelOperator
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MiniCancelRaiseHands
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MiniOperator
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MiniRaiseHands
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MoveRight1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MoveRight2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MoveRight4
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_MoveRight5
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_NoSelecte
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_NotHead
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_NotPPT
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_NotSynchronization
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_NotVideo
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_NotWhiteBoard
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Operator
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Photograph1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Photograph2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_RaiseHands
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Selected
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_SendOut
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Synchronization
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Time
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Up
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_Up1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_UploadIcon
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_User
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_screencap1
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_screencap2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_screencap3
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_screencap4
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_screencap5
        {
            get { return Placeholder(); }
        }

        internal static Bitmap Video_screencap_bg
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_ColorBGImage
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Curve
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_DottedLine
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_DoublePoint
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Ellipse
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Eraser
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_black
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_blue
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_gray
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_green
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_orange
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_red
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_transparent
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_white
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Fill_yellow
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_IncompleteYes
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_LaserPen
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_black
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_blue
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_gray
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_green
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_orange
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_red
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_transparent
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_white
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Line_yellow
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_LittleTriangle
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_MainBackground
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Maximum
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Mouse
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_MouseIncompleteYes
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_MouseNo
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_MouseYes
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_No
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Picture
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Rectangle
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Screenshot
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_SelectFont
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_SinglePoint
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_SolidLine
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Stop
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Text
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Thickness
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Triangle
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_Yes
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_choose
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_secondary
        {
            get { return Placeholder(); }
        }

        internal static Bitmap WhiteBoard_zhong
        {
            get { return Placeholder(); }
        }

        /// <summary>
        /// Identifiers containing Chinese characters are legal in C#. Renaming one breaks every
        /// caller that uses the current name.
        /// </summary>
        internal static Bitmap p_下拉按钮
        {
            get { return Placeholder(); }
        }

        internal static Bitmap p_实心圆
        {
            get { return Placeholder(); }
        }

        internal static Bitmap p_橙色框
        {
            get { return Placeholder(); }
        }

        internal static Bitmap p_灰色_2
        {
            get { return Placeholder(); }
        }

        internal static Bitmap p_白色框
        {
            get { return Placeholder(); }
        }

        internal static Bitmap p_空心圆_状态
        {
            get { return Placeholder(); }
        }

        internal static Bitmap pause_focus
        {
            get { return Placeholder(); }
        }

        internal static Bitmap pause_normal
        {
            get { return Placeholder(); }
        }

        internal static Bitmap start_focus
        {
            get { return Placeholder(); }
        }

        internal static Bitmap start_normal
        {
            get { return Placeholder(); }
        }

        internal static Bitmap stop_focus
        {
            get { return Placeholder(); }
        }

        internal static Bitmap stop_normal
        {
            get { return Placeholder(); }
        }

        internal static Bitmap volume_mute
        {
            get { return Placeholder(); }
        }

        internal static Bitmap volume_normal
        {
            get { return Placeholder(); }
        }
    }
}
