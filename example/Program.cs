/*
 * Starts the game host and drives it from standard input. If TEST_LEVEL is set, it first sets the
 * Test launch level. The save folder is the first argument, else SAVE_DIR, else "save". Each
 * non-blank line is echoed after "> " and then run, until input ends or a line reads quit.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string testLevel = Environment.GetEnvironmentVariable("TEST_LEVEL");
        if (testLevel != null)
        {
            Host.SetTestLevel(testLevel);
        }
        Console.Write(Host.Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SAVE_DIR") ?? "save"));

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "")
            {
                continue;
            }

            Console.WriteLine("> " + line);
            Console.Write(Host.Run(line));
        }
    }
}
