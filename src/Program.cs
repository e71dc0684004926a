/*
 * Entry point: a single /? argument shows the usage box and exits; any other arguments, including
 * -server, go on to the setup form. programPath is set before the form is created because its Load
 * handler builds every path from it.
 */
using System;
using System.Windows.Forms;

namespace G2RuntimeSetup
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) // passing environment args
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool isHelp = false;
            if (args.Length == 1)
                switch (args[0])
                {
                    case "-server":
                        break;
                    case "/?":
                        isHelp = true;
                        break;
                }
            if (isHelp)
            { 
                Utilities.DisplayUsage();
                Environment.Exit(0);
            }
            else
            {
                Globals.programPath = Application.StartupPath;
                Application.Run(new G2RuntimeSetup(args));
            }

        }
    }



}
