/*
 * Runs a level's pause, restart and end flow across the orbit camera, the UI roots and the level
 * state machine. Start shows a black cover, places the camera, syncs the stored objective count
 * with the wormholes in the scene, and starts the music. Update acts only after EnableUpdateLoop
 * is called. Pause and UnPause toggle the UI and Time.timeScale, and other components read
 * IsPaused and isInit to freeze themselves. SaveInitialLevelState must run before the restore and
 * checkpoint-collider methods, because it fills gameStateObjects.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Logic/Level Logic")]
public class Level : MonoBehaviour {

    private SpawnPoint spawnPoint = null;

    private Transform player = null;

    private OrbitMouse orbital = null;

    public bool EnableFindPlayerButton = true;

    public Transform InGameInterface;
    public Transform PauseMenu;
    public Transform PauseBackground;

    public bool EnableNextPlanetButton = false;
    public bool EnablePreviousPlanetButton = false;

    public PlayMakerFSM LevelFSM = null;

    public crossFadeMusic MusicSource;

    public int WorldNumber = 1;
    public int LevelNumber = 1;

    public Transform blackTexture = null;

    /// <summary>
    /// Nothing in this class sets it; LaserTurret waits for it before moving.
    /// </summary>
    [HideInInspector]
    public bool isInit = false;
    private bool updateLoopEnabled = false;

    /// <summary>
    /// Starts true, and Start clears it once setup is done.
    /// </summary>
    bool isPaused = true;
    bool canBePaused = true;

    float levelTime = 0;

    ObjectGameState[] gameStateObjects;

    // Use this for initialization
    void Start () {

        // The black cover stays up during setup and is hidden at the end of Start.
        blackTexture.gameObject.active = true;
        Time.timeScale = 1.0f;
        
        isPaused = true;
        updateLoopEnabled = false;

        // If the lookup fails, orbital stays null and the camera start position is skipped.
        try
        {
            orbital = (OrbitMouse)FindObjectOfType(typeof(OrbitMouse));
        }
        catch
        {
            orbital = null;
        }

        if (orbital != null)
        {
            orbital.SetStartPosition();
        }

        int wormholeCount = FindObjectsOfType(typeof(wormhole)).Length;
        // The stored count is rewritten only when it differs and the scene has at least one
        // wormhole, so a scene with none keeps its stored count.
        if (UserData.GetLevelObjetiveCount(WorldNumber, LevelNumber) != wormholeCount && wormholeCount != 0)
        {
            UserData.SetLevelObjetiveCount(WorldNumber, LevelNumber, wormholeCount);
        }

        isPaused = false;

        levelTime = 0;

        blackTexture.gameObject.active = false;

        if(MusicSource != null && !MusicSource.isPlaying)
        {
            MusicSource.Play();
        }
    }

    void Update()
    {
        //Avoid reaching de Update() function if this hadn't finished starting.
        if (!updateLoopEnabled)
        {
            return;
        }

        // Input can only pause. Resuming goes through UnPause, and DisablePause blocks pausing.
        if(SELSAVIAInput.Instance.getKeyDown("Escape") || GameInput.GetButtonDown("Pause"))
        {
            if(canBePaused && !isPaused)
                Pause();
        }

        // Scaled deltaTime, so the timer stops while timeScale is 0 and while the loop is
        // disabled.
        levelTime += Time.deltaTime;
    }

    public void BeginRestart()
    {
        PauseMenu.gameObject.SetActiveRecursively(false);
        PauseBackground.gameObject.SetActiveRecursively(false);
    }

    public void EndRestart()
    {
        // Does what UnPause does except hide the menus, because BeginRestart already hid them.
        orbital.UnPause();

        InGameInterface.gameObject.active = true;
        isPaused = false;
        Time.timeScale = 1.0f;
    }

    public void EndLevel()
    {
        isPaused = true;
        // Turns off the input loop, so the pause key is ignored after the level ends.
        updateLoopEnabled = false;
        
        orbital.Pause();
        InGameInterface.gameObject.SetActiveRecursively(false);
        PauseMenu.gameObject.SetActiveRecursively(false);
    }

    public void EnableUpdateLoop()
    {
        updateLoopEnabled = true;
    }

    public void DisableUpdateLopp()
    {
        updateLoopEnabled = false;

        if(MusicSource != null && MusicSource.isPlaying)
        {
            MusicSource.Pause();
        }
    }

    public void EnablePause()
    {
        canBePaused = true;
    }

    public void DisablePause()
    {
        canBePaused = false;
    }

    public void Pause()
    {
        isPaused = true;
        InGameInterface.gameObject.SetActiveRecursively(false);
        orbital.Pause();
        PauseMenu.gameObject.SetActiveRecursively(true);
        PauseBackground.gameObject.SetActiveRecursively(true);

        // Zero timeScale halts deltaTime-driven motion. LaserTurret also checks IsPaused directly.
        Time.timeScale = 0f;
    }

    public void UnPause()
    {
        PauseMenu.gameObject.SetActiveRecursively(false);
        PauseBackground.gameObject.SetActiveRecursively(false);
        
        orbital.UnPause();
        InGameInterface.gameObject.active = true;
        isPaused = false;
        Time.timeScale = 1.0f;
    }

    public void FinishLevel()
    {
        // The level state machine handles this event.
        LevelFSM.SendEvent("ENDLEVEL");
    }

    public bool IsPaused
    {
        get { return isPaused; }
    }

    public float LevelTime
    {
        get{ return levelTime;}
    }

    public void ResetLevelTime()
    {
        levelTime = 0;
    }

    public void RestartLevel()
    {
        LevelFSM.SendEvent("RESTARTLEVEL");
    }

    public void DisableCheckpointColliders()
    {
        // Both collider loops rely on the array from SaveInitialLevelState.
        for (int i = 0; i < gameStateObjects.Length; i++)
            gameStateObjects[i].DeactivateColliders();
    }

    public void EnableCheckpointColliders()
    {
        for (int i = 0; i < gameStateObjects.Length; i++)
            gameStateObjects[i].ActivateColliders();
    }

    public void RestoreInitialLevelState()
    {
        orbital.RestartLevel();

        //Restore ALL objects except Buttons and LaserActivator alog withn its recievers
        //For some reason, many ButtonGameState objects weren't invoking its RestoreInitialLevelState
        //method at the same time, sometimes some of them would execute first. So I implemented this
        //so all utton and LaserActivator objects are the last being restored. In this way, the game
        //knows if something is activating a button, and it MUST start deactivated, and vise-versa
        for (int i = 0; i < gameStateObjects.Length; i++)
        {
            // GetType is matched exactly, so subclasses of these two types are restored in the
            // first pass.
            if (gameStateObjects[i].GetType() != typeof(ButtonGameState) &&
                gameStateObjects[i].GetType() != typeof(LaserActivatorGameState))
            {
                gameStateObjects[i].RestoreInitialLevelState();
            }
        }

        //Restore Buttons, LaserActivator
        for (int i = 0; i < gameStateObjects.Length; i++)
        {
            if (gameStateObjects[i].GetType() == typeof(ButtonGameState) ||
                gameStateObjects[i].GetType() == typeof(LaserActivatorGameState))
            {
                gameStateObjects[i].RestoreInitialLevelState();
            }
        }
    }

    public void SaveInitialLevelState()
    {
        // Takes a snapshot of the ObjectGameState objects present now; ones created later are left
        // out of restores.
        gameStateObjects = FindObjectsOfType(typeof(ObjectGameState)) as ObjectGameState[];
        
        for (int i = 0; i < gameStateObjects.Length; i++)
            gameStateObjects[i].SaveInitialLevelState();

    }

    public void FindPlayer()
    {
        orbital.FindPlayer();
    }

    public bool IsFindingPlayer
    {
        get { return orbital.IsFindingFace; }
    }

    public void FindPlayerFast()
    {
        orbital.FindPlayerFast();
    }
}
