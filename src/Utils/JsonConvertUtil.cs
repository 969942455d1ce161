/*
 * Converts between JSON text and objects, choosing the deserialization route by a configuration
 * switch. On the server path DataContractJsonSerializer parses the text and errors reach the
 * caller. Otherwise JsonConvertUtil2 is tried first, then JsonConvertUtil2 again on the text after
 * its runtime-to-Newton conversion, and finally DataContractJsonSerializer. That path returns
 * default(T) when every attempt fails. Serialization always uses DataContractJsonSerializer and
 * returns UTF-8 text.
 */
using System.Runtime.Serialization.Json;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PrinoVio.APISdk.Utils
{
    public class JsonConvertUtil
    {
        /// <summary>
        /// Caches the raw setting string; an empty value means the setting has not been read yet.
        /// </summary>
        private static string _isRunAtServer = "";
        public static bool IsRunAtServer
        {
            get
            {
                // The setting is read and logged once. A missing value is stored as false, so
                // later calls do not read it again.
                if (string.IsNullOrEmpty(_isRunAtServer))
                {
                    _isRunAtServer = GlobalConfig.GetAppSetting("IsRunAtServer");
                    if (string.IsNullOrEmpty(_isRunAtServer))
                    {
                        LogTools.SaveLog(string.Format("没有读取到：{0}的配置", "IsRunAtServer"));
                        _isRunAtServer = "false";
                    }
                    else
                    {
                        LogTools.SaveLog(string.Format("读取到：{0}的配置值={1}","IsRunAtServer", _isRunAtServer));
                    }
                }
                // Only the exact lowercase text true turns on server mode; True or TRUE count as
                // false.
                return _isRunAtServer == "true";
            }
        }
        /// <summary>
        /// 将Json对象字符串序列化为类对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sJsonString"></param>
        /// <param name="bConvertRuntimeSerialization2NewtonJson">当反序列化失败，是否将标准的Json字符串转换为Newton的Json格式字符串</param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString, bool bConvertRuntimeSerialization2NewtonJson)
        {
            // Null or empty input yields default(T), such as null for classes or 0 for int,
            // without trying any parser.
            if (string.IsNullOrEmpty(sJsonString)) { return default(T); }
            bool bSuc = true;
            //1、 Newton 转 换
            T entity = default(T);
            // Each successful attempt returns at once, so a later step runs only after the earlier
            // ones have thrown.
            try
            {
                entity = JsonConvertUtil2.DeserializeObject<T>(sJsonString);
                return entity;
            }
            catch (Exception)
            {
                bSuc = false;
            }
            //2、运行时转换Json对象
            if (bConvertRuntimeSerialization2NewtonJson)
            {
                try
                {
                    //1、第一步先将.NET默认的json格式转换为Newton批的Json格式
                    string sJsonConvertData = JsonConvertUtil2.ConvertRuntimeSerialization2NewtonJson(sJsonString);
                    //2、重新解析成对象
                    entity = JsonConvertUtil2.DeserializeObject<T>(sJsonConvertData);
                    return entity;
                }
                catch (Exception)
                {
                    bSuc = false;
                }
            }
            //3、.NET运行时解析时库解析
            if (!bSuc)
            {
                try
                {
                    DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(T));
                    Stream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(sJsonString));
                    entity = (T)json.ReadObject(stream);
                    return entity;
                }
                catch (Exception ex)
                {
                    bSuc = false;
                    // Only this final failure is logged. entity is still default(T), because no
                    // failed assignment stored a value.
                    LogTools.SaveLog(string.Format("DataContractJsonSerializer反序列化失败:【{0}】,调试信息：【{1}】", ex.Message,ex.StackTrace));
                }
            }
            return entity;
        }
        /// <summary>
        /// 将Json对象字符串序列化为类对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sJsonString"></param>
        /// <returns></returns>
        public static T DeserializeObjectForServer<T>(string sJsonString)
        {
            if (string.IsNullOrEmpty(sJsonString)) { return default(T); }
            // Unlike the client path, a malformed string throws to the caller here.
            DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(T));
            Stream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(sJsonString));
            return (T)json.ReadObject(stream);
        }
        /// <summary>
        ///  将Json对象字符串序列化为类对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sJsonString"></param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString)
        {
            // Server mode skips JsonConvertUtil2 entirely, while client mode always turns on the
            // conversion retry.
            if (IsRunAtServer)
            {
                return DeserializeObjectForServer<T>(sJsonString);
            }
            return DeserializeObject<T>(sJsonString,true);
        }
        /// <summary>
        /// 对象序列化为JSON数据返回
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="eData"></param>
        /// <returns></returns>
        public static string SerializeObject<T>(T eData)
        {
            var json = new DataContractJsonSerializer(typeof(T));
            Stream stream = new MemoryStream();
            json.WriteObject(stream, eData);
            byte[] buffer = new byte[stream.Length];
            // Writing leaves the stream positioned at its end, so it is rewound before the whole
            // buffer is read back and decoded as UTF-8.
            stream.Position = 0;
            stream.Read(buffer, 0, (int)stream.Length);
            return Encoding.UTF8.GetString(buffer);
        }
    }
}
