/*
 * Provides static helpers for file sizes, file hashes and string encryption. GetDirectoryLength
 * adds up file lengths recursively, and GetMD5 hashes a file into lowercase hex. Encrypt and
 * Decrypt run AES over UTF-8 text with one embedded key, ECB mode and PKCS7 padding, exchanging
 * ciphertext as Base64. Decrypt therefore only accepts strings made by Encrypt with the same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace LanriLor
{
    class SkyLib
    {
        private static string AESKey = "AES_KEY_PLACEHOLDER_32_BYTES_XXX";

        public static long GetDirectoryLength(string dirPath)
        {
            // A missing directory, or a path naming a file, counts as 0 bytes.
            if (!Directory.Exists(dirPath))
            {
                return 0;
            }

            long len = 0;
            DirectoryInfo di = new DirectoryInfo(dirPath);
            foreach (FileInfo fi in di.GetFiles())
            {
                len += fi.Length;
            }

            // Files directly in the folder are summed first, then each subfolder is added
            // recursively; a 100-byte file plus a subfolder holding a 50-byte file gives 150.
            DirectoryInfo[] dis = di.GetDirectories();
            if (dis.Length > 0)
            {
                for (int i = 0; i < dis.Length; i++)
                {
                    len += GetDirectoryLength(dis[i].FullName);
                }
            }

            return len;
        }
        public static string GetMD5(string fileName)
        {
            try
            {
                FileStream file = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // Two lowercase hex digits per byte turn the 16-byte hash into 32 characters;
                    // byte 0x0A becomes "0a".
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("GetMD5HashFromFile() fail, error:" + ex.Message);
            }
        }

        public static string Encrypt(string toEncrypt)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(AESKey);
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // PKCS7 pads to whole 16-byte blocks, so "hello" (5 bytes) becomes one block and 24
            // Base64 characters. An empty string still yields one block.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        public static string Decrypt(string toDecrypt)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(AESKey);
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
