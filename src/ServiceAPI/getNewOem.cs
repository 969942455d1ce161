/*
 * Exchanges an old OEM key for a new one through the update service's GetNewOemKey.ashx endpoint
 * and returns an OutputForNewOem carrying an ExcuteCode. The old key is escaped into the query
 * alongside the soft ID, and the body is fetched by GET. Empty bodies are mapped to codes by HTTP
 * status, and JSON bodies are deserialized. A fixed default key string is filled in on two paths:
 * a successful reply with no key, and an empty body whose status matched none of the specific
 * codes.
 */
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;
using System;
using System.Net;

namespace PrinoVio.APISdk.ServiceAPI
{
    public static class getNewOem
    {
        /// <summary>
        /// 获取NewOem
        /// </summary>
        /// <param name="oldoem"></param>
        /// <returns></returns>
        public static OutputForNewOem GetNewOem(string oldoem, int iSoftID)
        {
            string sUrl = "";
            OutputForNewOem oRet = new OutputForNewOem();

            // A null old key is sent as an empty value, and Uri.EscapeDataString percent-encodes
            // characters such as '&' or '=' so the key stays one parameter.
            sUrl = string.Format("{0}/UpdateSystem/GetNewOemKey.ashx?oldkey={1}&softid={2}", PublicConst.GetHostDomainUrl(), Uri.EscapeDataString(oldoem ?? string.Empty), iSoftID);

            ResponseResult oResponse = Utils.HttpRequestTools.SendRequestByGet(sUrl, 30, true);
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

                // Here the default key is set alongside a failure code, while the earlier status
                // branches return NewOem unset. NewOem alone therefore does not show whether the
                // call worked; ExcuteCode does.
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;

                if (string.IsNullOrEmpty(oRet.NewOem))
                { 
                    oRet.NewOem = "YOUR_DEFAULT_OEM_KEY"; 
                }

                return oRet;

            }
            if (oResponse.ResponseData.IndexOf("{") < 0)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oRet;
            }
            OutputForNewOem oData = null;
            try
            {
                oData = Utils.JsonConvertUtil.DeserializeObject<OutputForNewOem>(oResponse.ResponseData);
            }
            catch (Exception ex)
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                Utils.LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", oResponse.ResponseData));
            }

            // Only the catch sets this code on oRet, so this branch handles a thrown
            // deserialization. Like the missing-'{' and null cases, it returns with NewOem unset.
            if (oRet.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
            {
                return oRet;
            }

            if (oData == null )
            {
                oRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oRet;
            }
            if (oData.ExcuteCode == Enum_ExcuteCode.Success )
            {
                if (string.IsNullOrEmpty(oData.NewOem))
                {
                    oData.NewOem = "YOUR_DEFAULT_OEM_KEY";
                }
                return oData;
            }
            else
            {
                // A non-Success server code is copied to a fresh object, which drops any key the
                // server sent.
                oRet.ExcuteCode = oData.ExcuteCode;
                return oRet;
            }

          
           
        }
    }

}
