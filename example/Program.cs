// Starts the game on the stand-in engine, in place of the Unity player: at splashScene, or at
// the scene named on the command line, then runs the commands read from standard input.
using System;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Game.Setup();
        Host.Load(args.Length > 0 ? args[0] : "splashScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line, Console.Out);
        }
        Console.WriteLine("exceptions thrown by callbacks: " + Host.Exceptions);
    }
}
