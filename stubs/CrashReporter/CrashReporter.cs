// Stand-in for CrashReporter.exe, the maker's separate program that Departure starts after a
// crash. It takes the crash file's name, reads that file from its own folder and prints it to
// standard output.
using System;
using System.IO;

namespace CrashReporter
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: CrashReporter.exe <crash file name>");
                return 1;
            }
            // Departure starts it by a backslash path, so the folder is taken from the path as given.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            Console.Write(File.ReadAllText(Path.Combine(folder, args[0])));
            return 0;
        }
    }
}
