// Stand-in for the Unity player: boots the first scene (its GameManager object), then runs the commands read on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Commands.Boot();
        Console.WriteLine(Commands.Run("wait 1"));
        string line;
        while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Commands.Run(line));
        }
    }
}
