using UnityEngine;

public class SimpleConnector : MonoBehaviour 
{
    public bool activeOnStart;
    
    PlayMakerFSM fsm;

    public Material OnMaterial;
    public Material OffMaterial;

    void Start()
    {
        fsm = GetComponent<PlayMakerFSM>();
    }

    // Update is called once per frame
    void Update () 
    {
	}

    /// <summary>
    /// Restaura los valores de inicio del objeto tras el reinicio de nivel.
    /// </summary>
    public void RestoreAfterRestart()
    {
        // Start may not have run yet when a restart arrives, so the FSM is looked up here as well.
        if (fsm==null)
        {
            fsm=GetComponent<PlayMakerFSM>();
        }

        // The FSM must hold an event with this exact name for the restart to reach it.
        fsm.SendEvent("RESTARTLEVEL");
    }

}
