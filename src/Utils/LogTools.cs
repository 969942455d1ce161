/*
 * Appends messages to text log files under the application folders. SaveLog(string) is the public
 * path used elsewhere in this code. It writes to an EventLog folder under the AppDomain base
 * directory, in one yyyyMMdd.log file per day, with each line prefixed by the current time in
 * brackets. SaveLogForCrossDomain writes the same line format into an ErrorLog folder under the
 * Windows Forms startup path.
 */
using System;
using System.IO;

namespace PrinoVio.APISdk.Utils
{
    public class LogTools
    {
        /// <summary>  
        /// 获取当前程序启动路径  
        /// </summary>  
        /// <returns>当前程序启动路径</returns>  
        private static string GetCurrentAppPath()
        {
            return System.Windows.Forms.Application.StartupPath;
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="Msg"></param>
        private static void SaveLog(string Msg, string sCustomDirName)
        {
            string strFilePath = string.Empty;
            if (string.IsNullOrEmpty(sCustomDirName))
            {
                strFilePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "EventLog");
            }
            else
            {
                strFilePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, sCustomDirName);
            }
            // The directory is created outside the try, so a failure here reaches the caller,
            // while a failed append is ignored.
            if (Directory.Exists(strFilePath) == false)
            {
                Directory.CreateDirectory(strFilePath);
            }

            // The file name is the current day as yyyyMMdd plus .log, so each day starts a new
            // file; the path is joined with a backslash.
            strFilePath = string.Format(@"{0}\{1}", strFilePath, DateTime.Now.ToString("yyyyMMdd") + ".log");

            try
            {
                // DateTime.Now.ToString() writes the bracketed time in the current culture's
                // format.
                File.AppendAllText(strFilePath, "[" + DateTime.Now.ToString()+ "]" + Msg + "\r\n");
            }
            catch
            {
            }
        }

        public static void SaveLog(string Msg)
        {
            SaveLog(Msg, null);
        }


        /// <summary>
        /// 根据指定的文件名写日志
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="Msg"></param>
        private static void SaveLogByCustomFile(string sFileName, string Msg)
        {
            // Writes into the Log subfolder under the base directory. No directory is created and
            // no timestamp is added; if the append throws, the exception is swallowed.
            string strFilePath = System.IO.Path.Combine(
                System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Log\\" + sFileName);

            try
            {
                File.AppendAllText(strFilePath, Msg + "\r\n");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 跨域日志
        /// </summary>
        /// <param name="Msg"></param>
        public static void SaveLogForCrossDomain(string Msg)
        {
            //文件路径
            string strFilePath = Path.Combine(GetCurrentAppPath(), @"ErrorLog\" + DateTime.Now.ToString("yyyyMMdd") + ".log");

            try
            {
                // Here the directory is created inside the try, so a failure at either step is
                // ignored.
                Directory.CreateDirectory(Path.Combine(GetCurrentAppPath(), "ErrorLog"));
                File.AppendAllText(strFilePath, "[" + DateTime.Now.ToString() + "]" + Msg + "\r\n");
            }
            catch
            {
            }
        }
    }
}
