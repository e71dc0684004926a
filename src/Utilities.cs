/*
 * Static helpers for the setup form: a usage message, stopping processes by name and folder, a
 * modal text prompt, log writing and deleting files that may be read-only. The prompt shares one
 * static TextBox with its Enter and Leave handlers, which tint it while it has focus.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using G2RuntimeSetup.Properties;
using System.Runtime.InteropServices;



namespace G2RuntimeSetup
{
    public class Utilities
    {
        public static Color textboxEditColor = Color.FromArgb(255, 255, 151);
        public static Color textboxStdColor = Color.White;

        // function call on focus move in text control
        public static TextBox textBox;

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        public static void DisplayUsage()
        {
            string usage = "Utilizzo:" + Environment.NewLine + "    G2RuntimeSetup [-serverinstall]" + Environment.NewLine +  Environment.NewLine+
                         Environment.NewLine +"Parametri:"+ Environment.NewLine +
                        "    -serverinstall:  aggiorna il runtime di un'installazione server" + Environment.NewLine +
                        Environment.NewLine +"Esempio:" + Environment.NewLine + "    G2RuntimeSetup";
            MessageBox.Show(usage, "Gestionale2 runtime setup - utilizzo parametri", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Matches processes by name without extension; for example workingDir C:\Valnotia\g2z_thin
        /// matches acuthin running from exactly that folder. The comparison is an exact,
        /// case-sensitive string match, an empty or blank workingDir matches every process, and a
        /// process whose path cannot be read is treated as matching. Each kill waits up to 10
        /// seconds, and any failure is ignored.
        /// </summary>
        public static void KillWindowsProcess(string pProcess, string workingDir="")
        {
            Process[] procList;
            string wrkDir;
            procList = Process.GetProcessesByName(pProcess);
            foreach (Process p in procList)
            {
                wrkDir = "";
                try
                {
                    wrkDir = Path.GetDirectoryName(p.MainModule.FileName);
                }
                catch (Exception)
                {
                    // process path not readable: treat it as the requested directory
                    wrkDir = workingDir;
                }

                if (string.IsNullOrWhiteSpace(workingDir) || wrkDir == workingDir)
                {
                    try
                    {
                        p.Kill();
                        p.WaitForExit(10000);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Both handlers act on the static textBox, which each InputBox call replaces with its own
        /// box.
        /// </summary>
        public static void InputBox_enter(object sender, EventArgs e)
        {
            textBox.BackColor = textboxEditColor;
        }
        public static void InputBox_leave(object sender, EventArgs e)
        {
            textBox.BackColor = textboxStdColor;
        }



        /// <summary>
        /// Shows a modal dialog; value seeds the text box on entry and receives its text on return,
        /// whichever button closed the dialog, while the return value tells OK from Cancel.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, bool maskedtext, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            textBox = new TextBox();            
            textBox.UseSystemPasswordChar = maskedtext;
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            textBox.Leave+= InputBox_leave;
            textBox.Enter += InputBox_enter;
            // Reading form.Handle creates the window handle before the call brings that window to
            // the foreground.
            SetForegroundWindow(form.Handle);
            form.Text = title;
            form.Icon = Icon.FromHandle(Resources.g2_setup_multires.GetHicon());
            form.TopMost = true;
            form.ShowIcon = true; 
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);
            label.AutoSize = true;
            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            form.ClientSize = new System.Drawing.Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // Width is at least 300 and grows with the auto-sized label to its right edge plus 10.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            DialogResult dialogResult = form.ShowDialog();
            form.Dispose();
            value = textBox.Text;
            return dialogResult;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so each call replaces the log rather than
        /// appending to it.
        /// </summary>
        public static void WriteOnLog(string LogMessage)
        {
            using (FileStream fs = new FileStream(Globals.errorLogFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                Byte[] buffer = new System.Text.UTF8Encoding(true).GetBytes(LogMessage);
                fs.Write(buffer, 0, buffer.Length);
            }
        }

        // Forced File delete
        // read only file can raise an exception here
        public static void FileDelete(string filePath)
        {
            // Clearing attributes first removes read-only, which would otherwise make Delete
            // throw.
            File.SetAttributes(filePath, System.IO.FileAttributes.Normal);
            File.Delete(filePath);
        }

    }
}
