namespace LanriLor.Model
{
    /// <summary>
    /// 课堂中以 AnyChat 文本消息互发的 JSON 包指令（JSONPacket.Code）。以整数发送，各端共用同一枚举。
    /// </summary>
    public enum CODE
    {
        Chat,
        ApplyRaiseHands,
        CancelRaiseHands,
        RaiseHandsFail,
        StartStudentSpeak,
        StopStudentSpeak,
        StartUserAudio,
        StopUserAudio,
        TurnOnMic,
        TurnOffMic,
        ApplyHost,
        CancelHost,
        HostFail,
        GetControl,
        CancelControl,
        AlreadyCancelControl,
        AnswerOperator,
        EnquireOperator,
        StartAnswerModel,
        EndAnswerModel,
        AnswerQuestion,
        AnswerQuestionComplete,
        PublishResult,
        DownloadCourseware,
        DeleteCourseware,
        RefreshCourseware,
        SwitchCoursewareImage,
        EnlargeCoursewareImage,
        EnquireCoursewareImage,
        EnquireCoursewareVideo,
        PushCoursewareImageToWhiteBoard,
        EnlargeWhiteBoard,
        PlayVideo,
        EnlargeOwnHeadVideo,
        EnlargeOwnDeskVideo,
        EnlargeTeacherHeadVideo,
        EnlargeTeacherDeskVideo,
        EnlargeStudentHeadVideo,
        EnlargeStudentDeskVideo,
        EnlargeStudentDeskBitRate,
        NarrowStudentDeskBitRate,
        SwitchBitRate,
        SwitchVideoSet,
        SwitchTeacherHeadVideoBitRate,
        SwitchTeacherDeskVideoBitRate,
        SwitchStudentHeadVideoBitRate,
        SwitchStudentDeskVideoBitRate,
        SetHeadHighBitRate,
        SetDeskHighBitRate,
        SetStudentHeadHighBitRate,
        SetStudentDeskHighBitRate,
        HeadCameraLose,
        DeskCameraLose,
        LimitLogin,
        ClassOverRemind,
        ClassOver
    }

    /// <summary>
    /// 视频流的种类：老师/学生的头像（挂件）与桌面摄像头。
    /// </summary>
    public enum VideoType
    {
        TeacherHead,
        TeacherDesk,
        StudentHead,
        StudentDesk,
        LocalHead
    }
}

namespace LanriLor
{
    /// <summary>
    /// 课件视频播放器（JCPlayer）同步指令。
    /// </summary>
    public enum JCPLAYERCODE
    {
        PlayOrPause,
        SeekPosition,
        StopVideo,
        UpdateVolume
    }
}
