/*
 * Builds the boot object inactive with its three components, and first sets the cursor and audio
 * to values GameSetup should change: cursor hidden, rate 0, Mono. It then activates the object and
 * runs four frames. The test expects the cursor shown, the speaker mode matched to the driver's
 * capabilities, a 44100 output rate, exactly one load of the main menu, and a save file in the
 * data folder.
 */
using UnityEngine;
using Xunit;

// The first scene: GameSetup with LoadUserData and GameAchievementManager, as the start builds it.
public class BootTests : GameTest
{
	[Fact]
	public void GameSetupSetsCursorAndSoundThenLoadsTheNextSceneOnce()
	{
		GameObject boot = Make("GameSetup", typeof(GameSetup), typeof(LoadUserData), typeof(GameAchievementManager));
		GameSetup setup = boot.GetComponent<GameSetup>();
		setup.NextScene = LevelManager.MAINMENULEVEL;
		setup.showMouse = true;
		Screen.showCursor = false;
		AudioSettings.outputSampleRate = 0;
		AudioSettings.speakerMode = AudioSpeakerMode.Mono;
		boot.SetActive(true);

		Frames(4);

		Assert.True(Screen.showCursor);
		Assert.Equal(AudioSettings.driverCaps, AudioSettings.speakerMode);
		Assert.Equal(44100, AudioSettings.outputSampleRate);
		Assert.Equal(new[] { LevelManager.MAINMENULEVEL }, Application.loadHistory);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataFolder, "savedata_x.dat")));
	}
}
