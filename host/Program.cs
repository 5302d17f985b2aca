// The start: plays the engine's part. Reads commands, one a line, from standard input, echoes each
// and prints what it does; settings come from the environment (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine("scene loader");
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line);
    }
}
