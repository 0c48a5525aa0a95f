// The host: does the Unity player's part. It starts scene 0, or the scene named on the command line,
// and reads one command a line: tap NAME, wait SECONDS, key NAME, drag DX DY, show, quit.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Driver.SceneLoaded += name => Console.WriteLine("scene: " + name);
        int scene = args.Length > 0 ? Driver.IndexOf(args[0]) : 0;
        if (scene < 0)
        {
            Console.WriteLine("no scene " + args[0] + "; the scenes: Loading, MainMenu, VehicleSelection, SelectionScene, Mode1, Mode2, GameScene");
            return;
        }
        Driver.Load(scene);
        string line;
        while (!Driver.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = word.Length > 0 ? word[0] : "";
            if (command == "tap" && word.Length == 2)
                Driver.Tap(word[1]);
            else if (command == "wait" && word.Length == 2)
                Driver.Run(Number(word[1]));
            else if (command == "key" && word.Length == 2)
                Driver.Key(word[1]);
            else if (command == "drag" && word.Length == 3)
                Driver.Drag(Number(word[1]), Number(word[2]));
            else if (command == "show")
                Console.Write(Driver.Show());
            else if (command == "quit")
                Driver.QuitRequested = true;
            else if (command != "")
                Console.WriteLine("commands: tap NAME, wait SECONDS, key NAME, drag DX DY, show, quit");
        }
        PlayerPrefs.Save();
    }

    static float Number(string s)
    {
        float n;
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out n) ? n : 0f;
    }
}
