// The host's part: starts the game at the home screen, reads one command a line and, as the app
// quits, writes PlayerPrefs to disk.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Host.Do(line);
        PlayerPrefs.Save();
    }
}
