// Starts the game in the console host: `Player [scene] [script]`. Commands come from the script file
// or, without one, from standard input, one a line (see README.md); the frames run at 60 a second.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = null;
		TextReader commands = Console.In;
		foreach (string arg in args)
		{
			if (File.Exists(arg))
				commands = new StreamReader(arg);
			else
				scene = arg;
		}
		Host.Launch(scene);
		Host.Frames(1);
		string line;
		while (!UnityEngine.Engine.QuitRequested && (line = commands.ReadLine()) != null)
			Console.Write(Host.Run(line));
		return 0;
	}
}
