/*
 * Runs a one-shot runtime setup behind a borderless splash form. Load works out the root and
 * runtime folders from the program folder, moves the current directory there and builds tool and
 * log paths into fields. Shown then starts the background worker, keeps the UI thread pumping
 * until the worker ends, and closes the form. The worker stops runtime processes, extracts the
 * runtime archive, re-registers Marshal.exe and repairs the VC++ libraries, reporting each step as
 * text to the status label. It then either launches the client with the server address stored in
 * the ini file, or asks for a new address until the server answers and writes that ini file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace G2RuntimeSetup
{
    public partial class G2RuntimeSetup : Form
    {

        bool bgWorker_runtimesetup_return = false;


        // other
        string vcredist2012Setup ="";
        string vcredist2017Setup = "";

        // thincli parameters
        string g2zTcIP ="";

        /// <summary>
        /// Set in Load and read by DoWork: true takes the launch path with the stored server
        /// address, false takes the new-installation prompt.
        /// </summary>
        bool existingRuntime = false;
       // application executable path
        string unzipExeFile = @"\bin\unzip.exe";
        /// <summary>
        /// Both tool paths start relative and are prefixed in Load: unzip with G2rootDir, 7-Zip
        /// with programPath.
        /// </summary>
        string sevenZipExe = @"\bin\7z\7za.exe";
        /// <summary>
        /// Relative name, so File.Exists checks it against the current directory, which Load sets
        /// to runtimePath.
        /// </summary>
        string G2clientExeFile = "g2.exe";

        public G2RuntimeSetup(string[] args)
        {
            InitializeComponent();
        }

        #region FormEvents
        private void G2RuntimeSetup_Load(object sender, EventArgs e)
        {

            // set curret directory to prg directory (in case started from shortcut)
            Directory.SetCurrentDirectory(Globals.programPath);
            // The program runs from a subfolder of the root; for example programPath C:\G2\setup
            // gives G2rootDir C:\G2.
            Globals.G2rootDir = Directory.GetParent(Globals.programPath).FullName;

            // check for existing runtime
            if (File.Exists(Globals.G2rootDir + @"\acuthin.exe") & File.Exists(Globals.G2rootDir + @"\g2.exe"))
            {
                existingRuntime = true;
            }
            else
            {
                existingRuntime = false;
            }

            // define G2 root dir
            if (existingRuntime)
            {

                // An existing runtime is used in place, so the root folder is also the runtime
                // folder.
                Globals.runtimePath = Globals.G2rootDir;
                Directory.SetCurrentDirectory(Globals.runtimePath);

            }
            else
            {
                // If creating or entering the default folder fails, the error is ignored and the
                // current directory stays at programPath, while runtimePath still names the
                // default folder.
                Globals.runtimePath = Globals.defaultTCrootDir;
                try
                {
                    // if not existent creare runtime path
                    System.IO.Directory.CreateDirectory(Globals.runtimePath);
                    Directory.SetCurrentDirectory(Globals.runtimePath);
                }
                catch (Exception)
                {
                }
            }

            // executables paths
            unzipExeFile = Globals.G2rootDir + unzipExeFile;
            sevenZipExe = Globals.programPath + sevenZipExe;

            Globals.errorLogFile = Globals.programPath + @"\G2RuntimeSetup.err";

            // vcrdedist paths
            vcredist2012Setup = Globals.runtimePath + @"\vcredist\vcredist_x86_2012.exe";
            // The VC++ installers are looked up under runtimePath, so DoWork runs them only after
            // the archive has been extracted there.
            vcredist2017Setup = Globals.runtimePath + @"\vcredist\vcredist_x86_2017.exe";


            // clear logfile
            if (File.Exists(Globals.errorLogFile))
            {
                // A failed delete is ignored; WriteOnLog truncates the file when it writes anyway.
                try
                {
                    Utilities.FileDelete(Globals.errorLogFile);
                }
                catch (Exception)
                {
                }
            }


        }

        private void G2RuntimeSetup_Shown(object sender, EventArgs e)
        {
            bgWorker_runtimesetup_return = true;
            // DoEvents keeps the UI thread handling messages while the worker runs, so
            // ReportProgress updates reach the label and the Invoke calls in DoWork can complete;
            // Close runs only after the worker has finished.
            bgWorker_runtimesetup.RunWorkerAsync();
            while (bgWorker_runtimesetup.IsBusy)
                Application.DoEvents();
            this.Close();
        }
        #endregion


        #region Runtime setup

        private void bgWorker_runtimesetup_DoWork(object sender, DoWorkEventArgs e)
        {
            string outputentry = "";

            // stop running processes
            outputentry = "arresto eventuali processi attivi";
            // ProgressChanged shows only the UserState text, so the percentages are never
            // displayed.
            bgWorker_runtimesetup.ReportProgress(1, outputentry);
            bgWorker_runtimesetup.ReportProgress(2, outputentry);
            // Process names are given without extension, and only copies running from runtimePath
            // are stopped, before the archive is extracted over that folder.
            Utilities.KillWindowsProcess("acuthin", Globals.runtimePath);
            Utilities.KillWindowsProcess("wrun32", Globals.runtimePath);
            Utilities.KillWindowsProcess("acurcl", Globals.runtimePath);

            // unzip runtime
            outputentry = "installazione runtime";
            bgWorker_runtimesetup.ReportProgress(10, outputentry);
            string runtimeZip = Globals.programPath + @"\" + Globals.runtimeFileName;
            if (File.Exists(runtimeZip))
            {
                if (File.Exists(unzipExeFile))
                    ExternalProgramLauncher.Run(unzipExeFile, "-o \"" + runtimeZip + "\" -x bin\\unzip.exe ", true, true, true);
                else // try with 7zip
                    if (File.Exists(sevenZipExe))
                    ExternalProgramLauncher.Run(sevenZipExe, "x -y -o\"" + Globals.runtimePath + "\" \"" + runtimeZip + "\"", true, true, true);

                // Only the standard output is logged, and WriteOnLog replaces any earlier log
                // content.
                if (ExternalProgramLauncher.pExitCode != 0)
                    Utilities.WriteOnLog(ExternalProgramLauncher.pDosOutput);
            }

            // re-register ActiveX server (marshal.exe) if existing
            string TcMarshal = Globals.runtimePath + @"\Marshal.exe";
            if (File.Exists(TcMarshal))
            {
                // Unregistering before registering gives a fresh registration; both calls wait for
                // the process to finish.
                ExternalProgramLauncher.Run(TcMarshal, "/unregserver", true, true, false);
                ExternalProgramLauncher.Run(TcMarshal, "/regserver", true, true, false);
            }

            // VC/C++ redistributable
            outputentry = "installazione librerie Microsoft Visual C++";
            bgWorker_runtimesetup.ReportProgress(50, outputentry);
            // Error text is captured but not checked here; a missing installer makes Run record an
            // error and set the exit code to 1 without throwing.
            ExternalProgramLauncher.Run(vcredist2012Setup, "/repair /passive /norestart", true, true, true, true);
            ExternalProgramLauncher.Run(vcredist2017Setup, "/repair /passive /norestart", true, true, true, true);

            outputentry = "inizializzazione in corso";
            bgWorker_runtimesetup.ReportProgress(95, outputentry);

            IniFile ini;
            if (existingRuntime)
            {
                // The address comes from the stored ini, and both programs are started without
                // waiting, so the worker ends and the splash closes while they keep running.
                ini = new IniFile(IniFile.g2zclientIniFile);
                g2zTcIP = ini.IniReadValue(IniFile.g2zClientSection, IniFile.g2zTcIP);
                ExternalProgramLauncher.Run("acuthin.exe", "--accept", false, false, false, true);
                if (File.Exists(G2clientExeFile))
                {
                    ExternalProgramLauncher.Run(G2clientExeFile, "-thin \"" + g2zTcIP + "\"", false, false, false, true);
                    return;
                }
                MessageBox.Show("File g2.exe insesistente, riesegui il programma dall' icona di lancio", "Valnotia Gestionale2", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // new thin client installation: ask for server address
            string serverAddress = "";
            bool connected = false;
            // DoWork runs on a worker thread, so form properties are changed through Invoke on the
            // UI thread; TopMost is dropped while the dialogs are shown and set again only after a
            // successful connection.
            Invoke(new Action(() => TopMost = false));
            do
            {
                if (Utilities.InputBox("Gestionale2 Valnotia", "Indica indirizzo:porta di connessione al server di Gestionale2", false, ref serverAddress) == DialogResult.OK)
                {
                    // Quotes are removed because the address is wrapped in quotes on the command
                    // lines built below.
                    g2zTcIP = serverAddress.Replace("\"", "");
                    try
                    {
                        // Host and port are split on the colon: server1:5632 gives -info "server1"
                        // -n "5632". An address without a colon throws on index 1, and this catch
                        // turns that into a failed attempt.
                        ExternalProgramLauncher.Run("acurcl.exe", "-info \"" + g2zTcIP.Split(':')[0] + "\" -n \"" + g2zTcIP.Split(':')[1] + "\"", true, true, true, true);
                    }
                    catch (Exception)
                    {
                        ExternalProgramLauncher.pExitCode = 1;
                    }

                    // An exit code of 0 from the probe counts as a reachable server.
                    if (ExternalProgramLauncher.pExitCode == 0)
                    {
                        string iniContent = "[Gestionale2 Valnotia Client]" + Environment.NewLine +
                                            "Path=" + Globals.runtimePath + Environment.NewLine +
                                            "Version=0000.00" + Environment.NewLine +
                                            "Thinclient=yes" + Environment.NewLine +
                                            "Thinclient_IP=" + g2zTcIP;
                        try
                        {
                            // Creates the ini folder if needed; a write failure is reported, but
                            // the client is still started.
                            Directory.GetParent(IniFile.g2zclientIniFile).Create();
                            File.WriteAllText(IniFile.g2zclientIniFile, iniContent);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Valnotia Gestionale2", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        ExternalProgramLauncher.Run("acuthin.exe", "--accept", false, false, false, true);
                        // --accept is started first without waiting, then acuthin is started
                        // against the new address.
                        ExternalProgramLauncher.Run("acuthin.exe", "\"" + g2zTcIP + "\" gestionale2 -task zZ -ip \"" + g2zTcIP + "\"", false, false, false, true);
                        connected = true;
                    }
                    else
                    {
                        // After a failed probe the loop asks again, with the previous entry
                        // pre-filled because serverAddress is passed by ref.
                        MessageBox.Show("Impossibile stabilire una connessione al server, controlla se indirizzo e porta sono corretti e se il servizio è attivo", "Valnotia Gestionale2", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    // Cancel ends the worker here, so TopMost is not restored; the form closes
                    // right after.
                    MessageBox.Show("Installazione ThinClient di Gestionale2 annullata dall'utente", "Gestionale2 Valnotia", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            } while (!connected);
            Invoke(new Action(() => TopMost = true));
        }

        private void bgWorker_runtimesetup_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the label can be set directly.
            label_status.Text = e.UserState.ToString();
        }

        #endregion

    }
}
