/*
 * Keeps one process-wide white-board identity behind a single lock. Init stores the user id and
 * raises the initialised flag in the same locked step, and both properties read under that lock,
 * so once IsInit is true the id it belongs to is already stored.
 */
using System;

namespace LanriLor.WhiteBoard
{
    /// <summary>
    /// 白板会话：记录本客户端在共享白板中使用的用户身份（教室窗体构造时最先调用 Init）
    /// </summary>
    public static class Manage
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Reads as 0 until the first Init, so check IsInit before relying on it.
        /// </summary>
        private static int _userId;

        private static bool _isInit;

        /// <summary>
        /// 白板中代表本客户端的用户ID
        /// </summary>
        public static int UserId
        {
            get
            {
                lock (_lock)
                {
                    return _userId;
                }
            }
        }

        /// <summary>
        /// 是否已初始化
        /// </summary>
        public static bool IsInit
        {
            get
            {
                lock (_lock)
                {
                    return _isInit;
                }
            }
        }

        /// <summary>
        /// 以登录用户的ID初始化白板会话；每进入一次教室调用一次，后一次覆盖前一次
        /// </summary>
        public static void Init(int userId)
        {
            lock (_lock)
            {
                _userId = userId;
                _isInit = true;
            }
        }
    }
}
