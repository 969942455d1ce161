/*
 * Sends GET requests to three server endpoints: one to log in, one to log out and one to check a
 * login. Each reply is mapped to an OutputForUpdateAPI whose ExcuteCode reports success or the
 * kind of failure. The public methods differ only in the URL template they pass to LoginCore.
 * LoginCore checks the arguments, fills the template with the host from PublicConst and the
 * escaped values, and calls HttpRequestTools.SendRequestByGet with 30 and true. It then either
 * deserializes a body that looks like JSON or turns the HTTP status into a code.
 */
using System;
using System.Net;
using PrinoVio.APISdk.Utils;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;

namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 简单的登陆接口
    /// </summary>
    public static class SimpleLoginUtil
    {
        /// <summary>登录接口核心处理程序</summary>
        private static OutputForUpdateAPI LoginCore(string sUrlTemp, string sUserName, string sPassWord, int iSoftID, string sVersionId)
        {
            OutputForUpdateAPI eJsonOut = new OutputForUpdateAPI();
            // An empty user name or password, or a negative soft ID, fails before any request is
            // sent; a soft ID of 0 passes this check.
            if (string.IsNullOrEmpty(sUserName) ||
                string.IsNullOrEmpty(sPassWord) ||
                iSoftID < 0)
            {
                eJsonOut.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return eJsonOut;
            }
            // The slots are {0} host, {1} user name, {2} password, {3} soft ID and {4} version.
            // Text values are escaped so characters such as & or = cannot split the query. A null
            // version becomes an empty value, giving versionid= at the end.
            string sUrl = string.Format(sUrlTemp,
                            PublicConst.GetHostDomainUrl(),
                            Uri.EscapeDataString(sUserName),
                            Uri.EscapeDataString(sPassWord),
                            iSoftID,
                            Uri.EscapeDataString(sVersionId ?? string.Empty));
            ResponseResult eResponse = HttpRequestTools.SendRequestByGet(sUrl, 30, true);
            // A body is treated as JSON only if it contains '{' somewhere. Any other body falls
            // through to the status mapping below, even when the status is 200.
            if (!string.IsNullOrEmpty(eResponse.ResponseData) &&
                eResponse.ResponseData.IndexOf("{") >= 0)
            {
                try
                {
                    eJsonOut = JsonConvertUtil.DeserializeObject<OutputForUpdateAPI>(eResponse.ResponseData);
                }
                catch (Exception exInner)
                {
                    // eJsonOut still holds the new object created above, so only its code is set
                    // here.
                    eJsonOut.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    LogTools.SaveLog(string.Format("异常:对接口返回结果【{0}】反序列化失败:【{1}】", eResponse.ResponseData, exInner.Message));
                }
                // If deserialization returns null without throwing, a new object marked as a
                // deserialization failure takes its place.
                if (eJsonOut == null)
                {
                    eJsonOut = new OutputForUpdateAPI();
                    eJsonOut.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                }
                // A deserialization failure is logged a second time, with the raw reply, before
                // the object is returned.
                if (eJsonOut.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                {
                    LogTools.SaveLog(string.Format("错误:对接口返回结果【{0}】", eResponse.ResponseData));
                    return eJsonOut;
                }
                return eJsonOut;

            }

            // This point is reached when the body is empty or has no '{'. For statuses without
            // their own case, an empty body means the request failed, and a non-empty body counts
            // as a deserialization error. For example, a 200 with plain text gives
            // Fail_Inner_DeSerializeError.
            switch (eResponse.CurrHttpStatuCode)
            {
                case HttpStatusCode.Found:
                    eJsonOut.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    break;
                case HttpStatusCode.NotFound:
                    eJsonOut.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    break;
                case HttpStatusCode.ServiceUnavailable:
                    eJsonOut.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    break;
                case HttpStatusCode.RequestTimeout:
                    eJsonOut.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                    break;
                default:
                    eJsonOut.ExcuteCode = string.IsNullOrEmpty(eResponse.ResponseData) ? Enum_ExcuteCode.Fail_Client_RequestAPIException : Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    break;
            }

            return eJsonOut;

        }


        /// <summary>
        /// 调用登陆接口
        /// </summary>
        /// <param name="sUserName"></param>
        /// <param name="sPassWord"></param>
        /// <param name="iSoftID">对应DT_UC_Soft表里的SoftID</param>
        /// <returns></returns>
        public static OutputForUpdateAPI Login(
                        string sUserName,
                        string sPassWord,
                        int iSoftID,
                        string sVersionId)
        {
            // Login goes to update.ashx and sends no pattern parameter.
            return LoginCore("{0}/update.ashx?username={1}&password={2}&softid={3}&versionid={4}", sUserName, sPassWord, iSoftID, sVersionId);
        }


        public static OutputForUpdateAPI LoginOut(
                        string sUserName,
                        string sPassWord,
                        int iSoftID,
                        string sVersionId)
        {
            // Uses CheckLogin.ashx with pattern=2; CheckLogin calls the same endpoint with
            // pattern=1.
            return LoginCore("{0}/CheckLogin.ashx?username={1}&password={2}&softid={3}&pattern=2&versionid={4}", sUserName, sPassWord, iSoftID, sVersionId);
        }


        public static OutputForUpdateAPI CheckLogin(
                        string sUserName,
                        string sPassWord,
                        int iSoftID,
                        string sVersionId)
        {
            return LoginCore("{0}/CheckLogin.ashx?username={1}&password={2}&softid={3}&pattern=1&versionid={4}", sUserName, sPassWord, iSoftID, sVersionId);
        }

    }

   
}
