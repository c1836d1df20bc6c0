/*
 * Talks to a remote teaching service over HTTPS and seals each request with AES under a key
 * fetched from that service. getMcryptKey must run first: it reads network time through getWebTime
 * and hashes the Unix seconds together with their hex form into an MD5 token. It posts both
 * through Post and stores the key it gets back in AES_KEY. Each request method then builds
 * "seconds|json", encrypts it with TALVOBEXAesEncrypt into URL-safe Base64 and sends it in a
 * header through HttpHandersParam, adding the OAUTH_TOKEN pair when authorize is true. Replies
 * come back as raw JSON text, and GetUserAccount shows the decode path.
 */
#region 引用
using ESBasic.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
#endregion

namespace LanriLor.Utility
{
    class TALVOBEXUtility
    {
        /// <summary>
        /// Outcome of GetUserAccount: on success Account holds the decoded balance and ErrorPrompt
        /// is empty; on failure Success is false, Account is 0 and ErrorPrompt carries the
        /// service's msg.
        /// </summary>
        public struct AccountResult
        {
            public bool Success;
            public string ErrorPrompt;
            public decimal Account;
        }

        /// <summary>
        /// Assigned only by getMcryptKey; every encrypt and decrypt call turns it into key bytes
        /// with UTF-8, so it must be set first and its UTF-8 length must be a valid AES key size
        /// (16, 24 or 32 bytes), or the cipher setup throws.
        /// </summary>
        public static string AES_KEY;//加密秘钥
        /// <summary>
        /// HttpHandersParam reads this and OAUTH_TOKEN_SECRET and joins them as "token:secret";
        /// this class never assigns either, so callers must set both before any authorized request.
        /// </summary>
        public static string OAUTH_TOKEN;//教师 token
        public static string OAUTH_TOKEN_SECRET;//教师 sec
        public static string SECRET_UID;//加密 uid

        /*获取加密秘钥*/
        public static void getMcryptKey()
        {
            /*计算登陆token*/
            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);

            // Lower-case hex with no padding, e.g. 1700000000 becomes "6553f100"; it is sent as
            // hextime and is also part of the hash input.
            string hexStr = Convert.ToString(unixTime, 16);//获取时间的16进制

            // Decimal followed by hex, e.g. "17000000006553f100", so the service can rebuild the
            // same string from hextime and check the token.
            string before_md5 = unixTime + hexStr;

            //进行32位Md5加密

            string token = "";
            // Hashes code-page bytes, but the input holds only ASCII digits and hex letters, so
            // the choice of code page does not change the result.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] buffer1 = Encoding.Default.GetBytes(before_md5);
            byte[] bytes = md5.ComputeHash(buffer1);
            md5.Clear();
            // Two lower-case hex digits per byte give a 32-character token.
            for (int x = 0; x < bytes.Length; x++)
            {
                token = token + bytes[x].ToString("x2");
            }


            string info = Post("https://www.teaching-service.example/service/config.getMcryptKey", hexStr, token);

            //解析返回值
            JObject jo = (JObject)JsonConvert.DeserializeObject(info);

            // data holds nested JSON text, so it is parsed a second time to reach mcrypt_key; if
            // any field is missing this throws and AES_KEY keeps its old value.
            string result = jo["data"].ToString();

            jo = (JObject)JsonConvert.DeserializeObject(result);

            result = jo["mcrypt_key"].ToString();

            AES_KEY = result;

        }

        /*获取授时服务器*/
        public static DateTime getWebTime()
        {
            // A failure in DNS, send or receive, or the 3-second receive timeout, falls back to
            // the local clock, so callers always get a time but it may come from the machine
            // itself.
            try
            {
                //ntp服务器
                byte[] ntpData = new byte[48];
                ntpData[0] = 0x1B;
                IPAddress[] addresses = Dns.GetHostEntry("ntp1.aliyun.com").AddressList;
                IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
                // The socket is IPv4 only, so if the first resolved address is IPv6 the connect
                // fails and the catch returns local time.
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                socket.Connect(ipEndPoint);
                socket.ReceiveTimeout = 3000;
                socket.Send(ntpData);
                socket.Receive(ntpData);
                socket.Close();
                // Bytes 40 to 47 of an NTP reply are the transmit timestamp: 32-bit seconds and a
                // 32-bit fraction counted from 1900, in network byte order.
                ulong intPart = BitConverter.ToUInt32(ntpData, 40);
                ulong fractPart = BitConverter.ToUInt32(ntpData, 44);

                // On a little-endian machine BitConverter reads the bytes reversed, so each half
                // is swapped back to its big-endian value.
                intPart = swapEndian(intPart);
                fractPart = swapEndian(fractPart);

                // The fraction is in units of 1/2^32 second; e.g. intPart 2 and fractPart
                // 0x80000000 give 2000 + 500 = 2500 ms.
                var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);
                var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((double)milliseconds);
                // The result is local time, so callers that subtract the Unix epoch get a second
                // count that includes the local UTC offset.
                return networkDateTime.ToLocalTime();
            }
            catch
            {
                return DateTime.Now;
            }

        }
/// <summary>
/// Reverses the four low bytes and drops any bits above 32, e.g. 0x11223344 becomes 0x44332211.
/// </summary>
private static uint swapEndian(ulong x)
        {
            return (uint)(((x & 0x000000ff) << 24) +
                           ((x & 0x0000ff00) << 8) +
                           ((x & 0x00ff0000) >> 8) +
                           ((x & 0xff000000) >> 24));
        }
        
        /*Post请求*/
        public static string Post(string url, string content, string content2)
        {
            // The values are inserted without form encoding; the hex time and MD5 token that
            // getMcryptKey passes hold only hex characters.
            string postData = string.Format("hextime={0}&token={1}", content, content2);
            //发送请求

            WebRequest request = WebRequest.Create(url);
            request.Method = "POST";
            request.Timeout = 3000;
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bs = encoding.GetBytes(postData);
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bs.Length;
            using (var newStream = request.GetRequestStream())
            {
                newStream.Write(bs, 0, bs.Length);
                var response = (HttpWebResponse)request.GetResponse();
                string responseText = string.Empty;
                var encodingResponse = Encoding.GetEncoding("UTF-8");
                using (var newStream2 = response.GetResponseStream())
                {
                    var streamReader = new StreamReader(newStream2, encodingResponse);
                    responseText = streamReader.ReadToEnd();
                    return responseText;
                }
            }

        }

        /*Http请求,发送加密字符串*/
        public static string HttpHandersParam(String url, String requestString, Boolean authorize)
        {
            string returnStr = "";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "post";
            // The encrypted payload travels in this header and the body stays empty;
            // TALVOBEXAesEncrypt's URL-safe Base64 keeps '+' and '/' out of it.
            request.Headers.Add("En-Params", requestString);
            if (authorize)
            {
                // login passes false here; every other request method in this class passes true.
                request.Headers.Add("OAUTH-TOKEN", OAUTH_TOKEN + ":" + OAUTH_TOKEN_SECRET);
            }

            request.Accept = "text/html, application/xhtml+xml, */*";
            request.ContentType = "application/x-www-form-urlencoded";

            // A non-success HTTP status comes out of GetResponse as a WebException; no status
            // check follows.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                returnStr = sr.ReadToEnd();
            }
            return returnStr;
        }

        /*Aes解密并转Json */
        public static JObject TALVOBEXAesDecrypt(JObject jo)
        {

            // The two replacements undo the URL-safe alphabet from TALVOBEXAesEncrypt. A missing
            // data field throws before the empty check, while an empty one returns null.
            string result = jo["data"].ToString();
            result = result.Replace("-", "+") ;
            result = result.Replace("_", "/");

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }


            // Uses the same ECB/PKCS7 setup as encryption, so a payload sealed with the current
            // AES_KEY decrypts; with a different key the padding check usually fails and throws.
            byte[] decryptBytes = Convert.FromBase64String(result);
            RijndaelManaged Aes = new RijndaelManaged
            {
                Key = System.Text.Encoding.UTF8.GetBytes(AES_KEY),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7

            };
            ICryptoTransform crypto1 = Aes.CreateDecryptor();
            byte[] b = crypto1.TransformFinalBlock(decryptBytes, 0, decryptBytes.Length);
            result = Encoding.UTF8.GetString(b);
            // The plain text is "seconds|json"; index 1 takes the text between the first and
            // second bar, and throws if there is no bar.
            result = result.Split('|')[1];
            jo = (JObject)JsonConvert.DeserializeObject(result);
            return jo;
        }

        /*Aes解密并转Json */
        public static JArray TALVOBEXAesDecryptJArray(JObject jo)
        {

            // Same steps as TALVOBEXAesDecrypt, but the decrypted JSON must be an array; an object
            // makes the cast at the end throw.
            string result = jo["data"].ToString();
            result = result.Replace("-", "+");
            result = result.Replace("_", "/");

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }


            byte[] decryptBytes = Convert.FromBase64String(result);
            RijndaelManaged Aes = new RijndaelManaged
            {
                Key = System.Text.Encoding.UTF8.GetBytes(AES_KEY),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7

            };
            ICryptoTransform crypto1 = Aes.CreateDecryptor();
            byte[] b = crypto1.TransformFinalBlock(decryptBytes, 0, decryptBytes.Length);
            result = Encoding.UTF8.GetString(b);
            result = result.Split('|')[1];
            JArray ja = (JArray)JsonConvert.DeserializeObject(result);
            return ja;
        }


        /*Aes加密*/
        public static string TALVOBEXAesEncrypt(string data)
        {
            // Every request builder here passes a non-empty "seconds|json" string, so this branch
            // only affects other callers.
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            byte[] decryptBytes = Encoding.UTF8.GetBytes(data);
            RijndaelManaged Aes = new RijndaelManaged
            {
                Key = System.Text.Encoding.UTF8.GetBytes(AES_KEY),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7

            };
            ICryptoTransform crypto1 = Aes.CreateEncryptor();
            byte[] b = crypto1.TransformFinalBlock(decryptBytes, 0, decryptBytes.Length);
            // After Base64, '+' becomes '-' and '/' becomes '_'; '=' padding is kept, and
            // TALVOBEXAesDecrypt reverses both swaps.
            String info = Convert.ToBase64String(b, 0, b.Length);
            info = info.Replace("+", "-");
            info = info.Replace("/", "_");
            return info;
        }


        /*教师登陆*/
        public static string login(string uname, string upwd)
        {
            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            // Every request builder below shares the shape "seconds|{json}", and on the decrypt
            // side everything before the first bar is dropped.
            string data = unixTime + "|{\"uname\":\"" + uname + "\",\"upwd\":\"" + upwd + "\"}";
            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/passport.JClogin";
            // Returns the raw reply text; callers parse it themselves, as GetUserAccount does for
            // getAccount.
            string param = HttpHandersParam(url, encryption, false);

            return param;
        }

        /*查询账户余额*/
        public static string getAccount(int uid)
        {

            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            // The uid goes in as a JSON string, not a number, e.g. uid 42 gives
            // "…|{\"uid\":\"42\"}".
            string data = unixTime + "|{\"uid\":\"" + uid + "\"}";
            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/user.JCaccount";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }

        public static AccountResult GetUserAccount(int userId)
        {
            AccountResult retResult;
            // The fields are set one at a time because the struct is a local created without new;
            // Success is assigned on both paths so the value can be returned.
            retResult.ErrorPrompt = string.Empty;
            retResult.Account = 0;

            string info = getAccount(userId);

            JObject jo = (JObject)JsonConvert.DeserializeObject(info);

            // Any code other than the text "1" counts as failure and msg is passed through; a
            // missing code or msg field throws.
            if (jo["code"].ToString() != "1")
            {
                retResult.Success = false;
                retResult.ErrorPrompt = jo["msg"].ToString();
                return retResult;
            }

            //解密Json串
            jo = TALVOBEXAesDecrypt(jo);

            // The decrypted data must hold a balance that Convert.ToDecimal can parse under the
            // current culture.
            retResult.Account = Convert.ToDecimal(jo["balance"].ToString());
            retResult.Success = true;
            return retResult;
        }


        /*获取用户授课列表*/
        public static string userLiveList(int uid, int count)
        {
            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            string data = unixTime + "|{\"uid\":\"" + uid + "\",\"count\":\"" + count + "\"}";
            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/live.JCuserLiveList";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }

        /*获取用户课程列表*/
        public static string GetMyLiveList(int uid, int count)
        {
            // Unlike the other builders, this one uses the local clock's UTC time instead of
            // getWebTime, so its seconds carry no local offset and need no network lookup.
            int unixTime = Convert.ToInt32((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            string data = unixTime + "|{\"uid\":\"" + uid + "\",\"count\":\"" + count + "\"}";
            string encryption = TALVOBEXAesEncrypt(data);
            string url = "https://www.teaching-service.example/service/live.getMyList";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }

        /*获取缴费学生*/
        public static string livePayStudents(int live_id)
        {

            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            string data = unixTime + "|{\"live_id\":\"" + live_id + "\"}";

            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/live.JClivePayStudents";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }

        /*扣除余额*/
        public static string deductBalance(int uid, int money)
        {
            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            // Both ints go in as JSON strings, e.g. uid 7 and money 30 give
            // {\"uid\":\"7\",\"money\":\"30\"}.
            string data = unixTime + "|{\"uid\":\"" + uid + "\",\"money\":\"" + money + "\"}";

            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/user.JCdeductBalance";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }

        /*开始上课*/
        public static string liveStart(int live_id)
        {
            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            // The live_id payload is the same as in livePayStudents and liveEnd; only the endpoint
            // differs.
            string data = unixTime + "|{\"live_id\":\"" + live_id + "\"}";

            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/live.JCliveStart";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }

        /*结束上课*/
        public static string liveEnd(int live_id)
        {
            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            string data = unixTime + "|{\"live_id\":\"" + live_id + "\"}";

            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/live.JCliveEnd";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }

        /*加密Uid*/
        public static string jiamiUid(int uid)
        {

            int unixTime = Convert.ToInt32((getWebTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            // The payload matches getAccount's; the reply is returned as text and not stored in
            // any field.
            string data = unixTime + "|{\"uid\":\"" + uid + "\"}";

            string encryption = TALVOBEXAesEncrypt(data);


            string url = "https://www.teaching-service.example/service/user.JCjiamiUid";
            string param = HttpHandersParam(url, encryption, true);

            return param;
        }
    }
}
