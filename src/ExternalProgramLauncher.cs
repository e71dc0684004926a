using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace G2RuntimeSetup
{
    /// <summary>
    /// Holds the results of the most recent Run call in static fields. Each call resets and
    /// overwrites them, so read them before starting the next process.
    /// </summary>
    public class ExternalProgramLauncher
    {
        public static int runningProcessPID;               // running process PID
        public static string runningProcessError;          // running process error string
        public static string pDosOutput;                   // (DOS) redandant output coming from desired process
        public static int pExitCode;                       // process opened ExitCode           
        public static string pDosError;                    // process DOS error channel

        public static void Run(string pPath, string pArguments, bool pHide, bool pWait, bool pDosRedirect, bool getError = false)
        {

            runningProcessError = "";
            pDosError = "";
            pDosOutput = "no oputput captured";
            pExitCode = 0;
            try
            {
                using (Process myProcess = new Process())
                {
                    myProcess.StartInfo.FileName = pPath;
                    myProcess.StartInfo.Arguments = pArguments;
                    myProcess.StartInfo.UseShellExecute = false;
                    myProcess.StartInfo.CreateNoWindow = pHide; // true => do not display any graphical output 
                    myProcess.StartInfo.RedirectStandardInput = pDosRedirect; // true => redirect console window input
                    myProcess.StartInfo.RedirectStandardError = pDosRedirect; // true => redirect console window error log to pDosError
                    myProcess.StartInfo.RedirectStandardOutput = pDosRedirect; // true => redirect console window output to pDosOutput
                    myProcess.Start();
                    runningProcessPID = myProcess.Id;
                    // Without waiting, pExitCode stays 0 whatever the process later returns, and
                    // pDosOutput keeps its placeholder.
                    if (pWait)
                    {
                        if (pDosRedirect)
                        {
                            // Stderr is drained asynchronously while stdout is read synchronously,
                            // so neither pipe can fill up and stall the child. It is drained even
                            // when getError is false.
                            Task<string> errorRead = myProcess.StandardError.ReadToEndAsync();
                            pDosOutput = myProcess.StandardOutput.ReadToEnd();
                            if (getError)
                                pDosError = errorRead.Result;
                        }
                        myProcess.WaitForExit();
                        pExitCode = myProcess.ExitCode;
                    }
                }
            }
            catch (Exception ex)
            {
                runningProcessError = Path.GetFileName(pPath) + ": " + ex.Message;
                // Failing to start counts as exit code 1, so callers testing pExitCode != 0 catch
                // it.
                pExitCode = 1;
            }
        }
    }
}
