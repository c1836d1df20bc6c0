using System;
using System.Text;

namespace LanriLor.Utility
{
    /// <summary>
    /// 字节转换：课堂内通过 TransBufferEx 发送的播放器指令（JSON 文本）按 UTF-8 编码
    /// </summary>
    public static class ByteConvertHelper
    {
        /// <summary>
        /// 字符串转字节数组（UTF-8）；null 视为空串
        /// </summary>
        public static byte[] StringToBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text ?? string.Empty);
        }
    }
}
