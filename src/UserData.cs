/*
 * Keeps one user slot's progress in PlayerPrefs under keys prefixed with Data[slot] and mirrors it
 * to an XML file in Application.persistentDataPath. SaveGameData turns the current prefs into XML
 * and overwrites the file. LoadUserData first makes sure the file exists, writing it from the
 * current prefs if it is missing. It then wipes the slot's keys through DeleteUserData and
 * rebuilds them from the file. The remaining static methods each read or write one key, and most
 * setters call PlayerPrefs.Save at once. Worlds, levels, objectives and holograms are numbered
 * from 1.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Text;

public class UserData
{


	
	
	static string UserDataFile = "savedata_x.dat";

	public static void LoadUserData ()
	{
		Debug.Log ("-------------> LOAD USER DATA  <-----------------------");
	
		string file = Application.persistentDataPath + Path.DirectorySeparatorChar + 
			UserDataFile;
	
		// When the file is missing, it is first written from whatever the prefs currently hold, so
		// the read below always has a file to open.
		if (!File.Exists (file)) {

			Debug.Log("userdata no exists, created at " + file);
			//no existe el fichero
			SaveGameData ();
		}	

		// Every known key is cleared before reading, so a value the file lacks ends at its
		// getter's default. This call also clears signs, constellations and achievement progress,
		// none of which the file restores.
		DeleteUserData ();
	
		FileStream fs = File.OpenRead (file);
		StreamReader fileReader = new StreamReader (fs);
		string xmlData = fileReader.ReadToEnd ();
		fileReader.Close ();
		fs.Close ();
		StringReader strReader = new StringReader (xmlData);
		XmlReader xmlReader;
		xmlReader = XmlReader.Create (strReader);

		// This positions the reader on the SaveData element, so GetAttribute reads that element's
		// attributes. A missing attribute gives null, which Convert.ToInt32 turns into 0.
		xmlReader.ReadToFollowing ("SaveData");

		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentWorld", 
			System.Convert.ToInt32 ((xmlReader.GetAttribute ("currentWorld"))));

		Debug.Log (
			"  save file read 'currentWorld':" + 
			System.Convert.ToInt32 ((xmlReader.GetAttribute ("currentWorld"))));

		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentLevel", 
			System.Convert.ToInt32 ((xmlReader.GetAttribute ("currentLevel"))));

		Debug.Log ("  save file read 'currentLevel':" 
			+ System.Convert.ToInt32 ((xmlReader.GetAttribute ("currentLevel"))));


		
		// ReadStartElement consumes the SaveData start tag. The second MoveToContent skips
		// whitespace so the reader lands on the first child element, which SaveGameData writes as
		// Holograms.
		xmlReader.MoveToContent();
		xmlReader.ReadStartElement ();
		xmlReader.MoveToContent ();
		if (xmlReader.Name == "Holograms") {
			Debug.Log ("HOLOGRAMS FOUND");
			// Reads attributes H1 to H7. UnlockHologram saves prefs on each call, and any missing
			// attribute unlocks nothing, because Convert.ToBoolean gives false for null.
			for (int h = 1; h <= holograms; h++) {
			
				UnlockHologram (h, System.Convert.ToBoolean ((xmlReader.GetAttribute ("H" + h))));
			}
			xmlReader.ReadToFollowing ("World");
		} else {
			Debug.Log ("NO HOLOGRAMS FOUND");
			for (int h = 1; h <= holograms; h++) {
				
				UnlockHologram (h, false);
			}
		}

		
		// The reader must already be on a World element here. Each pass handles the current World,
		// and ReadToFollowing moves to the next one until none are left.
		do {
			int world = System.Convert.ToInt32((xmlReader.GetAttribute("number")));
			bool shown = System.Convert.ToBoolean((xmlReader.GetAttribute("shown")));
			PlayerPrefs.SetInt("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldShowedInMap " + 
				world, System.Convert.ToInt32(shown));
			Debug.Log("World " + world + " shown " + shown);
			int worldLevelCount = System.Convert.ToInt32((xmlReader.GetAttribute("levels")));
			PlayerPrefs.SetInt("Data[" + SELSAVIAGameProperties.UserSlot +"]WorldLevelCount " +
				world,worldLevelCount);

			// Reads as many Level elements as the world's levels attribute states, not as many as
			// exist. SaveGameData keeps the two equal because both come from the same
			// WorldLevelCount key.
			for (int l = 1; l <= worldLevelCount; l++) {
				xmlReader.ReadToFollowing("Level");
				int level = System.Convert.ToInt32((xmlReader.GetAttribute("number")));
				
				bool unlocked = System.Convert.ToBoolean((xmlReader.GetAttribute("unlocked")));
				int objetivecount = System.Convert.ToInt32((xmlReader.GetAttribute("objetives")));
				bool showed = System.Convert.ToBoolean((xmlReader.GetAttribute("shown")));
				// The defaults of 0 and false are kept when the challenge or event1 attribute is
				// absent, so files without them still load.
				float challenge = 0f;
				bool state = false;
				if(xmlReader.GetAttribute("challenge") != null)
				{
					// Read in the XML form that WriteValue writes, whatever the current culture.
					challenge = XmlConvert.ToSingle(xmlReader.GetAttribute("challenge"));
				}
				
				if(xmlReader.GetAttribute("event" + 1) != null)
				{
					// bool.Parse accepts the true/false text that XmlWriter.WriteValue produces
					// for booleans.
					state = bool.Parse(xmlReader.GetAttribute("event" + 1));
				}
				PlayerPrefs.SetInt("Data[" + SELSAVIAGameProperties.UserSlot + "]Unlocked " 
					+ world + "-" + level, System.Convert.ToInt32(unlocked));
				PlayerPrefs.SetInt("Data[" + SELSAVIAGameProperties.UserSlot + "]ObjetiveCount " + world + "-" + 
					level, objetivecount);
				PlayerPrefs.SetInt("Data[" + SELSAVIAGameProperties.UserSlot
					+ "]ShowedInMap " + world + "-" + level, System.Convert.ToInt32(showed));
				PlayerPrefs.SetInt("Data[" + SELSAVIAGameProperties.UserSlot + "]EVENT[" + 1 + "] " + world + "-" + level, 
				                   System.Convert.ToInt32(state));
				PlayerPrefs.SetFloat("Data[" + SELSAVIAGameProperties.UserSlot + "]Challenge " + world + "-" + level, challenge);

				// Reads attributes obj1 to objN, where N is this level's objetives attribute;
				// missing ones count as not completed.
				for (int i = 1; i <= objetivecount; i++) {
					bool completed = 
						System.Convert.ToBoolean(
							(xmlReader.GetAttribute("obj" + i)));
					PlayerPrefs.SetInt(
						"Data[" + SELSAVIAGameProperties.UserSlot + "]Objetive" + i + " " + 
						world + "-" + level, 
						System.Convert.ToInt32(completed));
				}
				


			}
			
		} while (xmlReader.ReadToFollowing("World"));
		

		xmlReader.Close ();
		strReader.Close ();
		// Writes all the keys set above to disk in one go.
		PlayerPrefs.Save ();
		
	}

	public static void SaveGameData ()
	{
		Debug.Log ("---------> SAVING GAME DATA-----");
		// A call made while another save is still in progress only logs a warning and writes
		// nothing.
		if (isSaving) {
			Debug.LogWarning ("SAVING THE FILE SEVERAL TIMES");
			return;
		}

		isSaving = true;
		StringWriter strWriter = new StringWriter ();
		XmlTextWriter xmlWriter = new XmlTextWriter (strWriter);
		// The declaration names the StringWriter's UTF-16 but the file is written as UTF-8; the load
		// reads it back as a string, which ignores the declared encoding.
		xmlWriter.Formatting = Formatting.Indented;

		xmlWriter.WriteStartDocument ();
		xmlWriter.WriteStartElement ("SaveData");
		
		xmlWriter.WriteStartAttribute ("currentWorld");
		// The default of 1 matches getCurrentWorld and getCurrentLevel, so a slot that never set
		// these still saves as world 1, level 1.
		xmlWriter.WriteValue (PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentWorld", 1));
		xmlWriter.WriteEndAttribute ();


		xmlWriter.WriteStartAttribute ("currentLevel");
		xmlWriter.WriteValue (PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentLevel", 1));
		xmlWriter.WriteEndAttribute ();

		xmlWriter.WriteStartElement ("Holograms");




		// All holograms go into one element as attributes H1 to H7, which is the layout
		// LoadUserData reads.
		for (int h = 1; h <= holograms; h++) {
			xmlWriter.WriteStartAttribute ("H" +h);
			xmlWriter.WriteValue (IsHologramUnlocked (h));	
			xmlWriter.WriteEndAttribute();
		}
		xmlWriter.WriteEndElement ();

		// Always writes the fixed count of 9 worlds, including worlds with no levels. Such a world
		// gets levels 0 and no Level children.
		for (int w = 1; w<= worlds; w++) {
			xmlWriter.WriteStartElement ("World");
			xmlWriter.WriteStartAttribute ("number");
			xmlWriter.WriteValue (w);
			xmlWriter.WriteEndAttribute ();
			xmlWriter.WriteStartAttribute ("shown");
			xmlWriter.WriteValue (System.Convert.ToBoolean(
				PlayerPrefs.GetInt("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldShowedInMap " + 
					w, System.Convert.ToInt32(false))));
			xmlWriter.WriteEndAttribute ();
			xmlWriter.WriteStartAttribute ("levels");
			xmlWriter.WriteValue (PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot +"]WorldLevelCount " + w, 0));
			xmlWriter.WriteEndAttribute ();

			// This reads the same WorldLevelCount key as the levels attribute above, so the
			// attribute always matches the number of Level elements written, as the load loop
			// requires.
			int levels = GetLevelCount (w);
			for (int l = 1; l <= levels; l++) {
				xmlWriter.WriteStartElement ("Level");
				xmlWriter.WriteStartAttribute ("number");
				xmlWriter.WriteValue (l);
				xmlWriter.WriteEndAttribute ();
				xmlWriter.WriteStartAttribute ("unlocked");

				xmlWriter.WriteValue (System.Convert.ToBoolean(
					PlayerPrefs.GetInt(
						"Data[" + SELSAVIAGameProperties.UserSlot + "]Unlocked " + w + "-" + l, 
						System.Convert.ToInt32(false))));

				xmlWriter.WriteEndAttribute ();
				xmlWriter.WriteStartAttribute ("objetives");
				xmlWriter.WriteValue (PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]ObjetiveCount " + w + "-" + l, 0));
				xmlWriter.WriteEndAttribute ();
				xmlWriter.WriteStartAttribute ("shown");
				xmlWriter.WriteValue (System.Convert.ToBoolean(
					PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]ShowedInMap " + w + "-" + l, 
					                    System.Convert.ToInt32(false))));
				xmlWriter.WriteEndAttribute ();



				// Only event 1 is written; the load reads only event1, and this is the single
				// event index DeleteUserData clears.
				xmlWriter.WriteStartAttribute ("event" + 1);
				xmlWriter.WriteValue (System.Convert.ToBoolean (
					PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]EVENT[" + 1 + "] " + w + "-" + l, System.Convert.ToInt32 (false))));
				
				xmlWriter.WriteEndAttribute ();
				xmlWriter.WriteStartAttribute ("challenge");
				// WriteValue writes the float in XML's culture-independent form, which
				// XmlConvert.ToSingle reads back in LoadUserData.
				xmlWriter.WriteValue (getChallengeData (w, l));
				xmlWriter.WriteEndAttribute ();
				


				// The objective count comes from the same key as the objetives attribute, so obj1
				// to objN always agree with it.
				int objetives = GetLevelObjetiveCount (w, l);
				for (int o = 1; o <= objetives; o++) {
					xmlWriter.WriteStartAttribute ("obj" + o);
					xmlWriter.WriteValue (
						System.Convert.ToBoolean (
							PlayerPrefs.GetInt (
								"Data[" + SELSAVIAGameProperties.UserSlot + "]Objetive" + o + " " + 
								w + "-" + l, 
								System.Convert.ToInt32 (false))));
					xmlWriter.WriteEndAttribute ();
				}
				xmlWriter.WriteEndElement ();
			}
			xmlWriter.WriteEndElement ();
		}


		xmlWriter.WriteEndElement ();
		xmlWriter.WriteEndDocument ();
		xmlWriter.Flush ();
		strWriter.Flush ();

		string file = Application.persistentDataPath + Path.DirectorySeparatorChar + 
			UserDataFile;
		
		// FileMode.Create replaces any existing file, so each save holds exactly the current XML.
		FileStream fs = File.Open (file, FileMode.Create);
		byte[] bytes = Encoding.UTF8.GetBytes(strWriter.GetStringBuilder().ToString()); 
		fs.Write(bytes, 0, bytes.Length);
		fs.Flush ();
		fs.Close ();

		isSaving = false;
		Debug.Log ("---------> GAME DATA SAVED-----");


	}

	public static void DeleteUserData ()
	{
		// The loops use the fixed bounds 9, 15 and 3 rather than the stored counts. Keys for level
		// 16 or objective 4, for example, are left in place.
		for (int w = 1; w <= worlds; w++) { 
			PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldShowedInMap " + w);
			PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldLevelCount " + w);
			for (int l = 1; l <= levels; l++) {
				PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]Unlocked " + w + "-" + l);
				PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]ObjetiveCount " + w + "-" + l);
				PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]ShowedInMap " + w + "-" + l);


				for (int o = 1; o <= objetives; o++) {
					PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]Objetive" + o + " " + w + "-" + l);
				}
				PlayerPrefs.DeleteKey("Data[" + SELSAVIAGameProperties.UserSlot + "]Challenge " +  w + "-" + l);
				for(int i = 1; i <= 1; i++)
				{
					PlayerPrefs.DeleteKey("Data[" + SELSAVIAGameProperties.UserSlot + "]EVENT[" + 
						i + "] " + w + "-" + l);
				}
			}
		}


		// Clears sign and constellation IDs 0 to 19. These are not part of the XML file, so after
		// LoadUserData they read as locked.
		for (int constellations = 0; constellations < 20; constellations++) {
			PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]Constellation " + constellations);
			PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]Sign " + constellations);
		}
		for (int h = 1; h <= holograms; h++) {
			PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]Hologram " + h);
		}

		
		PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentWorld");
		PlayerPrefs.DeleteKey ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentLevel");

		GameAchievementManager.ClearProgress ();
	}

	/// <summary>
	/// The flag and the fixed bounds below are shared by the save, load and delete loops.
	/// </summary>
	static bool isSaving = false;
	static int worlds = 9;
	static int levels = 15;
	static int objetives = 3;
	static int holograms = 7;
	/// <summary>
	/// A level with no stored objectives never counts as completed. With 2 objectives where
	/// objectives 1 and 2 are done, the count is 2, and 2 &gt;= 2 gives true.
	/// </summary>
	public static bool IsLevelCompleted (int world, int level)
	{
		int ObjetiveCount = GetLevelObjetiveCount (world, level);
		if (ObjetiveCount == 0) {
			return false;
		}
		return GetLevelCompletedObjetiveCount(world, level) >= ObjetiveCount;
	}

	/// <summary>
	/// Checks only objectives 1 to 3, so the result is always between 0 and 3.
	/// </summary>
	public static int GetLevelCompletedObjetiveCount(int world, int level)
	{
		int completed = 0;
		if (IsObjetiveCompleted (world, level, 1)) {
			completed++;
		}
		if (IsObjetiveCompleted (world, level, 2)) {
			completed++;
		}
		if (IsObjetiveCompleted (world, level, 3)) {
			completed++;
		}
		return completed;
	}
	
	public static void SetLevelObjetiveCount (int world, int level, int objetivecount)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]ObjetiveCount " + world + "-" + level, objetivecount);
		PlayerPrefs.Save ();
	}

	public static void SetLevelCount (int world, int levels)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldLevelCount " + world, levels);
		PlayerPrefs.Save ();
	}

	public static int GetLevelCount (int world)
	{
		return PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldLevelCount " + world, 0);
	}

	public static int GetLevelObjetiveCount (int world, int level)
	{
		return PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]ObjetiveCount " + world + "-" + level, 0);
	}

	/// <summary>
	/// Objective numbers above the stored count are ignored, so SetLevelObjetiveCount must be
	/// called first. While the count is 0, every call is ignored.
	/// </summary>
	public static void CompleteObjetive (int world, int level, int objetive, bool completed)
	{
		if (objetive > GetLevelObjetiveCount (world, level)) {
			return;
		}
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Objetive" + objetive + " " + world + "-" + level,
				System.Convert.ToInt32 (completed));
		PlayerPrefs.Save ();
	}

	public static bool IsObjetiveCompleted (int world, int level, int objetive)
	{

		return System.Convert.ToBoolean (
				PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Objetive" + objetive + " " + 
					world + "-" + level, System.Convert.ToInt32 (false)));
	}

	public static void SetCurrentLevel (int world, int level)
	{
		// World 6 is never recorded as the current world or level; the call returns without
		// changing anything.
		if (world == 6) {
			return;
		}
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentWorld", world);
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentLevel", level);
		PlayerPrefs.Save ();
	}
	public static int getCurrentWorld ()
	{

		return PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentWorld", 1);
	}

	public static int getCurrentLevel ()
	{
		return PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]CurrentLevel", 1);
	}

	public static bool worldHasBeenShowedInMap (int world)
	{
		return System.Convert.ToBoolean(
			PlayerPrefs.GetInt("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldShowedInMap " + world,
		                   System.Convert.ToInt32(false)));
	}

	public static void setWorldShowedInMap (int world, bool showed)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]WorldShowedInMap " + world, System.Convert.ToInt32 (showed));
		PlayerPrefs.Save ();
	}

	public static void setChallengeData (int world, int level, float value)
	{
		PlayerPrefs.SetFloat ("Data[" + SELSAVIAGameProperties.UserSlot + "]Challenge " + world + "-" + level, value);
		PlayerPrefs.Save ();
	}

	public static float getChallengeData (int world, int level)
	{
		return PlayerPrefs.GetFloat ("Data[" + SELSAVIAGameProperties.UserSlot + "]Challenge " + world + "-" + level, 0f);
	}

	public static bool levelHasBeenShowedInMap (int world, int level)
	{
		return System.Convert.ToBoolean (PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]ShowedInMap "
			+ world + "-" + level, System.Convert.ToInt32 (false)));
	}

	public static void setLevelShowedInMap (int world, int level, bool showed)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]ShowedInMap " + world + "-" + level, System.Convert.ToInt32 (showed));
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Signs and constellations are kept only in PlayerPrefs and are not written by SaveGameData.
	/// </summary>
	public static void UnlockSign (int signID, bool unlock)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Sign " + signID, System.Convert.ToInt32 (unlock));
		PlayerPrefs.Save ();
	}

	public static bool IsSignUnlocked (int signID)
	{
		return System.Convert.ToBoolean (
				PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Sign " + signID, 
						System.Convert.ToInt32 (false)));
	}

	public static void UnlockConstellation (int constellationID, bool unlock)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Constellation " + constellationID, 
				System.Convert.ToInt32 (unlock));
		PlayerPrefs.Save ();
	}

	public static bool IsConstellationUnlocked (int constellationID)
	{
		return System.Convert.ToBoolean (
				PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Constellation " + constellationID, 
						System.Convert.ToInt32 (false)));
	}

	public static void UnlockStage (int world, int level, bool unlock)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Unlocked " + world + "-" + level, 
				System.Convert.ToInt32 (unlock));
		PlayerPrefs.Save ();
	}

	public static bool IsLevelUnlocked (int world, int level)
	{
		return System.Convert.ToBoolean (
				PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Unlocked " + world + "-" + level,
										System.Convert.ToInt32 (false)));
	}


	public static void UnlockHologram (int hologram, bool unlock)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Hologram " + hologram, 
			System.Convert.ToInt32 (unlock));
		PlayerPrefs.Save ();
	}
	
	public static bool IsHologramUnlocked (int hologram)
	{
		return System.Convert.ToBoolean (
			PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]Hologram " + hologram, 
			                    System.Convert.ToInt32 (false)));
	}

	/// <summary>
	/// Unlike the other setters, this one does not call PlayerPrefs.Save; the value reaches disk on
	/// a later Save. Only event 1 goes into the XML file.
	/// </summary>
	public static void SetEventItemCatch (int world, int level, int eventNumber, bool done)
	{
		PlayerPrefs.SetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]EVENT[" + eventNumber + "] " + world + "-" + level, 
		                    System.Convert.ToInt32 (done));
	}

	public static bool IsEventCompleted(int world, int level, int eventNumber)
	{
		return System.Convert.ToBoolean (
			PlayerPrefs.GetInt ("Data[" + SELSAVIAGameProperties.UserSlot + "]EVENT[" + eventNumber + "] " + world + "-" + level, 
			                    System.Convert.ToInt32 (false)));
	}


}
