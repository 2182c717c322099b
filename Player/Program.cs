// The start of the program, as the Unity player: loads scene 0 and runs frames on this thread,
// applying the commands typed on stdin (one a line) between frames. At the end of stdin it
// exits (after the commands before it, waits included).
// Arguments: --settings FILE (default player.json beside the program), --set NAME=VALUE, --offline.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "player.json");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--settings" && i + 1 < args.Length) file = args[++i];
            }
            if (!File.Exists(file)) Console.Error.WriteLine("[player] no settings file " + file + ": the defaults apply");
            Settings settings = Settings.Load(file);
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--settings": i++; break;
                    case "--offline": settings.Offline = true; break;
                    case "--set":
                        if (i + 1 < args.Length) settings.Set(args[++i]);
                        break;
                    default:
                        Console.Error.WriteLine("usage: Player [--settings FILE] [--set NAME=VALUE]... [--offline]");
                        return 2;
                }
            }

            BlockingCollection<string> commands = new BlockingCollection<string>();
            Thread reader = new Thread(delegate ()
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) commands.Add(line);
                commands.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Runner runner = new Runner(settings);
            runner.Start();
            while (!runner.QuitRequested)
            {
                string command;
                if (commands.TryTake(out command)) Console.Out.Write(runner.Execute(command));
                else if (commands.IsCompleted) break;
                runner.Frame();
            }
            Console.Out.Flush();
            // The game's own threads (sockets, downloads) end with the program.
            Environment.Exit(0);
            return 0;
        }
    }
}
