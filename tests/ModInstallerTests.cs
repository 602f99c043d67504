/*
 * Drives the mod installer. Its main window takes input paths, lists each one with a guessed type,
 * and installs them into the jar in the application data folder, which the jar editor then checks.
 * Other tests run the program's entry point from a foreign working folder and check how the input
 * classifier picks a content type and a root for folders, single files and zips.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Minecraft.ContentInstaller;
using Minecraft.ModInstaller;
using Xunit;

namespace Tests
{
    public class ModInstallerTests
    {
        [Fact]
        public void InstallWritesAZippedModAndASingleFileIntoTheJar()
        {
            string AppData = TestFolder.WithJar();
            // The mod's classes sit under a MyMod folder, and the asserts below expect them in the
            // jar without that prefix, since MyMod is the first folder holding a class.
            string Mod = TestFolder.Zip(Path.Combine(AppData, "mod.zip"), "MyMod/mod_Test.class", "m", "MyMod/net/mod/A.class", "a");
            string Loose = TestFolder.Write(AppData, "readme.txt", "r");

            using (MainWindow Window = new MainWindow(new[] { Mod, Loose }))
            {
                // Showing the window makes its controls visible, which PerformClick needs before
                // it raises Click.
                Window.Show();
                // Items appear in argument order, each tagged with its guessed type.
                Assert.Equal(new[] { Mod + " (Mod)", Loose + " (File)" }, Window.Controls.OfType<ListBox>().Single().Items.Cast<string>());
                Window.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(B => B.Text == "Install").PerformClick();
            }

            MinecraftContentManager Jar = new MinecraftContentManager();
            Assert.True(Jar.ContainsFile("mod_Test.class"));
            Assert.True(Jar.ContainsFile("net/mod/A.class"));
            Assert.True(Jar.ContainsFile("readme.txt"));
            Assert.True(Jar.ContainsFile("title/splashes.txt"));
            Jar.Close();
        }

        [Fact]
        public void StartsFromAWorkingFolderOtherThanItsOwn()
        {
            // Notes the first window that opens and closes each, so that Main returns.
            string FirstWindow = null;
            EventHandler CloseWindows = (Sender, E) =>
            {
                // The open forms are copied first because closing one changes
                // Application.OpenForms while it is being looped over.
                foreach (Form Open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    FirstWindow = FirstWindow ?? Open.GetType().Name;
                    Open.Close();
                }
            };
            string WorkingFolder = Environment.CurrentDirectory;
            // An empty working folder makes the program start with none of its own files in the
            // current directory.
            Environment.CurrentDirectory = TestFolder.Create();
            Application.Idle += CloseWindows;
            try
            {
                typeof(MainWindow).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // Both the handler and the working folder are restored so that later tests in the
                // process are not affected.
                Application.Idle -= CloseWindows;
                Environment.CurrentDirectory = WorkingFolder;
            }
            // The first form must be the main window, not some other form shown at start.
            Assert.Equal("MainWindow", FirstWindow);
        }

        [Fact]
        public void FolderRootIsTheFirstFolderWithAClassElseTerrainElseTheInput()
        {
            string Folder = TestFolder.Create();
            // mod/net/gui holds only an image, so the class in mod/net makes mod/net the root.
            TestFolder.Write(Folder, "mod/net/gui/icon.png", "p");
            TestFolder.Write(Folder, "mod/net/A.class", "a");
            TestFolder.Write(Folder, "skin/textures/terrain.png", "t");
            TestFolder.Write(Folder, "other/notes/readme.txt", "r");

            InputWrangler Mod = new InputWrangler(Path.Combine(Folder, "mod"), InputWrangler.InputType.Folder);
            InputWrangler Skin = new InputWrangler(Path.Combine(Folder, "skin"), InputWrangler.InputType.Folder);
            InputWrangler Other = new InputWrangler(Path.Combine(Folder, "other"), InputWrangler.InputType.Folder);

            Assert.Equal(InputWrangler.ContentType.Mod, Mod.GuessedContentType);
            Assert.Equal(Path.Combine(Folder, "mod", "net"), Mod.ProbableRoot);
            Assert.Equal(InputWrangler.ContentType.Skin, Skin.GuessedContentType);
            Assert.Equal(Path.Combine(Folder, "skin", "textures"), Skin.ProbableRoot);
            // With neither a class nor terrain.png, the type is Unknown and the root falls back to
            // the input folder itself.
            Assert.Equal(InputWrangler.ContentType.Unknown, Other.GuessedContentType);
            Assert.Equal(Path.Combine(Folder, "other"), Other.ProbableRoot);
        }

        [Fact]
        public void SingleFileIsItsOwnRootAndZipIsUnpackedAndScanned()
        {
            string AppData = TestFolder.WithJar();
            string Loose = TestFolder.Write(AppData, "A.class", "a");
            string Zip = TestFolder.Zip(Path.Combine(AppData, "skin.zip"), "Skin/terrain.png", "t");

            InputWrangler File = new InputWrangler(Loose, InputWrangler.InputType.File);
            InputWrangler Unzipped = new InputWrangler(Zip, InputWrangler.InputType.ZipFolder);

            // A single file is classed as File and is its own root.
            Assert.Equal(InputWrangler.ContentType.File, File.GuessedContentType);
            Assert.Equal(Loose, File.ProbableRoot);
            Assert.Equal(InputWrangler.ContentType.Skin, Unzipped.GuessedContentType);
            // terrain.png lies directly in the root, so the root is the unpacked Skin folder,
            // placed under the application data folder.
            Assert.True(System.IO.File.Exists(Path.Combine(Unzipped.ProbableRoot, "terrain.png")));
            Assert.StartsWith(AppData, Unzipped.ProbableRoot);
        }
    }
}
