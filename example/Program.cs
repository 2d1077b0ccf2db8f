// The start: plays the engine player's part for WalkStarWalk in a terminal. See README.md for the commands.
using System;
using System.IO;

int seed = Environment.TickCount;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--seed")
    {
        seed = int.Parse(args[i + 1]);
    }
    if (args[i] == "--prefs")
    {
        Environment.SetEnvironmentVariable("WALKSTARWALK_PREFS", Path.GetFullPath(args[i + 1]));
    }
}

Commands.Start(seed);
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        if (!Commands.Run(line))
        {
            break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
