/*
 * Gives the HostDomainUrl application setting, which the tests take as the server's base address
 * and port.
 */
using PrinoVio.APISdk.Utils;

namespace PrinoVio.APISdk
{
    /// <summary>
    /// 公共常量
    /// </summary>
    public class PublicConst
    {
        /// <summary>
        /// 获取用户中心接口的域名地址，读取配置HostDomainUrl
        /// </summary>
        /// <returns></returns>
        public static string GetHostDomainUrl()
        {
            return GlobalConfig.GetAppSetting("HostDomainUrl");
        }
    }
}
