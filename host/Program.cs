// The program: `dotnet run --project host [-- --data DIR --seed N]`, then one command a line on standard input.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string dataDir = Path.Combine(Directory.GetCurrentDirectory(), "save");
        int seed = 1;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
            else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed)) i++;
            else
            {
                Console.Error.WriteLine("usage: Host [--data DIR] [--seed N]");
                return 2;
            }
        }
        var session = new Session(dataDir, seed);
        string line;
        while (!session.Ended && (line = Console.ReadLine()) != null)
        {
            session.Execute(line);
        }
        return 0;
    }
}
