// Stand-in for the fastJSON library, which no package registry here serves. It holds only the
// members that the message payloads (Message_Info_*_Resp) call, and hands the work on to
// Newtonsoft.Json.
using Newtonsoft.Json;

namespace fastJSON
{
    /// <summary>
    /// 序列化参数
    /// </summary>
    public class JSONParameters
    {
        /// <summary>
        /// Objects are written without type names; Newtonsoft.Json writes none by default, so the
        /// flag changes nothing here.
        /// </summary>
        public bool EnableAnonymousTypes;
    }

    /// <summary>
    /// 对象与JSON文本的转换
    /// </summary>
    public static class JSON
    {
        public static string ToJSON(object obj, JSONParameters param)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
