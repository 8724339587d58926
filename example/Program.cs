using System;

public static class Program
{
    public static void Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("TEST_LEVEL") != null)
        {
            Host.SetTestLevel(Environment.GetEnvironmentVariable("TEST_LEVEL"));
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
