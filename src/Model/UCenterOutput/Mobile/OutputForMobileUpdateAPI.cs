using PrinoVio.APISdk.Model.UCenterOutput;

namespace PrinoVio.APISdk.Model.UCenterOutput.Mobile
{
    /// <summary>
    /// Mobile update result; all fields are strings, so flags are compared as text.
    /// </summary>
    public class OutputForMobileUpdateAPI : OutputBase
    {
        /// <summary>
        /// 服务器当前时间
        /// </summary>
        public string ServerTime = "";

        /// <summary>
        /// 过期时间
        /// </summary>
        public string ExpiryTime = "";

        /// <summary>
        /// 是否专业版用户
        /// </summary>
        public string ProUser = "";

        /// <summary>
        /// 是否登录
        /// "1"-是
        /// "0"-否
        /// </summary>
        public string WhetherLogin = "0";


        /// <summary>
        /// 系列ID
        /// </summary>
        public string SeriesInnerID = "";


        /// <summary>
        /// 系列用户ID
        /// </summary>
        public string UID = "";

    }
}
