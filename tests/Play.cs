// Runs the host as a user does: a start scene and commands, in a fresh save folder; returns what it printed.
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Play.DeleteSaveFolder]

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

	/// <summary>Deletes the test's save folder when it ends.</summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class DeleteSaveFolderAttribute : Xunit.Sdk.BeforeAfterTestAttribute
	{
		public override void After(System.Reflection.MethodInfo methodUnderTest)
		{
			if (DataDir != null) Directory.Delete(DataDir, true);
			DataDir = null;
		}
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

	/// <summary>
	/// More commands in the running game, one a line; "push B" presses and lets go a pad button, "walk X Y S" holds the left
	/// stick for S seconds. Returns what they printed.
	/// </summary>
	public static string Then(string script)
	{
		var output = new StringWriter();
		Runtime.Output = output;
		foreach (string line in script.Split('\n'))
		{
			string[] w = line.Split(' ');
			string[] run = w[0] == "push" ? new[] { "press " + w[1], "wait 0.1", "release " + w[1] }
				: w[0] == "walk" ? new[] { "axis win_LeftX " + w[1], "axis win_LeftY " + w[2], "wait " + w[3], "axis win_LeftX 0", "axis win_LeftY 0" }
				: new[] { line };
			foreach (string c in run) Host.Run(c);
		}
		return output.ToString().Replace("\r", "");
	}

	public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.1f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " ~ " + actual);
	}
}
