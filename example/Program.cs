using System;

/// <summary>Reads typed commands, one a line, until the game quits or the input ends.</summary>
public static class Program
{
    public static void Main()
    {
        var game = new Game();
        Console.Write(game.Command("show"));
        for (string line; !game.HasQuit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Console.Write(game.Command(line));
        }
    }
}
