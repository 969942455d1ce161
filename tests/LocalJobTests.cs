/*
 * Checks library jobs that need no server: reading JSON into output models, Base64 of non-ASCII
 * text, app settings, the daily log file and the byte form of MessageBase. The asserts use exact
 * values, so a change to an encoding or file layout shows up here.
 */
using System;
using System.IO;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;
using quaravel.IntegratedMarketing.GenericMessage;
using Xunit;

namespace PrinoVio.APISdk.Tests
{
    public class LocalJobTests
    {
        [Fact]
        public void Json_ReadsDataContractDictionaryAndItsOwnOutput()
        {
            // UserData arrives as an array of Key/Value objects, the shape DataContract
            // serializers give a dictionary. It must land in the dictionary by key, and the
            // serialize-then-read round trip below must keep both entries.
            OutputForGetUserData oData = JsonConvertUtil.DeserializeObject<OutputForGetUserData>(
                "{\"ExcuteCode\":1,\"UserData\":[{\"Key\":\"city\",\"Value\":\"北京\"},{\"Key\":\"age\",\"Value\":\"30\"}]}");
            Assert.Equal(EnumData.Enum_ExcuteCode.Success, oData.ExcuteCode);
            Assert.Equal("北京", oData.UserData["city"]);
            Assert.Equal("30", oData.UserData["age"]);

            OutputForGetUserData oBack = JsonConvertUtil.DeserializeObject<OutputForGetUserData>(JsonConvertUtil.SerializeObject(oData));
            Assert.Equal(EnumData.Enum_ExcuteCode.Success, oBack.ExcuteCode);
            Assert.Equal("北京", oBack.UserData["city"]);
            Assert.Equal(2, oBack.UserData.Count);
        }

        [Fact]
        public void Base64_EncodesAndDecodesNonAsciiText()
        {
            Assert.Equal("5YWs5ZGKIQ==", Base64Tool.EncodeBase64("公告!"));
            Assert.Equal("公告!", Base64Tool.DecodeBase64("5YWs5ZGKIQ=="));
        }

        [Fact]
        public void AppSetting_GivesTheValueOrEmpty()
        {
            // Relies on the test config setting HostDomainUrl to this local address. An unknown
            // key gives an empty string, not null.
            Assert.Equal("http://127.0.0.1:18765", GlobalConfig.GetAppSetting("HostDomainUrl"));
            Assert.Equal(string.Empty, GlobalConfig.GetAppSetting("NoSuchSetting"));
        }

        [Fact]
        public void SaveLog_AppendsToTodaysFileInEventLog()
        {
            // The Guid makes the line unique, so text written into the same day's file by an
            // earlier run cannot satisfy the check.
            string sMessage = "log test " + Guid.NewGuid();
            LogTools.SaveLog(sMessage);
            string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EventLog", DateTime.Now.ToString("yyyyMMdd") + ".log");
            Assert.Contains(sMessage, File.ReadAllText(sFile));
        }

        [Fact]
        public void MessageBase_CarriesPayloadThroughBytes()
        {
            // Non-ASCII text, brackets and a DateTime with minutes check that the payload's text
            // form survives ToBytes and FromBytes unchanged.
            Message_Info_GetLoginUser_Resp oUser = new Message_Info_GetLoginUser_Resp
            {
                UserName = "张三",
                Password = "p[w]d",
                UserType = 2,
                ExpTime = new DateTime(2027, 3, 1, 8, 30, 0),
            };
            MessageBase oSent = new MessageBase("User", "GetLoginUser", oUser);
            MessageBase oGot = MessageBase.FromBytes(oSent.ToBytes());
            Assert.Equal(oSent.MessageId, oGot.MessageId);
            // A message built without an ID reads back with Direction "S". The one built below
            // with a Guid reads back "R".
            Assert.Equal("S", oGot.Direction);
            Assert.Equal("User", oGot.Class);
            Assert.Equal("GetLoginUser", oGot.Method);
            Message_Info_GetLoginUser_Resp oGotUser = Assert.IsType<Message_Info_GetLoginUser_Resp>(oGot.Parameters);
            Assert.Equal("张三", oGotUser.UserName);
            Assert.Equal("p[w]d", oGotUser.Password);
            Assert.Equal(2, oGotUser.UserType);
            Assert.Equal(oUser.ExpTime, oGotUser.ExpTime);

            // A null payload must come back null, which StringToObject.GetObject gives for the
            // type name "null".
            MessageBase oEmpty = MessageBase.FromBytes(new MessageBase(Guid.NewGuid(), "User", "Logout", null).ToBytes());
            Assert.Equal("R", oEmpty.Direction);
            Assert.Equal("Logout", oEmpty.Method);
            Assert.Null(oEmpty.Parameters);
        }
    }
}
