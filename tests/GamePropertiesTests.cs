/*
 * Checks that the player settings object round-trips through PlayerPrefs. Every public instance
 * field gets a new value and is saved, then overwritten with the defaults and loaded back. The
 * test then stores one free-form float, wipes all saved preferences and expects a reload to give
 * the defaults and the normal puzzle speed, with the float gone.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Player settings per slot: PlayerPrefs "GameProperties<slot>_*", defaults from the GameConfiguration asset.
public class GamePropertiesTests : GameTest
{
	[Fact]
	public void EverySettingSavesAndLoadsAndWipingFallsBackToTheDefaults()
	{
		SELSAVIAGameProperties settings = SELSAVIAGameProperties.Instance, defaults = SELSAVIAGameProperties.DefaultValues;
		FieldInfo[] fields = typeof(SELSAVIAGameProperties).GetFields(BindingFlags.Public | BindingFlags.Instance);
		foreach (FieldInfo f in fields) {
			object v = f.GetValue(settings);
			// Each field gets a value unlike its current one: bools flip, floats gain 0.5, ints
			// gain 7, and any other field becomes the verySlow puzzle speed.
			f.SetValue(settings, v is bool ? !(bool)v : v is float ? (float)v + 0.5f : v is int ? (int)v + 7 : (object)PuzzleConfig.PuzzleGameSpeed.verySlow);
		}
		object[] chosen = fields.Select(f => f.GetValue(settings)).ToArray();

		SELSAVIAGameProperties.SaveUserPreferences();
		foreach (FieldInfo f in fields)
			f.SetValue(settings, f.GetValue(defaults));
		SELSAVIAGameProperties.LoadUserPreferences();

		Assert.Equal(chosen, fields.Select(f => f.GetValue(settings)));
		Assert.Equal(PuzzleConfig.PuzzleGameSpeed.verySlow, PuzzleConfig.PuzzleSpeed);
		// Booleans are stored as the ints 1 or 0 under slot 1; the fallback of -1 would show that
		// the key is missing.
		Assert.Equal(settings.isFullScreen ? 1 : 0, PlayerPrefs.GetInt("GameProperties1_isFullScreen", -1));

		SELSAVIAGameProperties.SaveUserFloat("MusicVolume", 0.25f);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Data[1]MusicVolume"));

		SELSAVIAGameProperties.DeleteAllSavedPreferences();
		SELSAVIAGameProperties.LoadUserPreferences();

		Assert.Equal(fields.Select(f => f.GetValue(defaults)), fields.Select(f => f.GetValue(settings)));
		Assert.True(settings.gamepadRumble && settings.gamepadDualshockLights && settings.gamepadInvertY);
		Assert.Equal(PuzzleConfig.PuzzleGameSpeed.normal, PuzzleConfig.PuzzleSpeed);
		Assert.False(PlayerPrefs.HasKey("Data[1]MusicVolume"));
	}
}
