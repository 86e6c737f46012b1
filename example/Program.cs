// The program's start: parses the options, starts the player on the menu and reads one command a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        int seed = 1;
        string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        // Arguments come in flag-value pairs. A last flag without a value is ignored, and any
        // unknown flag prints the usage and exits with 2.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                // An unknown platform name or a seed that is not a number throws.
                case "--platform": platform = (RuntimePlatform) Enum.Parse(typeof(RuntimePlatform), args[i + 1]); break;
                case "--seed": seed = int.Parse(args[i + 1]); break;
                case "--data": data = args[i + 1]; break;
                default:
                    Console.Error.WriteLine("usage: Host [--platform Android|IPhonePlayer] [--seed N] [--data DIR]");
                    return 2;
            }
        }
        // Looks upward from the working directory, then from the executable's folder. If neither
        // has a Resources folder above it, the program exits with 1.
        string resources = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory);
        if (resources == null)
        {
            Console.Error.WriteLine("no Resources folder found above " + Directory.GetCurrentDirectory());
            return 1;
        }

        Host.Start(platform, seed, data, resources);
        string line;
        // Stops at end of input, when the game sets Player.quit, or after a quit line, whose
        // answer is still printed first.
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            string said = Host.Do(line);
            if (said.Length > 0) Console.WriteLine(said);
            if (line.Trim() == "quit") break;
        }
        return 0;
    }

    static string FindResources(string dir)
    {
        // Climbs from dir through every parent up to the root, so the nearest Resources folder
        // wins.
        for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
        {
            string r = Path.Combine(d.FullName, "Resources");
            if (Directory.Exists(r)) return r;
        }
        return null;
    }
}
