/*
 * Opens the installer's main window after checking that the two libraries it needs sit beside the
 * executable, and passes any command-line arguments on to that window.
 */
using System;
using System.Windows.Forms;

namespace Minecraft.ModInstaller
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, otherwise Windows Forms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            // Both files are looked up next to the executable, whatever the working directory.
            if ( !System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Minecraft.ContentInstaller.dll")) || !System.IO.File.Exists (System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICSharpCode.SharpZipLib.dll")) )
            {
                MessageBox.Show("One or more files are missing from your installation.\n\nPlease ensure you extract all of the program's files to the same place.\n\nIf you need to download a new copy of the program, try http://tools-download.example/.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning before Application.Run ends the program without opening a window.
                return;
            }

            // With no arguments the window opens on its own; otherwise every argument goes
            // unchanged to the MainWindow constructor.
            if (Args.Length == 0)
            {
                Application.Run(new MainWindow());
            }
            else
            {
                Application.Run(new MainWindow(Args));
            }
        }
    }
}
