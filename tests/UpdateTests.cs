/*
 * Exercises the update path: each test unzips the runtime zip into a fresh folder, lays out the
 * program folder inside it, and writes a client ini holding the address of a local listener. One
 * test checks that a running thin client is stopped, the runtime is unzipped again and g2.exe is
 * started with the kept address. The other checks that the output of unzip on a broken zip lands
 * in the error file.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace G2RuntimeSetup
{
    // update: the program's folder lies inside a runtime folder, the server kept in the client ini
    public class UpdateTests
    {
        string runtime = ProgramRun.NewFolder();
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        string address;

        public UpdateTests()
        {
            // WaitForExit makes the extraction finish before the program folder is laid out inside
            // the runtime.
            Process.Start("unzip", "-q \"" + Path.Combine(ProgramRun.baseDir, "G2Runtime.zip") + "\" -d \"" + runtime + "\"").WaitForExit();
            Globals.programPath = ProgramRun.LayOut(Path.Combine(runtime, "G2RuntimeInstall"));
            IniFile.g2zclientIniFile = Path.Combine(runtime, "g2zclient.ini");
            server.Start();
            address = "127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
            File.WriteAllText(IniFile.g2zclientIniFile, "[Gestionale2 Valnotia Client]\r\nThinclient_IP=" + address + "\r\n");
        }

        [Fact]
        public void StopsTheSessionUnzipsAgainAndStartsG2WithTheKeptServer()
        {
            Process session = Process.Start(Path.Combine(runtime, "acuthin.exe"), address);
            // Accepting blocks until acuthin connects, so the session is running before the setup
            // starts.
            using (server.AcceptTcpClient())
            {
                // With acurcl.exe gone, finding it again after the run shows that the runtime was
                // unzipped anew.
                File.Delete(Path.Combine(runtime, "acurcl.exe"));
                ProgramRun.Run();

                Assert.True(session.HasExited);
            }
            string log = ProgramRun.WaitForLine(Path.Combine(runtime, "runtime.log"), "g2.exe -thin " + address);
            server.Stop();
            Assert.Contains("g2.exe -thin " + address, log);
            Assert.True(File.Exists(Path.Combine(runtime, "acurcl.exe")));
        }

        [Fact]
        public void UnzipOutputGoesToTheErrorFileWhenTheZipIsBroken()
        {
            // Overwriting the laid-out zip with plain text makes unzip fail, and its Archive line
            // must appear in G2RuntimeSetup.err beside the program.
            File.WriteAllText(Path.Combine(Globals.programPath, "G2Runtime.zip"), "not a zip");
            ProgramRun.Run();
            server.Stop();

            Assert.Contains("Archive:  " + Path.Combine(Globals.programPath, "G2Runtime.zip"), File.ReadAllText(Path.Combine(Globals.programPath, "G2RuntimeSetup.err")));
        }
    }
}
