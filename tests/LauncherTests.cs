using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class LauncherTests
    {
        [Fact]
        public void LauncherStartsTheStandInFromThe64BitFolder()
        {
            string Folder = TestFolder.Create();
            string Built = AppDomain.CurrentDomain.BaseDirectory;
            string Architecture = Path.Combine(Folder, "64-bit");
            Directory.CreateDirectory(Architecture);
            File.Copy(Path.Combine(Built, "MTSLauncher.exe"), Path.Combine(Folder, "MTSLauncher.exe"));
            File.Copy(Path.Combine(Built, "Minecraft Topographical Survey.exe"), Path.Combine(Architecture, "Minecraft Topographical Survey.exe"));

            ProcessStartInfo Start = new ProcessStartInfo("mono", "MTSLauncher.exe");
            Start.WorkingDirectory = Folder;
            Start.UseShellExecute = false;
            Start.RedirectStandardOutput = true;
            using (Process Launcher = Process.Start(Start))
            {
                // A launcher that cannot find the stand-in waits in an error box; end it so the test fails.
                if (!Launcher.WaitForExit(30000))
                {
                    Launcher.Kill();
                }
                // Reading to the end waits for the stand-in too, as it writes to the same output.
                Assert.Equal("MTS stand-in started in " + Architecture, Launcher.StandardOutput.ReadToEnd().Trim());
            }
        }
    }
}
