using System;
using SectionalXml;

namespace Example
{
    /// <summary>
    /// The libraries' example: does the part of the program that hosts them.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "sectional")
            {
                // Builds the sectional steel tables document and writes it to the given file.
                new SectionalTableBuilder().Build().Save(args[1]);
                Console.WriteLine("Wrote " + args[1]);
                return 0;
            }
            Console.Error.WriteLine("usage: Example.exe sectional <file.xml>");
            return 2;
        }
    }
}
