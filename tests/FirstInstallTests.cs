/*
 * Drives the setup form in this process through a first install, with the program folder, thin
 * client root and client ini all redirected into a fresh temporary folder. One test answers a bare
 * host, then the message box, then a listening loopback address, and checks the ini, the installed
 * runtime files and the tool calls in runtime.log. The other tests cancel, or remove the server
 * check tool, and check that no ini is written.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace G2RuntimeSetup
{
    // first install: no runtime in the folder above the program's
    public class FirstInstallTests
    {
        string root = ProgramRun.NewFolder();

        public FirstInstallTests()
        {
            Globals.programPath = ProgramRun.LayOut(Path.Combine(root, "G2RuntimeInstall"));
            Globals.defaultTCrootDir = Path.Combine(root, "g2z_thin");
            // xUnit builds a new instance for each test, so every test gets its own folder in
            // these shared static paths.
            IniFile.g2zclientIniFile = Path.Combine(root, "Valnotia", "g2zclient.ini");
        }

        [Fact]
        public void InstallsTheRuntimeAndConnectsTheThinClientToTheCheckedServer()
        {
            // Port 0 lets the system pick a free port, and the listener gives the server check a
            // live endpoint to reach.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            string address = "127.0.0.1:" + port;
            string session = "acuthin.exe " + address + " gestionale2 -task zZ -ip " + address;

            ProgramRun.Run(ProgramRun.Enter("127.0.0.1"),
                           ProgramRun.Answer("Valnotia Gestionale2", false, form => form.Close()),
                           ProgramRun.Enter(address));

            // The log is read only once the session line appears or ten seconds pass, so the later
            // asserts see the finished run.
            string log = ProgramRun.WaitForLine(Path.Combine(root, "g2z_thin", "runtime.log"), session);
            server.Stop();
            Assert.Contains("Thinclient_IP=" + address, File.ReadAllText(IniFile.g2zclientIniFile));
            Assert.True(File.Exists(Path.Combine(root, "g2z_thin", "vcredist", "vcredist_x86_2017.exe")));
            Assert.Contains("acurcl.exe -info 127.0.0.1 -n " + port, log);
            Assert.Contains("Marshal.exe /regserver", log);
            Assert.Contains("acuthin.exe --accept", log);
            Assert.Contains(session, log);
        }

        [Fact]
        public void CancelEndsTheSetupWithoutWritingTheIni()
        {
            // Cancelling the first prompt must lead to exactly one message box and then the end of
            // the form.
            ProgramRun.Run(ProgramRun.Answer("Gestionale2 Valnotia", true, form => form.CancelButton.PerformClick()),
                           ProgramRun.Answer("Gestionale2 Valnotia", false, form => form.Close()));

            Assert.False(File.Exists(IniFile.g2zclientIniFile));
        }

        [Fact]
        public void AMissingServerCheckToolIsNoConnection()
        {
            // The check tool is deleted while the first prompt is open, so the check of a later
            // address reaches a message box and a new prompt, where cancelling ends the setup.
            ProgramRun.Run(ProgramRun.Answer("Gestionale2 Valnotia", true, form => File.Delete(Path.Combine(root, "g2z_thin", "acurcl.exe"))),
                           ProgramRun.Enter("127.0.0.1:1"),
                           ProgramRun.Answer("Valnotia Gestionale2", false, form => form.Close()),
                           ProgramRun.Answer("Gestionale2 Valnotia", true, form => form.CancelButton.PerformClick()),
                           ProgramRun.Answer("Gestionale2 Valnotia", false, form => form.Close()));

            Assert.False(File.Exists(IniFile.g2zclientIniFile));
        }
    }
}
