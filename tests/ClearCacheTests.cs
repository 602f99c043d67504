/*
 * Runs the cache-clearing program as a child process under a pseudo-terminal with a throwaway
 * application data folder, types one key, and then checks its output and what remains under
 * mts/ChunkCache: y empties that folder but keeps it, and any other key deletes nothing.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class ClearCacheTests
    {
        /// <summary>
        /// Runs clearmtscache in a pseudo-terminal, as in a user's terminal, with the application
        /// data folder at AppData, and types Keys.
        /// </summary>
        static string Run(string AppData, string Keys)
        {
            string Exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "clearmtscache.exe");
            // The script utility gives the program a pseudo-terminal, so it behaves as when run by
            // hand; -q hides script's own messages, -e passes on the child's exit code and
            // /dev/null discards the typescript.
            ProcessStartInfo Start = new ProcessStartInfo("script", "-qec \"mono '" + Exe + "'\" /dev/null");
            Start.UseShellExecute = false;
            Start.RedirectStandardInput = true;
            Start.RedirectStandardOutput = true;
            Start.EnvironmentVariables["XDG_CONFIG_HOME"] = AppData;
            using (Process Program = Process.Start(Start))
            {
                Program.StandardInput.Write(Keys);
                // Closing input marks the end of the typed keys, and output is read to its end
                // before waiting, since waiting first could stall once the output pipe fills.
                Program.StandardInput.Close();
                string Output = Program.StandardOutput.ReadToEnd();
                Program.WaitForExit();
                return Output;
            }
        }

        [Fact]
        public void YDeletesTheCacheContentsButKeepsChunkCache()
        {
            string AppData = TestFolder.Create();
            string Cache = Path.Combine(AppData, "mts", "ChunkCache");
            TestFolder.Write(Cache, "r.0.0.png", "x");
            // A nested file checks that subfolders are removed too, not only top-level files.
            TestFolder.Write(Cache, Path.Combine("world", "dim1", "r.1.1.png"), "x");

            Assert.Contains("Clearing cache from", Run(AppData, "y"));

            Assert.True(Directory.Exists(Cache));
            Assert.Empty(Directory.GetFileSystemEntries(Cache));
        }

        [Fact]
        public void AnotherKeyDeletesNothing()
        {
            string AppData = TestFolder.Create();
            string File = TestFolder.Write(Path.Combine(AppData, "mts", "ChunkCache", "world"), "r.0.0.png", "x");

            string Output = Run(AppData, "n");

            Assert.Contains("Are you sure you want to delete the cache?", Output);
            Assert.DoesNotContain("Clearing cache from", Output);

            Assert.True(System.IO.File.Exists(File));
        }
    }
}
