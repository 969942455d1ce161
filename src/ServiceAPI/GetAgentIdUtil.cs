/*
 * Asks the update service which agent ID applies to a user, soft ID and client version, and
 * returns an OutputForGetAgentId whose ExcuteCode reports the outcome. It builds an escaped query
 * URL, sends a GET, maps an empty body to a failure code by HTTP status, then deserializes JSON.
 * The server's reply is returned whole only when its own code is Success.
 */
using System;
using System.Net;

using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;

namespace PrinoVio.APISdk.ServiceAPI
{
    public class GetAgentIdUtil
    {
        /// <summary>
        /// 获取渠道号
        /// </summary>
        /// <param name="iSoftId">产品管理平台中的软件ID</param>
        /// <param name="sUserName">用户ID</param>
        /// <param name="sVersionId">客户端当前版本</param>
        /// <returns></returns>
        public static OutputForGetAgentId GetAgentId(int iSoftId, string sUserName, string sVersionId)
        {
            string sUrl = "";
            OutputForGetAgentId oRet = new OutputForGetAgentId();
            // A null user name or version becomes an empty string before Uri.EscapeDataString, so
            // a value like "a b&c" goes out as "a%20b%26c" and cannot split the query. The soft ID
            // is an int and needs no escaping.
            sUrl = string.Format("{0}/UpdateSystem/getagentid.ashx?username={1}&softid={2}&versionid={3}", PublicConst.GetHostDomainUrl(), Uri.EscapeDataString(sUserName ?? string.Empty), iSoftId, Uri.EscapeDataString(sVersionId ?? string.Empty));

            ResponseResult oResponse = HttpRequestTools.SendRequestByGet(sUrl, 30, true);
            // For an empty body, 302, 404, 503 and 408 map to specific codes, and any other status
            // maps to the generic request-exception code.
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
            // A body with no '{' holds no JSON object, so it counts as a deserialization error and
            // the deserializer is never called.
            if (oResponse.ResponseData.IndexOf("{") < 0)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oRet;
            }
            OutputForGetAgentId oData = null;
            try
            {
                oData = Utils.JsonConvertUtil.DeserializeObject<OutputForGetAgentId>(oResponse.ResponseData);
            }
            catch (Exception ex)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", oResponse.ResponseData));
            }

            // Only the catch sets this code on oRet, so this branch returns after a thrown
            // deserialization, which has already been logged with the raw body.
            if (oRet.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
            {
                return oRet;
            }

            if (oData == null)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oRet;
            }
            if (oData.ExcuteCode == Enum_ExcuteCode.Success)
            {
                return oData;
            }
            else
            {
                // For a non-Success server code, only that code is copied to a fresh object, so
                // any other fields in the reply are dropped.
                oRet.ExcuteCode = oData.ExcuteCode;
                return oRet;
            }
           
        }

    }

}
