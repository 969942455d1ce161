/*
 * Fetches announcement data over HTTP GET and returns an OutputForAnnounce whose ExcuteCode
 * reports the outcome. The int overload checks the soft ID, builds the Announce.ashx URL on the
 * host domain and hands it to the URL overload. That overload sends the request, maps an empty
 * body to a failure code by HTTP status and deserializes a JSON body. Failures return a new object
 * carrying only a code; a parsed response is returned as sent, and its own ExcuteCode is not
 * checked.
 */
using System;
using System.Net;

using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;

namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 公告
    /// </summary>
    public class AnnounceUtil
    {
        /// <summary>
        /// 获取公告
        /// </summary>
        /// <param name="sUrl">获取公告接口url</param>
        /// <returns></returns>
        public static OutputForAnnounce GetAnnounce(string sUrl)
        {
            OutputForAnnounce oRet = new OutputForAnnounce();

            ResponseResult oResponse = Utils.HttpRequestTools.SendRequestByGet(sUrl, 30, true);
            // Status is examined only when the body is null or empty. 302, 404, 503 and 408 each
            // get their own code, and any other status, such as a 200 with no body, gets the
            // generic request-exception code.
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
            // A body with no '{' cannot hold a JSON object, so plain text such as an HTML error
            // page is reported as a deserialization error without calling the deserializer.
            if (oResponse.ResponseData.IndexOf("{") < 0)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oRet;
            }
            OutputForAnnounce oData = null;
            try
            {
                oData = Utils.JsonConvertUtil.DeserializeObject<OutputForAnnounce>(oResponse.ResponseData);
            }
            catch (Exception ex)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                Utils.LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", oResponse.ResponseData));
            }

            // Only the catch above sets this code on oRet, so this branch detects a thrown
            // deserialization; the log entry holds the raw body.
            if (oRet.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
            {
                return oRet;
            }

            if (oData == null)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oRet;
            }

            return oData;
        }

        /// <summary>
        /// 获取公告
        /// </summary>
        /// <param name="iAgentID">渠道号</param>
        /// <param name="iSoftID">软件ID</param>
        /// <returns></returns>
        public static OutputForAnnounce GetAnnounce(int iAgentID, int iSoftID)
        {
            string sUrl = "";
            OutputForAnnounce oRet = new OutputForAnnounce();

            // Negative soft IDs are rejected before any request, zero passes, and the agent ID is
            // not checked at all. For example, agent 5 and soft 12 give
            // {host}/CommonAPI/Announce.ashx?agentid=5&softid=12.
            if (iSoftID < 0)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return oRet;
            }


            sUrl = string.Format("{0}/CommonAPI/Announce.ashx?agentid={1}&softid={2}",PublicConst.GetHostDomainUrl() , iAgentID,iSoftID);

            

            return GetAnnounce(sUrl);
        }



    }

}
