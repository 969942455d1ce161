/*
 * Reads string values from the application's appSettings configuration, returning an empty string
 * rather than null when the key is empty or missing.
 */
using System;
using System.Configuration;

namespace PrinoVio.APISdk.Utils
{
    public class GlobalConfig
    {
        /// <summary>
        /// 从配置文件读取key的值,并转换为字符串
        /// </summary>
        /// <param name="sKey">需要读取的配置值Key</param>
        /// <returns>字符串,可以为Empty,但不可能为null</returns>
        public static string GetAppSetting(string sKey)
        {
            //校验参数
            if (string.IsNullOrEmpty(sKey))
            {
                return string.Empty;
            }
            //配置里面没有找到该Key
            if (ConfigurationManager.AppSettings[sKey] == null)
            {
                return string.Empty;
            }

            //把获取到的内容赋值给变量
            string result = string.Empty;
            try
            {
                // The lookup runs again here after the null check. If the read fails, the error is
                // logged and the result stays empty.
                result = ConfigurationManager.AppSettings[sKey];
            }
            catch (Exception e)
            {
                LogTools.SaveLog(string.Format("读取配置[{0}]失败:【{1}】", sKey, e.Message));

            }
            return result;
        }
    }

}
