/*
 * Runs a few library calls against the configured server and prints each reply: the server time, a
 * login and a login check for software 3, then that software's announcements. User name and
 * password come from the first two arguments, with defaults when they are absent.
 */
using System;
using System.Collections.Generic;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.ServiceAPI;
using PrinoVio.Service;

namespace PrinoVio.APISdk.Example
{
    /// <summary>
    /// Calls a few jobs of the library against the server at HostDomainUrl and prints the replies.
    /// Usage: Example.exe [user] [password]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string sUserName = args.Length > 0 ? args[0] : "alice";
            string sPassWord = args.Length > 1 ? args[1] : "secret1";
            int iSoftID = 3;

            OutpuForTime oTime = new ServerUtil().GetServerDateTime();
            Console.WriteLine("server time: {0} {1}", oTime.ExcuteCode, oTime.ServerDateTime);

            OutputForUpdateAPI oLogin = SimpleLoginUtil.Login(sUserName, sPassWord, iSoftID, "1.0");
            Console.WriteLine("log in: {0} {1}", oLogin.ExcuteCode, oLogin.ServerTime);
            foreach (KeyValuePair<string, SoftPermEntity> oPerm in oLogin.SoftPerm)
            {
                Console.WriteLine("  soft {0}: expires {1}, pro user {2}, series {3}", oPerm.Key, oPerm.Value.ExpiryTime, oPerm.Value.ProUser, oPerm.Value.SeriesInnerID);
            }

            OutputForUpdateAPI oCheck = SimpleLoginUtil.CheckLogin(sUserName, sPassWord, iSoftID, "1.0");
            SoftPermEntity oState;
            // SoftPerm is keyed by the software ID as a string, so the lookup uses
            // iSoftID.ToString(). When the reply has no entry for that ID, "-" is printed instead.
            Console.WriteLine("check login: {0}, logged in {1}", oCheck.ExcuteCode, oCheck.SoftPerm.TryGetValue(iSoftID.ToString(), out oState) ? oState.WhetherLogin : "-");

            OutputForAnnounce oAnnounce = AnnounceUtil.GetAnnounce(0, iSoftID);
            Console.WriteLine("announcements: {0}", oAnnounce.ExcuteCode);
            foreach (AnnounceItem oItem in oAnnounce.AnnounceList)
            {
                Console.WriteLine("  {0}: {1}", oItem.Title, oItem.Content);
            }
        }
    }
}
