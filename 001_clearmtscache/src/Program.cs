/*
 * Warns the user, asks for confirmation with the Y key, then empties the ChunkCache folder under
 * the user's application data mts folder. RecursivelyMunchCache deletes the files of each folder,
 * then each subfolder depth-first, printing paths relative to the cleared folder. The ChunkCache
 * folder itself is kept; only its contents are removed.
 */
using System;
using System.Linq;
using System.IO;

namespace clearmtscache
{
	public class Program
	{
		public static void Main(string[] args)
		{
			Console.Title = "MTS Cache Clear Utility";
			Console.CursorVisible = false;
			// The original colours are saved so the banner colours can be undone before any later
			// output.
			ConsoleColor SaveBack = Console.BackgroundColor;
			ConsoleColor SaveFore = Console.ForegroundColor;

			Console.BackgroundColor = ConsoleColor.DarkRed;
			Console.ForegroundColor = ConsoleColor.White;

			Console.WriteLine("                                                               ");
			Console.WriteLine("   Deleting the cache will make MTS take longer to run the     ");
			Console.WriteLine("   next time it renders your worlds. Only delete the cache     ");
			Console.WriteLine("   if MTS is consistently crashing while rendering.            ");
			Console.WriteLine("                                                               ");

			Console.BackgroundColor = ConsoleColor.Black;
			Console.WriteLine();
			Console.BackgroundColor = ConsoleColor.DarkBlue;

			Console.WriteLine("                                                               ");
			Console.WriteLine("   Are you sure you want to delete the cache?                  ");
			Console.WriteLine("                                                               ");
			Console.WriteLine("   Press Y to remove the cache, or any other key to exit.      ");
			Console.WriteLine("                                                               ");

			Console.BackgroundColor = SaveBack;
			Console.ForegroundColor = SaveFore;

			// Passing true keeps the pressed key from being echoed; any key other than Y exits
			// with nothing deleted.
			if (Console.ReadKey(true).Key != ConsoleKey.Y)
				return;
			Console.WriteLine();
			Console.WriteLine();

			string CachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "mts", "ChunkCache");

			if (Directory.Exists(CachePath))
			{
				Console.WriteLine("   Clearing cache from {0}:{1}", CachePath, Environment.NewLine);
				RecursivelyMunchCache(CachePath, CachePath);
			}
			else
			{
				Console.WriteLine("   There are no MTS cache files on your computer.");
			}

			Console.WriteLine();
			Console.WriteLine();
			Console.WriteLine("   Press any key to exit.");
			Console.WriteLine();
			Console.Write("   ");
			Console.ReadKey(true);
		}

		static void RecursivelyMunchCache(string Dir, string Root)
		{
			foreach (string File in Directory.GetFiles(Dir))
			{
				// Cutting Dir's length leaves the name with its leading separator, e.g. "\a.bin"
				// for C:\c\a.bin in C:\c.
				Console.WriteLine("   -> {0}...", File.Substring(Dir.Length));
				// The loop variable File hides the File class here, so the class must be fully
				// qualified.
				System.IO.File.Delete(File);
			}

			foreach (string SubDir in Directory.GetDirectories(Dir))
			{
				Console.WriteLine("   {0}:", SubDir.Substring(Root.Length));
				// The recursion empties SubDir first, because Directory.Delete without the
				// recursive flag fails on a non-empty directory.
				RecursivelyMunchCache(SubDir, Root);
				Directory.Delete(SubDir);
			}
		}
	}
}
