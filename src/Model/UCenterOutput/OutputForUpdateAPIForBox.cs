using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Box update result: server time, subscription, verify code, token key and licences.
    /// </summary>
    public class OutputForUpdateAPIForBox : OutputBase
    {
        /// <summary>
        /// 服务器当前时间
        /// </summary>
        public string ServerTime = "";

        /// <summary>
        /// 微信公众号订阅状态
        /// </summary>
        public string SubscribeStatus = "";

        /// <summary>
        /// 硬件验证码，在硬件转正式用户过程中充当验证之用。
        /// </summary>
        public string VerifyCode = "";

        /// <summary>
        /// 硬件端token码密钥
        /// </summary>
        public string Tokenkey = "";

        /// <summary>
        /// 软件授权参数,KEY为：OemKey
        /// </summary>
        public Dictionary<string, SoftPermEntityForBox> SoftPerm = new Dictionary<string, SoftPermEntityForBox>();

    }
}
