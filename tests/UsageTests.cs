/*
 * Starts the built program under mono with /?, finds the usage window by its title with xdotool,
 * presses Return in it, and checks that the program then exits with code 0 within thirty seconds.
 */
using System.Diagnostics;
using Xunit;

namespace G2RuntimeSetup
{
    public class UsageTests
    {
        static string Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
                return process.StandardOutput.ReadToEnd().Trim();
        }

        [Fact]
        public void HelpShowsTheUsageBoxAndEndsWhenItIsClosed()
        {
            Process program = Process.Start("mono", "\"" + typeof(G2RuntimeSetup).Assembly.Location + "\" /?");
            // timeout caps the --sync wait at thirty seconds; only the first window id is used,
            // and empty output means no window was found.
            string window = Run("timeout", "30 xdotool search --sync --name \"Gestionale2 runtime setup - utilizzo parametri\"").Split('\n')[0];
            if (window != "")
                Run("xdotool", "key --window " + window + " Return");
            bool ended = program.WaitForExit(30000);
            if (!ended)
                program.Kill();

            Assert.NotEqual("", window);
            Assert.True(ended);
            Assert.Equal(0, program.ExitCode);
        }
    }
}
