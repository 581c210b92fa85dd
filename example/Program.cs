using System;
using System.IO;
using System.Linq;

namespace Example
{
    /// <summary>
    /// Starts the story and reads one command a line: empty = click, a number = that choice,
    /// s = skip mode, a = auto mode, u = undo, q or end of input = quit. Prints the screen after each.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var storyFile = args.FirstOrDefault(e => !e.StartsWith("--")) ?? Path.Combine(AppContext.BaseDirectory, "story.ink");
            using var scene = new Scene(File.ReadAllText(storyFile), args.Contains("--scrolled")).Start();
            var command = "";
            do
            {
                if (!scene.Command(command)) break;
                Console.WriteLine(scene.Screen());
            }
            while ((command = Console.ReadLine()) != null);
        }
    }
}
