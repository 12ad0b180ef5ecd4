/*
 * Serves as the application's entry point. When the process lacks administrator rights it starts a
 * second, elevated copy of itself and then returns; only an elevated instance opens the main form.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;

namespace ElraRex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            //Transport caller to Administrator mode or main function.
            if (!IsAdministrator())
            {
                try
                {
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                    info.UseShellExecute = true;
                    info.FileName = Application.ExecutablePath;//caller file name
                    info.WorkingDirectory = Environment.CurrentDirectory;
                    // With UseShellExecute set, the "runas" verb asks Windows to elevate the new
                    // process. If the user declines the prompt, Process.Start throws.
                    info.Verb = "runas";//administrator method
                    System.Diagnostics.Process.Start(info);
                }
                catch (Exception ex)
                {
                    // After the error is shown, Main returns without opening any form.
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmMain());
            }
        }

        public static bool IsAdministrator()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            if (current == null)
                return false;
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
