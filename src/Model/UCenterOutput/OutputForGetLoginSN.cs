/*
 * Login-serial fetch result with the user name and serial, both empty by default.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetLoginSN : OutputBase
    {
        public string UserName = "";//获取到的用户名

        public string LoginSN = "";//获取到的登录序列号
    }
}
