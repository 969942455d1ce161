/*
 * Thin wrappers over Newtonsoft.Json, plus a text rewrite that flattens key/value-list JSON into a
 * single object.
 */
using System;
using Newtonsoft.Json;

namespace PrinoVio.APISdk.Utils
{
    public class JsonConvertUtil2
    {
        public static T DeserializeObject<T>(string sJsonString)
        {
            // A null or empty string returns default(T), which is null for reference types,
            // without calling Newtonsoft.
            if (string.IsNullOrEmpty(sJsonString))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(sJsonString);
        }

        public static string SerializeObject<T>(T eData)
        {
            return JsonConvert.SerializeObject(eData);
        }


        /// <summary>
        ///  数据转换
        ///  强制配置为DataSet中，需要的json格式。
        ///  强制规定数组使用{}或[]中的方式。
        /// </summary>
        /// <param name="sJsonData"></param>
        /// <returns></returns>
        public static string ConvertRuntimeSerialization2NewtonJson(string sJsonData)
        {
            if (string.IsNullOrEmpty(sJsonData))
            {
                return string.Empty;
            }
            bool bHasAnnounceList = false;
            // If "AnnounceList" appears anywhere, only the Key/Value labels and line breaks are
            // stripped, so arrays stay arrays.
            if (sJsonData.IndexOf("AnnounceList") > -1)
            {
                bHasAnnounceList = true;
            }
            if (!bHasAnnounceList)
            {
                // Example without AnnounceList: [{"Key":"a","Value":1},{"Key":"b","Value":2}]
                // loses its brackets, then its labels to become {"a":1},{"b":2}, and the "},{"
                // merge gives {"a":1,"b":2}.
                sJsonData = sJsonData.Replace("[{", "{");
                sJsonData = sJsonData.Replace("}]", "}");
            }
            sJsonData = sJsonData.Replace("\"Key\":", "").Replace(",\"Value\"", "");
            if (!bHasAnnounceList)
            {
                sJsonData = sJsonData.Replace("},{", ",");
            }
            sJsonData = sJsonData.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
            return sJsonData;
        }
    }
}
