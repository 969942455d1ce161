/*
 * Response payloads for the login-user and OEM-info messages. Each turns itself into JSON text
 * with fastJSON in ToString and reads it back in FromString. Both directions catch every
 * exception: ToString then returns an empty string, and FromString returns a new object with
 * default field values.
 */
using System;


namespace quaravel.IntegratedMarketing.GenericMessage
{
    #region 账号相关

    [Serializable]
    public class Message_Info_GetLoginUser_Resp
    {
        public string UserName;
        public string Password;
        public int UserType;
        public DateTime ExpTime;

        public override string ToString()
        {
            try
            {
                // The JSON produced here is the text MessageBase.ToBytes writes as the value field
                // when this object is the message parameter.
                return fastJSON.JSON.ToJSON(this, new fastJSON.JSONParameters { EnableAnonymousTypes = true });
            }
            catch
            {
                return "";
            }
        }

        public static Message_Info_GetLoginUser_Resp FromString(string str)
        {
            try
            {
                // Malformed text gives an empty response object instead of an exception, so an
                // empty UserName can mean either no data or a parse failure.
                return fastJSON.JSON.ToObject<Message_Info_GetLoginUser_Resp>(str);
            }
            catch
            {
                return new Message_Info_GetLoginUser_Resp();
            }
        }
    }

    #endregion

    #region OEM相关

    [Serializable]
    public class Message_Info_GetOEMInfo_Resp
    {
        public string WebSite;
        public string Title;
        public string HelpLink;
        public string Theme;

        public override string ToString()
        {
            try
            {
                // Uses the same JSON form as the login-user response, covering the four public
                // fields.
                return fastJSON.JSON.ToJSON(this, new fastJSON.JSONParameters { EnableAnonymousTypes = true });
            }
            catch
            {
                return "";
            }
        }

        public static Message_Info_GetOEMInfo_Resp FromString(string str)
        {
            try
            {
                // Malformed text gives an OEM response with all fields left at their defaults.
                return fastJSON.JSON.ToObject<Message_Info_GetOEMInfo_Resp>(str);
            }
            catch
            {
                return new Message_Info_GetOEMInfo_Resp();
            }
        }
    }

    #endregion

}
