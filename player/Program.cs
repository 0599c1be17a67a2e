// The player program: the menu scene, then one command a line from standard input until it ends or the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Player.Start(Path.Combine(Directory.GetCurrentDirectory(), "prefs.txt"));
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line);
			Player.Run(line);
		}
	}
}
