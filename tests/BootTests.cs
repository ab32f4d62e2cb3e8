/*
 * Boots a fresh save folder twice: the first run must pass the logo before the title, set the
 * save-data flag and report a 1024-high screen, and the second must read back a saved hair unlock.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootGoesThroughLogoToTitleAndCreatesTheUnlockFlagsOnce()
	{
		Play.NewSaveFolder();
		string first = Play.Run(Scenes.Boot, "wait 2");
		Assert.Contains("scene: logo", first);
		Assert.True(first.IndexOf("scene: logo") < first.IndexOf("scene: title"));
		Assert.True(Load.LoadBool("HighSchool2018_SaveData"));
		Assert.Equal(1024, Screen.height);

		bool[] hair = new bool[64];
		hair[5] = true;
		Save.SaveBoolArray("FemaleHair", hair);
		Play.Run(Scenes.Boot, "wait 2");
		Assert.True(SaveData.bUnlockFemaleHair[5]);
	}
}
