/*
 * Inspects a file, folder or zip archive chosen for installation and guesses what kind of content
 * it holds and which folder is its root. A zip is first extracted to a temporary folder and then
 * handled like a folder. A folder is walked depth first, each folder's files before its
 * subfolders, and the two results are read through the properties after construction.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Minecraft.ModInstaller
{
    public class InputWrangler
    {
        public enum InputType { File, Folder, ZipFolder }
        public enum ContentType { Skin, Mod, File, Unknown }

        private ContentType _GuessedContentType;
        private string _ProbableRoot;

        public InputWrangler(string InputPath, InputType Type)
        {
            if (Type == InputType.ZipFolder)
            {
                // Unzip the files.
                TimeSpan SinceEpoch = (DateTime.UtcNow - new DateTime(1970, 1, 1));
                // Whole seconds since 1970 name the extraction folder, so a run at, say, second
                // 1234567 extracts into ...\MinecraftTools\Temp\1234567.
                long Seconds = (long)Math.Floor(SinceEpoch.TotalSeconds);
                String UnzipPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MinecraftTools\\Temp\\" + Seconds);

                FastZip Unzipper = new FastZip();
                Unzipper.ExtractZip(InputPath, UnzipPath, "");
                // From here on the extracted folder replaces the archive path, so the folder
                // branch below scans it and may fall back to it as the root.
                InputPath = UnzipPath;
            }

            if (Type == InputType.File)
            {
                _GuessedContentType = ContentType.File;
                _ProbableRoot = InputPath;
            }
            else
            {
                _GuessedContentType = ContentType.Unknown;
                GuessContentTypeRecursive(InputPath);
                // Neither a .class nor a terrain.png file was found anywhere, so the top folder
                // itself becomes the root.
                if (ProbableRoot == null)
                {
                    _ProbableRoot = InputPath;
                }
            }
        }

        /// <summary>
        /// Results build up in the two fields across recursive calls: the first folder to set the
        /// root keeps it, and later files only refine the type.
        /// </summary>
        private void GuessContentTypeRecursive(string InputPath)
        {
            string[] Files = Directory.GetFiles(InputPath);

            foreach (String File in Files)
            {
                if (File.EndsWith(".class", true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // A .class file sets Mod unconditionally, so a tree holding both images and
                    // classes ends up as Mod even if a .png set Skin earlier.
                    _GuessedContentType = ContentType.Mod;
                    if (_ProbableRoot == null)
                    {
                        _ProbableRoot = InputPath;
                    }
                }

                // Skin is chosen only while nothing has been found yet, so it never replaces Mod.
                if (File.EndsWith(".png", true, System.Globalization.CultureInfo.InvariantCulture) && _GuessedContentType == ContentType.Unknown)
                {
                    _GuessedContentType = ContentType.Skin;
                }

                // This sets only the root; terrain.png also matches the .png check above, so a
                // lone terrain.png gives Skin with its folder as root.
                if (File.EndsWith("terrain.png", true, System.Globalization.CultureInfo.InvariantCulture) && _ProbableRoot == null)
                {
                    _ProbableRoot = InputPath;
                }
            }

            foreach (String Dir in Directory.GetDirectories(InputPath))
            {
                GuessContentTypeRecursive(Dir);
            }
        }

        public ContentType GuessedContentType
        {
            get
            {
                return _GuessedContentType;
            }
        }

        public string ProbableRoot
        {
            get
            {
                return _ProbableRoot;
            }
        }
    }
}
