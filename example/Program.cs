// The example player: boots the game and reads a player's commands from stdin, one a line:
//   wait S | click X Y | hold X Y | release | touch X Y | drag X Y | lift | screen | quit
// X and Y are screen pixels from the top left, as `screen` prints them.
// Arguments, in any order: the start scene (default 0), the PlayerPrefs file (default game.prefs),
// `android` for the touch platform, the screen size as WIDTHxHEIGHT (default 1280x720).
using System;
using System.Text;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        int scene = 0, width = 1280, height = 720;
        string prefs = "game.prefs";
        bool android = false;
        foreach (string a in args)
        {
            string[] size = a.Split('x');
            if (int.TryParse(a, out int s)) scene = s;
            else if (a == "android") android = true;
            else if (size.Length == 2 && int.TryParse(size[0], out int w) && int.TryParse(size[1], out int h)) { width = w; height = h; }
            else prefs = a;
        }
        Host.Boot(scene, prefs, android, width, height);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Command(line, Console.WriteLine)) { }
    }
}
