namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Licence state of one software: expiry, professional flag, login and series.
    /// </summary>
    public class SoftPermEntity
    {
          /// <summary>
        /// 到期时间.
        /// </summary>
        public string ExpiryTime = "";

        /// <summary>
        /// 是专业版
        /// "1"-是
        /// "0"-否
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

    }
}
