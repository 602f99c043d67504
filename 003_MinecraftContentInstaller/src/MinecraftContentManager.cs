using System.IO;
using ICSharpCode.SharpZipLib.Zip;
namespace Minecraft.ContentInstaller
{
    /// <summary>
    /// Manages the loading and extraction of assets from Minecraft. Allows
    /// the adding, and removing of already installed assets.
    /// </summary>
    public class MinecraftContentManager
    {

        #region Members
        private string _JarPath;
        private ZipFile MinecraftBinary;
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new MinecraftContentManager instance using the default location
        /// for the Minecraft binary.
        /// </summary>
        public MinecraftContentManager()
        {
            _JarPath = MinecraftPaths.Jar;
            if (!File.Exists(_JarPath))
            {
                throw new FileNotFoundException("Minecraft is not installed in the expected location.", _JarPath);
            }
            LoadMinecraft();
        }
        /// <summary>
        /// Create a new MinecraftContentManager instance using a supplied file as the Minecraft binary location.
        /// </summary>
        public MinecraftContentManager(string jarPath)
        {
            // The existence check comes before the path is stored, so an instance is never built
            // around a missing file.
            if (!File.Exists(jarPath))
            {
                throw new FileNotFoundException("", jarPath);
            }
            _JarPath = jarPath;
            LoadMinecraft();
        }
        #endregion

        /// <summary>
        /// The archive is opened as soon as an instance is constructed, so either constructor fails
        /// if the jar cannot be read as a zip.
        /// </summary>
        private void LoadMinecraft()
        {
            MinecraftBinary = new ZipFile(_JarPath);
        }
        /// <summary>
        /// Add a new file to the Minecraft binary.
        /// </summary>
        /// <param name="contentInfo">The information on the file to be added, and the destination.</param>
        public void AddFile(MinecraftContentInfo contentInfo)
        {
            if (File.Exists(contentInfo.Source))
            {
                // Each call is its own update session, so every file added this way rewrites the
                // archive once; use AddFiles to add many files in a single rewrite.
                MinecraftBinary.BeginUpdate();
                IStaticDataSource fileLoader = new StaticDiskDataSource(contentInfo.Source);
                // Stored means the entry is written uncompressed; the destination is the entry's
                // path inside the jar.
                MinecraftBinary.Add(fileLoader, contentInfo.Destination, CompressionMethod.Stored);
                MinecraftBinary.CommitUpdate();
            }
            else
            {
                throw new FileNotFoundException("The source file was not found.", contentInfo.Source);
            }
        }
        /// <summary>
        /// Add a directory entry to the jar.
        /// </summary>
        /// <param name="DirectoryPath">The directory to add</param>
        public void AddDirectory(string DirectoryPath)
        {
            // Any failure while adding the directory, including one thrown by BeginUpdate or
            // CommitUpdate, ends the update session and is passed on to the caller.
            try
            {
                this.MinecraftBinary.BeginUpdate();
                this.MinecraftBinary.AddDirectory(DirectoryPath);
                this.MinecraftBinary.CommitUpdate();
            }
            catch
            {
                this.MinecraftBinary.AbortUpdate();
                throw;
            }
        }
        /// <summary>
        /// Adds multiple files to the Minecraft binary.
        /// </summary>
        /// <param name="contentInfo">The information on the files to be added, and the destinations.</param>
        public void AddFiles(MinecraftContentInfo[] contentInfo)
        {
            // All files share one update session and are written together on CommitUpdate, so the
            // archive is rewritten once for the whole batch. Sources are not checked here first,
            // unlike AddFile.
            MinecraftBinary.BeginUpdate();
            foreach (MinecraftContentInfo content in contentInfo)
            {
                IStaticDataSource fileLoader = new StaticDiskDataSource(content.Source);
                MinecraftBinary.Add(fileLoader, content.Destination, CompressionMethod.Stored);
            }
            MinecraftBinary.CommitUpdate();
        }
        /// <summary>
        /// Returns if a file exists within the Minecraft binary.
        /// </summary>
        /// <param name="File">The file to be searched for</param>
        public bool ContainsFile(string File)
        {
            // True for any entry with this exact name, including directory entries.
            return MinecraftBinary.GetEntry(File) != null;
        }
        /// <summary>
        /// Opens the Minecraft binary; loads it for adding or removing assets.
        /// </summary>
        public void Open()
        {
            // Closes the current ZipFile, releasing the jar, and opens a new one over the jar path.
            MinecraftBinary.Close();
            LoadMinecraft();
        }
        /// <summary>
        /// Closes the Minecraft binary.
        /// </summary>
        public void Close()
        {
            // After this, the other members still reference the closed ZipFile until Open is
            // called again.
            MinecraftBinary.Close();
        }
        
    }
    /// <summary>
    /// Struct representing the mapping between the source and destination
    /// of external assets being loaded into the Minecraft binary.
    /// </summary>
    public struct MinecraftContentInfo
    {
        /// <summary>
        /// The source of the external content.
        /// </summary>
        public string Source;
        /// <summary>
        /// The destination of the external content.
        /// </summary>
        public string Destination;
    }
}
