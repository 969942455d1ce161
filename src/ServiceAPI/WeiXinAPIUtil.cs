/*
 * Asks the server for the WeChat subscription status of a device or of a user and returns an
 * OutputForWeiXinSubcribeStatu whose ExcuteCode reports success or the kind of failure. The device
 * lookup takes its code from HardDeviceUtils, so it only sends a request when that code is not
 * empty. Both lookups follow the same steps. They build a fallback result, reject empty input,
 * send a GET to an extends endpoint, classify an empty body by its HTTP status, reject a body
 * without '{', and then deserialize. Only on full success does the deserialized object replace the
 * fallback.
 */
using System;
using System.Net;
using PrinoVio.APISdk.Utils;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;

namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 微信同步
    /// </summary>
    public class WeiXinAPIUtil
    {
        /// <summary>
        /// 获取当前登陆设备的微信关注状态
        /// </summary>
        /// <returns></returns>
        public static OutputForWeiXinSubcribeStatu GetDeviceWeiXinSubscribeStatus()
        {
            // If the disk serial cannot be read this code is empty, and the private overload
            // returns Fail_Params_ParamsIsError without sending a request.
            string sDeviceCode = HardDeviceUtils.GetDeviceCode();
            return GetDeviceWeiXinSubscribeStatus(sDeviceCode);
        }

        /// <summary>
        /// 获取设定设备的微信关注状态
        /// </summary>
        /// <returns></returns>
        private static OutputForWeiXinSubcribeStatu GetDeviceWeiXinSubscribeStatus(string sDeviceCode)
        {
            string sUrl = "";
            // This fallback is returned on every failure path, and only its ExcuteCode changes
            // along the way. SubScribeStatus stays -1 and VeryfyCode stays empty.
            OutputForWeiXinSubcribeStatu eRData = new OutputForWeiXinSubcribeStatu()
            {
                ExcuteCode = Enum_ExcuteCode.Default,
                SubScribeStatus = -1,
                VeryfyCode = "",
            };

            if (string.IsNullOrEmpty(sDeviceCode))
            {
                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return eRData;
            }

            // The device code is escaped so that it stays a single query value.
            sUrl = string.Format("{0}/extends/GetDeviceWeiXinSubscribeStatus.ashx?devicecode={1}",
                PublicConst.GetHostDomainUrl(), Uri.EscapeDataString(sDeviceCode));
            ResponseResult eResponse = HttpRequestTools.SendRequestByGet(sUrl, 30, true);

            //请求接口失败
            if (string.IsNullOrEmpty(eResponse.ResponseData))
            {
                // With no body, the status decides the code: 302 Found, 404, 503 and 408 each have
                // their own code. Any other status, including a 200 with an empty body, becomes
                // Fail_Client_RequestAPIException.
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.Found)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    return eRData;
                }
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.NotFound)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    return eRData;
                }
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    return eRData;
                }
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                    return eRData;
                }

                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                return eRData;
            }

            //json格式验证失败
            if (eResponse.ResponseData.IndexOf("{") < 0)
            {
                // A non-empty body with no '{' at all, such as plain text, is reported as a
                // deserialization error rather than as a request error.
                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return eRData;
            }

            //反序列化对象开始
            OutputForWeiXinSubcribeStatu eResult = null;
            try
            {
                eResult = JsonConvertUtil.DeserializeObject<OutputForWeiXinSubcribeStatu>(eResponse.ResponseData);
            }
            catch (Exception)
            {
                // When deserialization throws, the raw body is searched for the number of
                // Fail_Outer_RequestAPIReturnNotFoundThisData written as text. Any match, even
                // inside a longer number, selects that code; otherwise the failure counts as a
                // deserialization error.
                if (eResponse.ResponseData.IndexOf(((int)Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData).ToString()) > -1)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData;
                }
                else
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                }
                LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", eResponse.ResponseData));
            }

            // eRData.ExcuteCode starts as Default, so it can only hold one of these two codes if
            // the catch block ran.
            if (eRData.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError ||
                eRData.ExcuteCode == Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData)
            {
                return eRData;
            }

            // If deserialization returns null without throwing, that case is also reported as a
            // deserialization error.
            if (eResult == null)
            {
                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return eRData;
            }

            // The deserialized object is returned as it is, so its fields hold whatever the reply
            // set, not the fallback's -1 or empty string.
            return eResult;
        }


        /// <summary>
        /// 获取指定用户的微信关注状态
        /// </summary>
        /// <returns></returns>
        public static OutputForWeiXinSubcribeStatu GetUserWeiXinSubscribeStatus(string sUserName)
        {
            string sUrl = "";
            OutputForWeiXinSubcribeStatu eRData = new OutputForWeiXinSubcribeStatu()
            {
                ExcuteCode = Enum_ExcuteCode.Default,
                SubScribeStatus = -1,
                VeryfyCode = "",
            };

            // Follows the same flow as the device lookup, keyed by user name. An empty name fails
            // before any request is sent.
            if (string.IsNullOrEmpty(sUserName))
            {
                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return eRData;
            }

            // The user name is escaped, so a name with spaces or & stays one query value.
            sUrl = string.Format("{0}/extends/GetUserWeiXinSubscribeStatus.ashx?username={1}",
                PublicConst.GetHostDomainUrl(), Uri.EscapeDataString(sUserName));
            ResponseResult eResponse = HttpRequestTools.SendRequestByGet(sUrl, 30, true);

            //请求接口失败
            if (string.IsNullOrEmpty(eResponse.ResponseData))
            {
                // The status mapping matches the device lookup: 302, 404, 503 and 408 have their
                // own codes, and any other status with an empty body is a request exception.
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.Found)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    return eRData;
                }
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.NotFound)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    return eRData;
                }
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    return eRData;
                }
                if (eResponse.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                    return eRData;
                }

                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                return eRData;
            }

            //json格式验证失败
            if (eResponse.ResponseData.IndexOf("{") < 0)
            {
                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return eRData;
            }

            //反序列化对象开始
            OutputForWeiXinSubcribeStatu eResult = null;
            try
            {
                eResult = JsonConvertUtil.DeserializeObject<OutputForWeiXinSubcribeStatu>(eResponse.ResponseData);
            }
            catch (Exception)
            {
                // As in the device lookup, a failed deserialization is split by a text search for
                // the not-found code's number in the raw reply.
                if (eResponse.ResponseData.IndexOf(((int)Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData).ToString()) > -1)
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData;
                }
                else
                {
                    eRData.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                }
                LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", eResponse.ResponseData));
            }

            if (eRData.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError ||
                eRData.ExcuteCode == Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData)
            {
                return eRData;
            }

            // If deserialization returns null without throwing, the result is reported as a
            // deserialization error.
            if (eResult == null)
            {
                eRData.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return eRData;
            }

            return eResult;
        }
    }
}
