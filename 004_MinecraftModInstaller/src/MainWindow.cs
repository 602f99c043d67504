using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Minecraft.ContentInstaller;

namespace Minecraft.ModInstaller
{
    /// <summary>
    /// Lists the mods, skins and files to install, and installs them into the Minecraft binary.
    /// </summary>
    public class MainWindow : Form
    {
        #region Members
        private List<InputWrangler> _Inputs = new List<InputWrangler>();
        private ListBox _InputList = new ListBox();
        private Label _StatusLabel = new Label();
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new MainWindow with an empty list.
        /// </summary>
        public MainWindow()
        {
            Text = "Minecraft Mod Installer";
            ClientSize = new System.Drawing.Size(600, 300);

            FlowLayoutPanel Buttons = new FlowLayoutPanel();
            Buttons.Dock = DockStyle.Bottom;
            Buttons.AutoSize = true;
            AddButton(Buttons, "Add file or zip...", AddFileClicked);
            AddButton(Buttons, "Add folder...", AddFolderClicked);
            AddButton(Buttons, "Install", InstallClicked);

            _InputList.Dock = DockStyle.Fill;
            _StatusLabel.Dock = DockStyle.Bottom;
            Controls.Add(_InputList);
            Controls.Add(Buttons);
            Controls.Add(_StatusLabel);
        }
        /// <summary>
        /// Create a new MainWindow with each of the supplied paths already in the list.
        /// </summary>
        public MainWindow(string[] Args) : this()
        {
            foreach (string InputPath in Args)
            {
                AddInput(InputPath);
            }
        }
        #endregion

        private static void AddButton(Control Parent, string Text, EventHandler Click)
        {
            Button NewButton = new Button();
            NewButton.Text = Text;
            NewButton.AutoSize = true;
            NewButton.Click += Click;
            Parent.Controls.Add(NewButton);
        }

        /// <summary>
        /// Adds an input to the list: a folder is a Folder, a file ending in .zip a ZipFolder and
        /// any other file a File.
        /// </summary>
        private void AddInput(string InputPath)
        {
            InputWrangler.InputType Type = InputWrangler.InputType.File;
            if (Directory.Exists(InputPath))
            {
                Type = InputWrangler.InputType.Folder;
            }
            else if (InputPath.EndsWith(".zip", true, CultureInfo.InvariantCulture))
            {
                Type = InputWrangler.InputType.ZipFolder;
            }

            InputWrangler Input = new InputWrangler(InputPath, Type);
            _Inputs.Add(Input);
            _InputList.Items.Add(InputPath + " (" + Input.GuessedContentType + ")");
        }

        private void AddFileClicked(object Sender, EventArgs E)
        {
            using (OpenFileDialog Dialog = new OpenFileDialog())
            {
                if (Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddInput(Dialog.FileName);
                }
            }
        }

        private void AddFolderClicked(object Sender, EventArgs E)
        {
            using (FolderBrowserDialog Dialog = new FolderBrowserDialog())
            {
                if (Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddInput(Dialog.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Adds every input to the jar at its default location: a single file at the jar's root,
        /// and each other input's files at their paths relative to its probable root.
        /// </summary>
        private void InstallClicked(object Sender, EventArgs E)
        {
            MinecraftContentManager Manager;
            try
            {
                Manager = new MinecraftContentManager();
            }
            catch (FileNotFoundException Error)
            {
                MessageBox.Show(Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            int Count = 0;
            foreach (InputWrangler Input in _Inputs)
            {
                // Only a File input is guessed as File, and its root is the file itself.
                if (Input.GuessedContentType == InputWrangler.ContentType.File)
                {
                    Manager.AddFile(new MinecraftContentInfo { Source = Input.ProbableRoot, Destination = Path.GetFileName(Input.ProbableRoot) });
                    Count++;
                    continue;
                }

                string[] Files = Directory.GetFiles(Input.ProbableRoot, "*", SearchOption.AllDirectories);
                MinecraftContentInfo[] Content = new MinecraftContentInfo[Files.Length];
                for (int i = 0; i < Files.Length; i++)
                {
                    string RelativePath = Files[i].Substring(Input.ProbableRoot.Length).TrimStart(Path.DirectorySeparatorChar);
                    Content[i] = new MinecraftContentInfo { Source = Files[i], Destination = RelativePath.Replace(Path.DirectorySeparatorChar, '/') };
                }
                Manager.AddFiles(Content);
                Count += Files.Length;
            }
            Manager.Close();

            _StatusLabel.Text = String.Format("Installed {0} files into {1}.", Count, MinecraftPaths.Jar);
        }
    }
}
