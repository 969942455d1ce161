using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Login, check and logout result: server time and the licence state of each software.
    /// </summary>
    public class OutputForUpdateAPI : OutputBase
    {
        /// <summary>
        /// 服务器当前时间
        /// </summary>
        public string ServerTime = "";

        /// <summary>
        /// 软件授权参数,KEY为：软件ID
        /// </summary>
        public Dictionary<string, SoftPermEntity> SoftPerm = new Dictionary<string, SoftPermEntity>();

    }
}
