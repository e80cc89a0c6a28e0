/*
 * Runs a loading screen. On start it resets the time scale, saves the game, and looks up localized
 * text keyed by the level that was loaded last time. If that text exists, it shows the canvas and
 * the text camera and waits for a confirm press, sending INITLEVEL and SELECT to the PlayMaker
 * FSM. Otherwise it loads LevelManager.NextLevel asynchronously and sends DEACTIVATE once loading
 * is nearly complete.
 */
using UnityEngine;
using System.Collections;

public class LevelLoad : MonoBehaviour {

	public TextMesh loadingText;
	/// <summary>
	/// Static, so it survives scene changes. Start reads it as the key of the level just finished,
	/// then overwrites it with the level about to load.
	/// </summary>
	private static string lastLoadedLevel = System.String.Empty;
	private bool isLoading;
	private bool faded;
	public GameObject wormhole;
	public Canvas canvas;
	public Camera TextCamera;
	public Camera LoadCamera;

	public PlayMakerFSM fsm;

	void Start ()
	{
		Time.timeScale = 1.0F;

		Debug.Log("SAVING GAME");
		UserData.SaveGameData();

		SELSAVIA_Localization.Instance.LoadTranslationFile("LOADING_SCREENS");


		if(SELSAVIA_Localization.Instance.ExistsString("LOADING_SCREENS", lastLoadedLevel))
		{
			// Translations mark line breaks and tabs as <line> and <tab>, and these are turned
			// into real characters here.
			string endlevelText = SELSAVIA_Localization.Instance.GetString("LOADING_SCREENS", lastLoadedLevel)
				.Replace("<line>", "\n").Replace("<tab>", "\t");
			
			loadingText.text = endlevelText;
			loadingText.gameObject.SetActive(false);
			canvas.gameObject.SetActive(true);
			showEndLevelText = true;
			wormhole.SetActive(false);

		}
		else
		{
			loadingText.text = System.String.Empty;  
			canvas.gameObject.SetActive(false);  
			showEndLevelText = false;
		}

		TextCamera.gameObject.SetActive(showEndLevelText);
		LoadCamera.gameObject.SetActive(!showEndLevelText);

		lastLoadedLevel = LevelManager.NextLevel;
	}

	[HideInInspector]public bool showEndLevelText;
	private bool initTexts;
	private bool fadingOut;
	
	void Update ()
	{

		if(showEndLevelText)
		{
			if(! initTexts)
			{
				fsm.SendEvent("INITLEVEL");
				initTexts = true; 
			}

			if(Input.GetButtonDown("Select Destination / Rotate Camera") || 
				(GameInput.UsingAController && GameInput.GetButtonDown("GUI OK")))
			{
				// fadingOut makes repeated presses send SELECT only once.
				if(! fadingOut )
				{
					fadingOut = true;
					fsm.SendEvent("SELECT");
				}
			}

		}
		else
		{

			if(!isLoading)
			{
				isLoading = true;
				StartCoroutine(LoadLevel());
			}

			// Async progress stops at 0.9 until activation switches the scene, so the fade-out
			// starts once it gets there.
			if (async != null && async.progress >= 0.9f && ! faded)
			{
				faded = true;
				fsm.SendEvent("DEACTIVATE");
			}

		}

	}

	private AsyncOperation async;
	
	IEnumerator LoadLevel(){

		async = Application.LoadLevelAsync(LevelManager.NextLevel);
		
		while(!async.isDone){
			yield return 0;
		}
		yield return async;
	}



}
