/*
 * App login-check result, carrying the server time as text beside the inherited execution code.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput.Mobile
{
    public class OutputForAppCheckLogin : OutputBase
    {

        /// <summary>
        /// 服务器当前时间。
        /// </summary>
        public string ServerTime = "";
        
    }
}
