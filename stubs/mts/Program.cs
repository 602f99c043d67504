// Stand-in for the map renderer that MTSLauncher starts. The renderer is a separate host program, not part of
// these sources; this only says that it ran and from which working directory.
using System;
using System.IO;

namespace MTSStandIn
{
    public class Program
    {
        public static void Main()
        {
            Console.WriteLine("MTS stand-in started in {0}", Directory.GetCurrentDirectory());
        }
    }
}
