/*
 * Tests the localization singleton and the labels that read from it. NewRun clears the static
 * instance and package by reflection, so the next use of Instance loads them again. Labels builds
 * a label of each kind on the HOLOGRAMS table, plus an FSM with a LevelNameChanger. The tests
 * check the shown text, a language switch that is saved and refreshes every label, how the
 * starting language is chosen, the not-found texts, and the editor calls on languages, reference
 * names and translations.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Translated text (SELSAVIA_Localization with the Localization data) and the labels that show it.
public class LocalizationTests : GameTest
{
	// A new run of the game: the localization singleton and its package load again.
	static void NewRun()
	{
		// Both static fields are set to null. The tests that change the language or the saved
		// preference call this again at their end, so the change does not carry over to later
		// tests.
		foreach (string field in new[] { "instance", "package" })
			typeof(SELSAVIA_Localization).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// A label of each kind showing HOLOGRAMS ids 1, 2 and 3, and a level name FSM that switches on a language change.
	static (GUIText, TextMesh, Text, PlayMakerFSM) Labels()
	{
		// Labels 1 and 2 use two different shower components; label 3 is a UI Text filled by
		// SetGuiLabelText.
		GameObject gui = Label(1, typeof(SELSAVIAGuiLabel)), mesh = Label(2, typeof(SELSAVIA3DTextTranslation));
		GameObject ui = Make("ui", typeof(Text), typeof(SetGuiLabelText), typeof(PlayMakerFSM), typeof(LevelNameChanger));
		SetGuiLabelText set = ui.GetComponent<SetGuiLabelText>();
		set.translationFile = "HOLOGRAMS";
		set.TextID = 3;
		set.targetText = ui.GetComponent<Text>();
		// "Shown" goes to "Switching" on SWITCH. The language test expects "Switching", so a
		// language change must make the LevelNameChanger send SWITCH.
		PlayMakerFSM fsm = ui.GetComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Shown");
		fsm.Fsm.AddState("Switching");
		fsm.Fsm.AddTransition("Shown", "SWITCH", "Switching");
		ui.GetComponent<LevelNameChanger>().fsm = fsm;
		ui.SetActive(true);
		// One frame lets the labels start and fill in their text.
		Frames(1);
		return (gui.GetComponent<GUIText>(), mesh.GetComponent<TextMesh>(), set.targetText, fsm);
	}

	static GameObject Label(int id, Type shower)
	{
		GameObject go = Make("label" + id, shower);
		// Each shower type is read back as a CYDGUITextComponent to set its table and id.
		go.GetComponent<CYDGUITextComponent>().translationFile = "HOLOGRAMS";
		go.GetComponent<CYDGUITextComponent>().TextID = id;
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void LabelsShowTheirTranslatedTextWithLinesTabsAndKeyNames()
	{
		NewRun();
		var (gui, mesh, text, _) = Labels();

		// Label 1's entry carries a line break, a tab and the key name "Escape".
		Assert.Equal("Hologram 1" + Environment.NewLine + "Press Escape\tto go back", gui.text);
		Assert.Equal("Hologram 2", mesh.text);
		Assert.Equal("Hologram 3", text.text);
	}

	[Fact]
	public void SwitchingTheLanguageStoresItAndRefreshesEveryLabel()
	{
		NewRun();
		var (gui, mesh, text, fsm) = Labels();

		SELSAVIA_Localization.Instance.SetGameLanguage(SystemLanguage.Spanish);
		Frames(1);

		// The choice is stored under "Language" plus the user slot, as the language's name.
		Assert.Equal("Spanish", PlayerPrefs.GetString("Language" + SELSAVIAGameProperties.UserSlot));
		Assert.Equal("Holograma 1" + Environment.NewLine + "Pulsa Escape\tpara volver", gui.text);
		Assert.Equal("Holograma 2", mesh.text);
		Assert.Equal("Holograma 3", text.text);
		Assert.Equal("Switching", fsm.Fsm.ActiveStateName);
		NewRun();
	}

	/// <summary>
	/// A saved language wins when it is listed. Without one, the system language is used if listed,
	/// else English. French is not listed, so both French rows fall back to English.
	/// </summary>
	[Theory]
	[InlineData(SystemLanguage.Spanish, null, SystemLanguage.Spanish)]
	[InlineData(SystemLanguage.French, null, SystemLanguage.English)]
	[InlineData(SystemLanguage.English, "Spanish", SystemLanguage.Spanish)]
	[InlineData(SystemLanguage.Spanish, "French", SystemLanguage.English)]
	public void TheLanguageIsTheSavedOneElseTheSystemOneIfListedElseTheDefault(SystemLanguage system, string saved, SystemLanguage expected)
	{
		Application.systemLanguage = system;
		if (saved != null)
			PlayerPrefs.SetString("Language" + SELSAVIAGameProperties.UserSlot, saved);
		NewRun();

		Assert.Equal(expected, SELSAVIA_Localization.Instance.GetGameLanguage());
		NewRun();
	}

	[Fact]
	public void AnUnknownTableOrIdGivesTheNotFoundText()
	{
		NewRun();
		SELSAVIA_Localization loc = SELSAVIA_Localization.Instance;
		loc.LoadTranslationFile("HOLOGRAMS");

		// CREDITS was never loaded, so its string is not found either. A lookup by name shows
		// "name@table"; a lookup by id shows "ID: id@table) ", ending in a space.
		Assert.Equal("##TRANSLATION NOT FOUND## (STRING: h1Text@CREDITS)", loc.GetString("CREDITS", "h1Text"));
		Assert.Equal("##TRANSLATION NOT FOUND## (STRING: h8Text@HOLOGRAMS)", loc.GetString("HOLOGRAMS", "h8Text"));
		Assert.Equal("##TRANSLATION NOT FOUND## (ID: 8@HOLOGRAMS) ", loc.GetString("HOLOGRAMS", 8));
		Assert.False(loc.ExistsString("HOLOGRAMS", "h8Text"));
	}

	// The editor adds and removes languages, reference names and translations in the tables.
	[Fact]
	public void TheEditorCallsLeaveTheTablesInStep()
	{
		// The package starts with no languages, and two entries are added. The second is renamed
		// to Español and set to Spanish; removing English removes the first. The later removal of
		// Spanish leaves Español as the only entry.
		LocalizationPackage package = ScriptableObject.CreateInstance<LocalizationPackage>();
		package.Languages = new LanguajeInfo[0];
		package.AddLanguageEntry();
		package.AddLanguageEntry();
		package.Languages[1].Name = "Español";
		package.Languages[1].language = SystemLanguage.Spanish;
		package.RemoveLanguage(SystemLanguage.English);
		package.RemoveLanguage(SystemLanguage.Spanish);

		Assert.Equal(new[] { "Español" }, package.GetLanguageNames());
		Assert.Null(package.GetLanguageInfo(SystemLanguage.English));

		LocalizationReference_File references = ScriptableObject.CreateInstance<LocalizationReference_File>();
		LocalizationFile file = ScriptableObject.CreateInstance<LocalizationFile>();
		// Three reference names, s0 to s2, get ids 0 to 2, and BuildRegistries gives the file one
		// translation each, t0 to t2.
		for (int i = 0; i < 3; i++) {
			references.AddString();
			references.references[i].referenceName = "s" + i;
		}
		file.BuildRegistries(references);
		for (int i = 0; i < 3; i++)
			file.translations[i].translation = "t" + i;
		// Removing index 1 drops id 1. The string added after it gets id 3 rather than reusing 1,
		// and it sits at index 2.
		references.removeString(1);
		references.AddString();
		references.references[2].referenceName = "s3";
		// The rebuild matches translations to references by id: t0 and t2 keep their text, id 1's
		// entry goes, and id 3 gets an empty translation.
		file.BuildRegistries(references);

		Assert.Equal(new[] { "s0", "s2", "s3" }, references.GetReferenceNames());
		// A name is looked up by its id (s3 is 3) and by its index in the list (s2 is 1, id 3 is
		// 2).
		Assert.Equal(3, references.GetReferenceID("s3"));
		Assert.Equal(1, references.GetCollectionIndex("s2"));
		Assert.Equal(2, references.GetCollectionIndex(3));
		Assert.Equal(new[] { 0, 2, 3 }, file.translations.Select(t => t.referenceID));
		Assert.Equal(new[] { "t0", "t2", "" }, file.translations.Select(t => t.translation));
	}
}
