// The host: does Unity's part for the game's scripts. Starts at the boot scene (or the scene named on the command
// line) and runs the user's commands from standard input, one a line.
using System;
using StandIn;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : Scenes.Boot);
		string line;
		while (!Runtime.QuitRequested && (line = Console.ReadLine()) != null)
			if (!Host.Run(line)) break;
	}
}
