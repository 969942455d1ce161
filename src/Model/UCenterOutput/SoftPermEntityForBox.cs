namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Licence state of one software as held in the box's SoftPerm map.
    /// </summary>
    public class SoftPermEntityForBox
    {
        /// <summary>
        /// 软件ID
        /// </summary>
        public string SoftID = "";

        /// <summary>
        /// 软件名字
        /// </summary>
        public string SoftName = "";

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
        /// 是否从OEM软件代理平台注册而来
        /// "1"-是
        /// "0"-否 
        /// </summary>
        public string IsOemAgent = "1";

    }
}
