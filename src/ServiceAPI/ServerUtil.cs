/*
 * Reads the server's current time as text from the Time.ashx endpoint. The method is an instance
 * member, so callers need a ServerUtil object.
 */
using System.Net;

using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;
namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 服务器时间接口
    /// </summary>
    public class ServerUtil
    {
        /// <summary>
        /// 获取服务器时间
        /// </summary>
        /// <returns></returns>
        public OutpuForTime GetServerDateTime()
        {
            string sUrl = "";
            OutpuForTime oRet = new OutpuForTime();
            // The URL has no query string, so only the host domain from PublicConst varies.
            sUrl = string.Format("{0}/CommonAPI/Time.ashx", PublicConst.GetHostDomainUrl());

            ResponseResult oResponse = HttpRequestTools.SendRequestByGet(sUrl, 30, true);
            // For an empty body, 302, 404, 503 and 408 map to their own failure codes, and all
            // other statuses map to the generic request-exception code.
            if (string.IsNullOrEmpty(oResponse.ResponseData))
            {
                if (oResponse.CurrHttpStatuCode == HttpStatusCode.Found)
                {
                    oRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    return oRet;
                }
                if (oResponse.CurrHttpStatuCode == HttpStatusCode.NotFound)
                {
                    oRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    return oRet;
                }
                if (oResponse.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                {
                    oRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    return oRet;
                }
                if (oResponse.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                {
                    oRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                    return oRet;
                }

                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                return oRet;

            }
            // The body is stored as-is, with no JSON or date parsing. Any non-empty response, even
            // an error page, therefore yields Success, and ServerDateTime must be parsed by
            // whoever reads it.
            oRet.ServerDateTime = oResponse.ResponseData;
            oRet.ExcuteCode = Enum_ExcuteCode.Success;
            return oRet;
        }
    }
}
