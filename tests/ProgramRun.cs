using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace G2RuntimeSetup
{
    // Runs the program's form in this process as Program.Main does, and answers its dialogs from another thread
    public static class ProgramRun
    {
        // the test output folder, laid out by stubs/layout when the tests are built
        public static string baseDir = AppDomain.CurrentDomain.BaseDirectory;

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "G2RuntimeSetup.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // a program folder holding what stubs/layout puts beside the program
        public static string LayOut(string folder)
        {
            Directory.CreateDirectory(Path.Combine(folder, "bin", "7z"));
            File.Copy(Path.Combine(baseDir, "G2Runtime.zip"), Path.Combine(folder, "G2Runtime.zip"));
            File.Copy(Path.Combine(baseDir, "bin", "7z", "7za.exe"), Path.Combine(folder, "bin", "7z", "7za.exe"));
            return folder;
        }

        // runs the form until it closes; answers, in their order, are the only dialogs it may show
        public static void Run(params Action[] answers)
        {
            Exception failure = null;
            bool running = true;
            Thread helper = new Thread(() =>
            {
                try
                {
                    foreach (Action answer in answers)
                        answer();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                while (running)
                {
                    foreach (Form form in Dialogs())
                    {
                        failure = failure ?? new Exception("unexpected dialog: " + form.Text);
                        form.BeginInvoke(new Action(form.Close));
                    }
                    Thread.Sleep(200);
                }
            });
            helper.Start();
            Application.Run(new G2RuntimeSetup(new string[0]));
            running = false;
            helper.Join();
            if (failure != null)
                throw failure;
        }

        // waits for the dialog with that title, the InputBox or a message box, and acts on it in its thread
        public static Action Answer(string title, bool inputBox, Action<Form> act)
        {
            return () =>
            {
                for (int i = 0; i < 300; i++)
                {
                    Form form = Dialogs().FirstOrDefault(f => f.Text == title && f.Controls.Contains(Utilities.textBox) == inputBox);
                    if (form != null)
                    {
                        form.Invoke(new Action(() => act(form)));
                        return;
                    }
                    Thread.Sleep(100);
                }
                throw new Exception("no dialog: " + title);
            };
        }

        public static Action Enter(string address)
        {
            return Answer("Gestionale2 Valnotia", true, form =>
            {
                Utilities.textBox.Text = address;
                form.AcceptButton.PerformClick();
            });
        }

        // the file's text once it holds line, or after ten seconds
        public static string WaitForLine(string file, string line)
        {
            for (int i = 0; i < 100 && !(File.Exists(file) && File.ReadAllText(file).Contains(line)); i++)
                Thread.Sleep(100);
            return File.ReadAllText(file);
        }

        static Form[] Dialogs()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().Where(f => !(f is G2RuntimeSetup) && f.Visible).ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }
    }
}
