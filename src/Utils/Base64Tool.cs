/*
 * Converts strings to and from Base64, using UTF-8 unless another encoding is given. Decoding
 * returns the input unchanged when it is not valid Base64.
 */
using System;
using System.Text;

namespace PrinoVio.APISdk.Utils
{
    public class Base64Tool
    {
        /// <summary>
        /// 用Base64编码指定字符串
        /// </summary>
        /// <param name="encode"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EncodeBase64(Encoding encode, string source)
        {
            // Getting the bytes happens outside the try, so a null source throws from here instead
            // of being caught.
            byte[] bytes = encode.GetBytes(source);
            string str = "";
            try
            {
                str = Convert.ToBase64String(bytes);
            }
            catch
            {
                str = source;
            }
            return str;
        }
        /// <summary>
        /// 用Base64编码指定字符串
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EncodeBase64(string source)
        {
            return EncodeBase64(Encoding.UTF8,source);
        }
        /// <summary>
        /// Base64 解码
        /// </summary>
        /// <param name="encode"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static string DecodeBase64(Encoding encode, string result)
        {
            string decode = "";
            try
            {
                // Input that is not valid Base64, such as "abc" (length 3, not a multiple of 4),
                // goes to the catch and is returned as given. A caller therefore cannot tell
                // decoded text from a failed decode.
                byte[] bytes = Convert.FromBase64String(result);
                decode = encode.GetString(bytes);
            }
            catch
            {
                decode = result;
            }
            return decode;
        }
        /// <summary>
        /// Base64 解码
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static string DecodeBase64(string result)
        {
            return DecodeBase64(Encoding.UTF8,result);
        }
    }
}
