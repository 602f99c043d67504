/*
 * Starts one of two builds of the program from a subfolder next to this launcher, choosing the
 * "64-bit" or "32-bit" folder by the operating system's bitness, then exits without waiting; a
 * failed start shows an error dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MTSLauncher
{
    /// <summary>
    /// This program will start another .NET exe depending on the CPU architecture of the OS.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            string fullPath = currentAssembly.Location;
            // Taking the parent of the launcher's own path makes the lookup independent of the
            // current directory.
            fullPath = Directory.GetParent(fullPath).FullName;

            // This checks the OS, not this process, so a 32-bit launcher on 64-bit Windows still
            // picks "64-bit".
            string architecture = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            string exeToStart = Path.Combine(fullPath, architecture, "Minecraft Topographical Survey.exe");

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(exeToStart);
                // Setting the working directory to the build's folder means relative file paths in
                // the started program resolve there.
                startInfo.WorkingDirectory = Path.Combine(fullPath, architecture);

                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("The MTS executable for your platform could not be found.\n\nEnsure that you extracted all of the files in the MTS download, and that you did not rename any.",
                    "Cannot find MTS " + architecture, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
