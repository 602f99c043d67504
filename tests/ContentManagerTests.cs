/*
 * Exercises the jar editor against small zip files built for each test: entries are added from
 * files on disk or as directories and looked up by name, and the jar is reopened with SharpZipLib
 * after Close to see what was written. A missing jar or a missing source must raise
 * FileNotFoundException.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Minecraft.ContentInstaller;
using Xunit;

namespace Tests
{
    public class ContentManagerTests
    {
        [Fact]
        public void AddFilePutsTheSourceBytesUnderItsDestination()
        {
            string Folder = TestFolder.Create();
            string Jar = TestFolder.Zip(Path.Combine(Folder, "minecraft.jar"), "title/splashes.txt", "hello");
            string Source = TestFolder.Write(Folder, "A.class", "class bytes");

            MinecraftContentManager Manager = new MinecraftContentManager(Jar);
            Manager.AddFile(new MinecraftContentInfo { Source = Source, Destination = "net/mod/A.class" });
            // The jar is reopened for reading only after Close, so the new entry is checked as it
            // was saved.
            Manager.Close();

            using (ZipFile Zip = new ZipFile(Jar))
            using (StreamReader Reader = new StreamReader(Zip.GetInputStream(Zip.GetEntry("net/mod/A.class"))))
            {
                Assert.Equal("class bytes", Reader.ReadToEnd());
                // The entry that was in the jar before must survive the addition.
                Assert.NotNull(Zip.GetEntry("title/splashes.txt"));
            }
        }

        [Fact]
        public void AddFilesAndAddDirectoryAddEntriesThatContainsFileFinds()
        {
            string Folder = TestFolder.Create();
            MinecraftContentManager Manager = new MinecraftContentManager(TestFolder.Zip(Path.Combine(Folder, "minecraft.jar"), "title/splashes.txt", "hello"));

            Manager.AddFiles(new[]
            {
                new MinecraftContentInfo { Source = TestFolder.Write(Folder, "A.class", "a"), Destination = "A.class" },
                new MinecraftContentInfo { Source = TestFolder.Write(Folder, "terrain.png", "b"), Destination = "terrain.png" },
            });
            Manager.AddDirectory("mods");

            // These lookups run before any Close, on the same manager that made the changes.
            Assert.True(Manager.ContainsFile("A.class"));
            Assert.True(Manager.ContainsFile("terrain.png"));
            // A directory entry is looked up with a trailing slash, so mods/ matches what
            // AddDirectory("mods") added.
            Assert.True(Manager.ContainsFile("mods/"));
            Assert.False(Manager.ContainsFile("B.class"));
        }

        [Fact]
        public void DefaultConstructorOpensTheJarInTheApplicationDataFolder()
        {
            TestFolder.WithJar();

            Assert.True(new MinecraftContentManager().ContainsFile("title/splashes.txt"));
        }

        [Fact]
        public void MissingJarOrSourceThrowsFileNotFound()
        {
            string Folder = TestFolder.Create();
            // Pointing the application data folder at an empty folder makes the default
            // constructor find no jar; the variable is set for the whole test process.
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);

            Assert.Throws<FileNotFoundException>(() => new MinecraftContentManager());
            Assert.Throws<FileNotFoundException>(() => new MinecraftContentManager(Path.Combine(Folder, "none.jar")));
            // A real jar is opened here so that only the missing source can cause the third throw.
            MinecraftContentManager Manager = new MinecraftContentManager(TestFolder.Zip(Path.Combine(Folder, "minecraft.jar"), "a.txt", "a"));
            Assert.Throws<FileNotFoundException>(() => Manager.AddFile(new MinecraftContentInfo { Source = Path.Combine(Folder, "none.class"), Destination = "none.class" }));
        }
    }
}
