// The plug-ins' samples on the host's own scenes: QuickSave's example (job 31) and TextMesh Pro's Benchmark03 (job 32).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The first run saves through the example's buttons, and a second run in a new scene loads the
/// values back.
/// </summary>
public class SampleTests
{
	[Fact]
	public void TheQuickSaveExampleSavesAndLoadsAStringAnIntABoolAndAColourAndRefusesANonNumber()
	{
		Play.NewSaveFolder();
		Play.Run("quicksave", "type StringInput hello", "click QuickSaveExample SaveString StringInput",
			"type IntInput 42", "click QuickSaveExample SaveInt IntInput", "toggle BoolToggle on", "click QuickSaveExample SaveBool BoolToggle",
			"slide SliderG 0.25", "click QuickSaveExample SaveColor");
		// Saving "seven" as an int must print a FormatException and leave the saved 42 in place.
		string o = Play.Run("quicksave", "type IntInput seven", "click QuickSaveExample SaveInt IntInput",
			"click QuickSaveExample LoadString StringInput", "click QuickSaveExample LoadInt IntInput",
			"click QuickSaveExample LoadBool BoolToggle", "click QuickSaveExample LoadColor", "screen").Replace("\r", "");
		Assert.Contains("FormatException", o);
		Assert.Contains("StringInput: hello\n", o);
		Assert.Contains("IntInput: 42\n", o);
		Assert.Contains("BoolToggle: on\n", o);
		// The green slider at 0.25 gives the colour's G channel. The expected R, B and A are all
		// 1.
		Assert.Contains("ColorImage: [RGBA(1.000, 0.250, 1.000, 1.000)]\n", o);
	}

	[Fact]
	public void Benchmark03LaysOutTwelveLabels()
	{
		string o = Play.Run("benchmark03", "wait 0.1", "screen");
		// Counts output lines that are exactly "New Game Object: @"; twelve are expected.
		Assert.Equal(12, o.Replace("\r", "").Split('\n').Count(l => l == "New Game Object: @"));
	}
}
