// The start: boots the app as Unity's player would, then takes one command a line from standard input
// and prints the screen after each. End of input, `quit` or the app's own exit end it.
using System;
using System.Text;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        var player = new Player();
        Console.Write(player.Boot());
        string line;
        while (!player.Ended && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.Write(player.Run(line));
        }
        return 0;
    }
}
