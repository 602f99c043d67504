using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

// The tests point the application data folder at their own temp folders, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Temp folders and zips for the tests.
    /// </summary>
    static class TestFolder
    {
        /// <summary>
        /// A new empty folder under the temp folder.
        /// </summary>
        public static string Create()
        {
            string Folder = Path.Combine(Path.GetTempPath(), "mctests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            return Folder;
        }

        /// <summary>
        /// Writes each file under Folder, creating its folders, and returns its full path.
        /// </summary>
        public static string Write(string Folder, string RelativePath, string Text)
        {
            string FullPath = Path.Combine(Folder, RelativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(FullPath));
            File.WriteAllText(FullPath, Text);
            return FullPath;
        }

        /// <summary>
        /// Zips the files as RelativePath/Text pairs into ZipPath.
        /// </summary>
        public static string Zip(string ZipPath, params string[] Files)
        {
            string Source = Create();
            for (int i = 0; i < Files.Length; i += 2)
            {
                Write(Source, Files[i], Files[i + 1]);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ZipPath));
            new FastZip().CreateZip(ZipPath, Source, true, "");
            return ZipPath;
        }

        /// <summary>
        /// Points the application data folder at a new temp folder holding a jar with one file, and
        /// returns that folder.
        /// </summary>
        public static string WithJar()
        {
            string AppData = Create();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            Zip(Path.Combine(AppData, ".minecraft", "bin", "minecraft.jar"), "title/splashes.txt", "hello");
            return AppData;
        }
    }
}
