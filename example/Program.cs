using System;
using UnityEngine;

// The start: registers the scene builders, loads the first scene and runs the game's frames from
// the commands typed on standard input (see README.md).
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene("Opening");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line, Console.Out);
        }
        if (!Engine.QuitRequested) Application.Quit();
    }
}
