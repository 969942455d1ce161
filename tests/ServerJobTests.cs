/*
 * Runs the API jobs against the server that the UCenterServer fixture starts at HostDomainUrl,
 * asserting on the fixed users, keys and codes it answers with. For replies that server cannot
 * give (a deflated body, no answer, an HTML page), a test starts a one-shot HttpListener on the
 * next port, OtherHost. The login test changes server state, so its steps must keep their order.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.ServiceAPI;
using PrinoVio.APISdk.Utils;
using Xunit;

namespace PrinoVio.APISdk.Tests
{
    /// <summary>
    /// Ties the class to the UCenterServer fixture, which starts the server process before the
    /// first test here and kills it after the last.
    /// </summary>
    [Collection("UCenterServer")]
    public class ServerJobTests
    {
        /// <summary>
        /// Must stay above OtherHost, whose initializer reads it, because static field initializers
        /// run in the order they appear.
        /// </summary>
        private static readonly string Host = PublicConst.GetHostDomainUrl();

        [Fact]
        public void Announce_GivesThatSoftwaresAndAgentsAnnouncements()
        {
            // Agent 7 and software 3 must match announcements the server holds, and the asserts
            // depend on the order it lists them in.
            OutputForAnnounce oRet = AnnounceUtil.GetAnnounce(7, 3);
            Assert.Equal(Enum_ExcuteCode.Success, oRet.ExcuteCode);
            Assert.Equal(2, oRet.AnnounceList.Count);
            Assert.Equal("维护通知", oRet.AnnounceList[0].Title);
            Assert.Equal("Renew before June.", oRet.AnnounceList[1].Content);
        }

        [Fact]
        public void AgentId_GivesTheUsersAgentAndRegLink()
        {
            OutputForGetAgentId oRet = GetAgentIdUtil.GetAgentId(3, "alice", "1.0");
            Assert.Equal(Enum_ExcuteCode.Success, oRet.ExcuteCode);
            Assert.Equal(7, oRet.AgentId);
            Assert.EndsWith("agentid=7", oRet.RegLink);
        }

        [Fact]
        public void ServerTime_GivesTheServersClock()
        {
            OutpuForTime oRet = new ServerUtil().GetServerDateTime();
            Assert.Equal(Enum_ExcuteCode.Success, oRet.ExcuteCode);
            // Both clocks are on this machine, so the parsed server time must lie within a minute
            // either side of local time.
            Assert.InRange(DateTime.Parse(oRet.ServerDateTime), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void Login_CheckAndLogOut_FollowTheServersState()
        {
            // The server keeps login state between calls: after login the check gives "1", and
            // after LoginOut the same check gives "0".
            OutputForUpdateAPI oLogin = SimpleLoginUtil.Login("alice", "secret1", 3, "1.0");
            Assert.Equal(Enum_ExcuteCode.Success, oLogin.ExcuteCode);
            Assert.Equal("2027-06-30 23:59:59", oLogin.SoftPerm["3"].ExpiryTime);
            Assert.Equal("0", oLogin.SoftPerm["3"].ProUser);
            Assert.Equal("S1", oLogin.SoftPerm["3"].SeriesInnerID);
            Assert.Equal("1", SimpleLoginUtil.CheckLogin("alice", "secret1", 3, "1.0").SoftPerm["3"].WhetherLogin);

            Assert.Equal(Enum_ExcuteCode.Success, SimpleLoginUtil.LoginOut("alice", "secret1", 3, "1.0").ExcuteCode);
            Assert.Equal("0", SimpleLoginUtil.CheckLogin("alice", "secret1", 3, "1.0").SoftPerm["3"].WhetherLogin);
        }

        [Fact]
        public void DeviceWeiXin_RegistersThisDeviceAndKeepsItsVerifyCode()
        {
            OutputForWeiXinSubcribeStatu oFirst = WeiXinAPIUtil.GetDeviceWeiXinSubscribeStatus();
            Assert.Equal(Enum_ExcuteCode.Success, oFirst.ExcuteCode);
            Assert.Equal(0, oFirst.SubScribeStatus);
            Assert.Equal(6, oFirst.VeryfyCode.Length);
            // The second call must return the same code as the first, so the server keeps it for
            // this device rather than issuing a new one.
            Assert.Equal(oFirst.VeryfyCode, WeiXinAPIUtil.GetDeviceWeiXinSubscribeStatus().VeryfyCode);
        }

        [Fact]
        public void UserWeiXin_GivesTheUsersStatus()
        {
            OutputForWeiXinSubcribeStatu oRet = WeiXinAPIUtil.GetUserWeiXinSubscribeStatus("alice");
            Assert.Equal(Enum_ExcuteCode.Success, oRet.ExcuteCode);
            Assert.Equal(1, oRet.SubScribeStatus);
            Assert.Equal("482913", oRet.VeryfyCode);
        }

        [Fact]
        public void NewOem_GivesTheNewKeyOrTheDefault()
        {
            Assert.Equal("NEW-OEM-1", getNewOem.GetNewOem("OLD-OEM-1", 3).NewOem);
            // An unknown key is not an error: the reply is still Success, with the default key as
            // NewOem.
            OutputForNewOem oUnknown = getNewOem.GetNewOem("NO-SUCH-KEY", 3);
            Assert.Equal(Enum_ExcuteCode.Success, oUnknown.ExcuteCode);
            Assert.Equal("YOUR_DEFAULT_OEM_KEY", oUnknown.NewOem);
        }

        [Fact]
        public void Post_SendsAFormBodyTheServerReads()
        {
            // The series S2 for software 5 only comes back if the server read the posted form
            // body.
            ResponseResult oRet = HttpRequestTools.SendRequestByPost(Host + "/update.ashx", 30, "username=alice&password=secret1&softid=5", false);
            Assert.Equal(HttpStatusCode.OK, oRet.CurrHttpStatuCode);
            OutputForUpdateAPI oData = JsonConvertUtil.DeserializeObject<OutputForUpdateAPI>(oRet.ResponseData);
            Assert.Equal("S2", oData.SoftPerm["5"].SeriesInnerID);
        }

        [Fact]
        public void DeflatedReply_IsReadAsText()
        {
            // The request asks for deflate, and a server that honours it compresses the body.
            using (Listen("2026-12-13 10:00:00", true))
            {
                // Goes to OtherHost because only the listener compresses. The text must come back
                // as sent after inflating.
                Assert.Equal("2026-12-13 10:00:00", HttpRequestTools.SendRequestByGet(OtherHost + "/CommonAPI/Time.ashx", 30, false).ResponseData);
            }
        }

        [Fact]
        public void FailedRequest_GivesItsStatusCode()
        {
            // The URL overload asks for a page the server lacks, and its 404 becomes
            // Fail_Client_RequestAPINotFound.
            Assert.Equal(Enum_ExcuteCode.Fail_Client_RequestAPINotFound, AnnounceUtil.GetAnnounce(Host + "/CommonAPI/NoSuchPage.ashx").ExcuteCode);

            // A server that takes the request and never answers.
            using (HttpListener oSilent = Listen(null))
            {
                // The listener accepts the connection but never answers, so with a timeout of 1
                // the call must report RequestTimeout.
                Assert.Equal(HttpStatusCode.RequestTimeout, HttpRequestTools.SendRequestByGet(OtherHost + "/slow.ashx", 1, false).CurrHttpStatuCode);
            }
        }

        [Fact]
        public void UnreadableReply_GivesDeSerializeError()
        {
            // Time.ashx answers with a body that does not read as an announcement list, so the
            // code is the deserialize error rather than a request failure.
            Assert.Equal(Enum_ExcuteCode.Fail_Inner_DeSerializeError, AnnounceUtil.GetAnnounce(Host + "/CommonAPI/Time.ashx").ExcuteCode);

            // A program whose HostDomainUrl is a server answering a page with braces, which no
            // JSON parser reads.
            string sConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OtherHost.config");
            // The setting comes from the application configuration, so a second AppDomain with its
            // own config file sees HostDomainUrl as OtherHost while this domain keeps Host.
            File.WriteAllText(sConfig, string.Format("<configuration><appSettings><add key=\"HostDomainUrl\" value=\"{0}\" /></appSettings></configuration>", OtherHost));
            AppDomain oProgram = AppDomain.CreateDomain("OtherHost", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = sConfig });
            try
            {
                using (Listen("<html><style>p { color: red; }</style><body>busy</body></html>"))
                {
                    // Runs the login in the other domain. The result comes back through SetData
                    // there and GetData here, since statics are per domain.
                    oProgram.DoCallBack(LoginAtOtherHost);
                }
                Assert.Equal(Enum_ExcuteCode.Fail_Inner_DeSerializeError, oProgram.GetData("ExcuteCode"));
            }
            finally
            {
                // Unloading in finally frees the domain even when the assertion fails.
                AppDomain.Unload(oProgram);
            }
        }

        private static void LoginAtOtherHost()
        {
            // Runs in the OtherHost domain, and must be static and parameterless to fit
            // DoCallBack.
            AppDomain.CurrentDomain.SetData("ExcuteCode", SimpleLoginUtil.Login("alice", "secret1", 3, "1.0").ExcuteCode);
        }

        [Fact]
        public void EmptyUserOrPassword_GivesParamsError()
        {
            Assert.Equal(Enum_ExcuteCode.Fail_Params_ParamsIsError, SimpleLoginUtil.Login("", "secret1", 3, "1.0").ExcuteCode);
            Assert.Equal(Enum_ExcuteCode.Fail_Params_ParamsIsError, SimpleLoginUtil.CheckLogin("alice", null, 3, "1.0").ExcuteCode);
            Assert.Equal(Enum_ExcuteCode.Fail_Params_ParamsIsError, WeiXinAPIUtil.GetUserWeiXinSubscribeStatus("").ExcuteCode);
        }

        [Fact]
        public void WrongPasswordOrUnknownUser_GivesTheServersCode()
        {
            // A wrong password and unknown users come back from the server as 4001, and a failed
            // agent lookup leaves RegLink null.
            Assert.Equal(Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData, SimpleLoginUtil.Login("alice", "wrong", 3, "1.0").ExcuteCode);
            Assert.Equal(Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData, WeiXinAPIUtil.GetUserWeiXinSubscribeStatus("nobody").ExcuteCode);
            OutputForGetAgentId oAgent = GetAgentIdUtil.GetAgentId(3, "nobody", "1.0");
            Assert.Equal(Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData, oAgent.ExcuteCode);
            Assert.Null(oAgent.RegLink);
        }

        [Fact]
        public void NamesAndKeysWithQueryCharacters_ReachTheServerWhole()
        {
            // The ampersand, equals sign, at sign and spaces must be escaped in the request, or
            // the server would split the values and not find them.
            Assert.Equal(12, GetAgentIdUtil.GetAgentId(3, "bob&co", "1.0 beta").AgentId);
            Assert.Equal(Enum_ExcuteCode.Success, SimpleLoginUtil.Login("bob&co", "p@ss word", 3, "1.0").ExcuteCode);
            Assert.Equal("NEW-OEM-2", getNewOem.GetNewOem("OLD&OEM=2", 3).NewOem);
        }

        /// <summary>
        /// A second server on the next port, outside the stand-in.
        /// </summary>
        private static readonly string OtherHost = string.Format("http://127.0.0.1:{0}", new Uri(Host).Port + 1);

        /// <summary>
        /// Answers one request at OtherHost with sBody, deflated when bDeflate, or none when sBody is null.
        /// </summary>
        private static HttpListener Listen(string sBody, bool bDeflate = false)
        {
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add(OtherHost + "/");
            // Starts before returning, so the request sent right after is accepted.
            oListener.Start();
            // With a null body no handler is registered, so the request waits until the listener
            // is disposed.
            if (sBody != null)
            {
                oListener.BeginGetContext(ar =>
                {
                    HttpListenerResponse oResponse = oListener.EndGetContext(ar).Response;
                    byte[] arrBody = Encoding.UTF8.GetBytes(sBody);
                    if (bDeflate)
                    {
                        MemoryStream oDeflated = new MemoryStream();
                        // The DeflateStream is disposed before ToArray so its last compressed
                        // block reaches the MemoryStream.
                        using (DeflateStream oZip = new DeflateStream(oDeflated, CompressionMode.Compress))
                        {
                            oZip.Write(arrBody, 0, arrBody.Length);
                        }
                        arrBody = oDeflated.ToArray();
                        oResponse.AddHeader("Content-Encoding", "deflate");
                    }
                    oResponse.OutputStream.Write(arrBody, 0, arrBody.Length);
                    oResponse.Close();
                }, null);
            }
            return oListener;
        }
    }
}
