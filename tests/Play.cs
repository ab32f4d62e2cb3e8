// Runs the host as a user does: a start scene and commands, in a fresh save folder; returns what it printed.
using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string DataDir;

	/// <summary>A fresh, empty save folder, as on a first start.</summary>
	public static void NewSaveFolder()
	{
		DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		Environment.SetEnvironmentVariable(UnityEngine.Application.DataPathVariable, DataDir);
	}

	public static string Run(string scene, params string[] commands)
	{
		if (DataDir == null) NewSaveFolder();
		var output = new StringWriter();
		Runtime.Output = output;
		Host.Start(scene);
		foreach (string c in commands)
			if (!Host.Run(c)) break;
		return output.ToString();
	}
}
