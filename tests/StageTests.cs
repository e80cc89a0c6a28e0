/*
 * Tests build a stage-properties object with a fixed start time, then read its clock, its speed
 * ramp and its translated name.
 */
using System;
using UnityEngine;
using Xunit;

// The stage clock and the stage's translated name.
public class StageTests : GameTest
{
	SELSAVIAStageProperties Stage(float timeChangeSpeed)
	{
		GameObject go = Make("Stage", typeof(SELSAVIAStageProperties));
		SELSAVIAStageProperties stage = go.GetComponent<SELSAVIAStageProperties>();
		stage.startHour = 6;
		stage.startMinute = 30;
		stage.startSecond = 15;
		stage.timeChangeSpeed = timeChangeSpeed;
		stage.stageNameTranslationFile = "HOLOGRAMS";
		go.SetActive(true);
		return stage;
	}

	[Fact]
	public void ClockCountsRealAndScaledTimeAndRampsTheSpeed()
	{
		SELSAVIAStageProperties stage = Stage(2);
		// GetStartTime places the start hour, minute and second on 1 January 2000.
		Assert.Equal(new DateTime(2000, 1, 1, 6, 30, 15), stage.GetStartTime());

		Frames(30);
		stage.TimeSpeed = 3;
		Frames(30);
		// With timeChangeSpeed 2 the speed ramps toward the new target 3, reading 2 one second
		// after it was set and 3 two seconds later.
		Assert.Equal(2f, stage.TimeSpeed, 2);
		Frames(60);
		Assert.Equal(3f, stage.TimeSpeed);
		Assert.Equal(4f, stage.RealTimeValue, 2);
		// Four real seconds yield 8 scaled seconds, and TimeSpan carries the same value in
		// milliseconds.
		Assert.Equal(1 + 4 + 3, stage.TimeValue, 1);
		Assert.Equal((int)(stage.TimeValue * 1000), (int)stage.TimeSpan.TotalMilliseconds);
		stage.ResetTime();
		stage.timeChangeSpeed = 0;
		stage.TimeSpeed = 0.5f;
		// With timeChangeSpeed 0 the new speed applies at once, so one real second adds half a
		// scaled second.
		Assert.Equal(0.5f, stage.TimeSpeed);
		Frames(30);
		Assert.Equal(1f, stage.RealTimeValue, 2);
		Assert.Equal(0.5f, stage.TimeValue, 2);
	}

	[Fact]
	public void StageNameFollowsTheGameLanguage()
	{
		SELSAVIA_Localization.Instance.SetGameLanguage(SystemLanguage.English);
		SELSAVIAStageProperties stage = Stage(0);
		Frames(1);

		Assert.Equal("Hologram not found yet", stage.StageName);
		SELSAVIA_Localization.Instance.SetGameLanguage(SystemLanguage.Spanish);
		// StageName follows a language change without rebuilding the stage; English is set back so
		// later tests read English.
		Assert.Equal("Holograma aún no encontrado", stage.StageName);
		SELSAVIA_Localization.Instance.SetGameLanguage(SystemLanguage.English);
	}
}
