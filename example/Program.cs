// The host's part: starts the game at the home screen and reads one command a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Host.Do(line);
    }
}
