using System;
using System.IO;
namespace Minecraft.ContentInstaller
{
    /// <summary>
    /// The default locations of Minecraft's files.
    /// </summary>
    public static class MinecraftPaths
    {
        /// <summary>
        /// The Minecraft binary in the roaming application data folder under .minecraft\bin.
        /// </summary>
        public static string Jar
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".minecraft", "bin", "minecraft.jar");
            }
        }
    }
}
