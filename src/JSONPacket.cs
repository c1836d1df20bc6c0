/*
 * Defines the message shapes exchanged as JSON. JSONPacket holds a code and the sender's nickname
 * and serializes whole objects with Json.NET, so fields and properties added by subclasses are
 * included. Subclasses add payloads for courseware download, page turning, deletion and refresh,
 * video playback and sync, chat, video settings, remote video, bit rate, question publishing,
 * results and reminders. Several build on one another; for example, JSONSynchronousVideo also
 * carries JSONAdministrator's operator and speaker list and JSONPPT's page fields.
 * JSONPlayerPacket stands apart.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Newtonsoft.Json;
using LanriLor.Model;
using LanriLor.WebReference;

namespace LanriLor
{
    public class JSONPacket
    {
        public CODE Code { get; set; }
        public string Nickname { get; set; }
        public string GetJson()
        {
            // Serializes the runtime type, so a JSONChat, for example, also emits its Message
            // alongside Code and Nickname.
            return JsonConvert.SerializeObject(this);           
        }
        public byte[] GetBytes()
        {
            // Produces the same JSON text as GetJson, encoded as UTF-8. Each ASCII character takes
            // one byte and each Chinese nickname character takes three.
            string s = JsonConvert.SerializeObject(this);
            return System.Text.Encoding.UTF8.GetBytes(s);
        }
    }

    /// <summary>
    /// 下载传输类
    /// </summary>
    public class JSONDownload : JSONPacket
    {
        public int CoursewareId;
    }

    /// <summary>
    /// 翻页类
    /// </summary>
    public class JSONPPT : JSONPacket
    {
        public bool CanPPT;
        /// <summary>
        /// 当前课件ID
        /// </summary>
        public int CoursewareId;
        /// <summary>
        /// 当前课件页号
        /// </summary>
        public int CoursewareImageIndex;
    }
    public class JSONDeleteCourseware : JSONPacket
    {
        public List<int> DeleteCoursewareIdList;
    }

    public class JSONRefreshCourseware : JSONDeleteCourseware
    {
        public int ChooseCoursewareId;
    }
    public class JSONPlayVideo : JSONPacket
    {
        public int ChooseVideoId { get; set; }
        public bool isNeedStop { get; set; }
    }
    /// <summary>
    /// 管理指令类
    /// </summary>
    public class JSONAdministrator : JSONPPT
    {
        /// <summary>
        /// A second CODE value next to the inherited Code, so both appear in the same JSON object.
        /// </summary>
        public CODE Operator;
        //选中允许发言名单
        public List<int> SpeakStudentList;
    }
    /// <summary>
    /// 课件视频信息类
    /// </summary>
    public class JSONSynchronousVideo : JSONAdministrator
    {
        /// <summary>
        /// 课件视频ID
        /// </summary>
        public int CoursewareVideoId { get; set; }

        /// <summary>
        /// 视频是否暂停
        /// </summary>
        public int IsPause { get; set; }

        /// <summary>
        /// 播放进度
        /// </summary>
        public double Position { get; set; }

        /// <summary>
        /// 声音
        /// </summary>
        public int Vol { get; set; }        
    }

    public class JSONVideo : JSONPacket
    {
        public VideoType Type { get; set; }
        public bool hightBitrate { get; set; }
    }

    /// <summary>
    ///群聊（私聊:设置/取消）類
    /// </summary>
    public class JSONChat : JSONPacket
    {
        public string Message { get; set; }
    }

    public class JSONVideoSet : JSONPacket
    {
        public VideoQuality VideoQuality;
    }
    public class JSONSRemote : JSONPacket
    {
        public int RemoteAnyChatId;
    }

    /// <summary>
    /// Derives from JSONAdministrator, not JSONSRemote, so besides RemoteAnyChatId it carries the
    /// page, operator and speaker-list fields.
    /// </summary>
    public class JSONSRemoteVideo : JSONAdministrator
    {
        public int RemoteAnyChatId;
    }

    public class JSONBitRate : JSONSRemote
    {
        public VideoType VideoType;
        public bool HeightBitRate;
    }

    /// <summary>
    /// 题目及其备注信息
    /// </summary>
    public class JSONAnswer : JSONPacket  //发布试题使用
    {
        public Question Question;

        public int Countdown { get; set; }
        /// <summary>
        /// 备注信息
        /// </summary>
        public string QuestionRemarks { get; set; }
        public int LessonId { get; set; }
    }
    /// <summary>
    /// 发布结果
    /// </summary>
    public class JSONPublishResult : JSONPacket
    {
        /// <summary>
        /// 题目集合
        /// </summary>
        public List<JSONAnswer> AnswerList;
        /// <summary>
        /// 标准答案
        /// </summary>
        public int RightAnswer { get; set; }
    }
    /// <summary>
    /// 课堂结束提醒
    /// </summary>
    public class JSONClassOverRemind : JSONPacket
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// 课件下载完成提醒
    /// </summary>
    public class JSONDonwladEndMessage : JSONPacket
    {
        public string Message { get; set; }
    }

    public class JSONPlayerPacket
    {
        /// <summary>
        /// Uses JCPLAYERCODE and the key NickName, so its JSON differs from JSONPacket's, and it
        /// has no GetJson or GetBytes of its own.
        /// </summary>
        public JCPLAYERCODE Code { get; set; }
        public string NickName { get; set; }
        public int Value { get; set; }
    }
}
