using System;
using System.IO;

namespace G2RuntimeSetup
{
    /// <summary>
    /// Static state shared by Program.Main and the form. programPath must be set before the form
    /// loads. The separator lets GetPathRoot return the system drive root, e.g. "C:\" when Windows
    /// is on C:.
    /// </summary>
    public class Globals
    {
        // current install program path
        public static string programPath;

        // G2 root directory
        public static string G2rootDir;

        // G2 runtime directory
        // acuthin active location
        public static string runtimePath;
       
        // the default runtime ThinCli installation path
        public static string defaultTCrootDir = Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar) + @"Valnotia\g2z_thin";

        // runtime zip files
        public static string runtimeFileName = "G2Runtime.zip";

        // debug path
        public const string debugPath = @"c:\Valnotia\g2z_thin\G2RuntimeInstall";

        // error log file
        public static string errorLogFile;

        // params
        public static String[] args;

    }
}
