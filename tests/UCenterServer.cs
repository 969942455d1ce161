using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PrinoVio.APISdk.Tests
{
    /// <summary>
    /// Starts the server stand-in (stubs/ucenter_server.py) on the port of HostDomainUrl for the
    /// tests of the "UCenterServer" collection, and stops it after them.
    /// </summary>
    public class UCenterServer : IDisposable
    {
        private readonly Process _process;

        public UCenterServer()
        {
            string sScript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ucenter_server.py");
            ProcessStartInfo oStart = new ProcessStartInfo("python3", string.Format("\"{0}\" {1}", sScript, new Uri(PublicConst.GetHostDomainUrl()).Port));
            oStart.UseShellExecute = false;
            oStart.RedirectStandardOutput = true;
            _process = Process.Start(oStart);
            // The server prints one line once it listens.
            _process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }

    [CollectionDefinition("UCenterServer")]
    public class UCenterServerCollection : ICollectionFixture<UCenterServer>
    {
    }
}
