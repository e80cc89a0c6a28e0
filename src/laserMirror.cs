using UnityEngine;

/// <summary>
/// The laser child is shown only while some other object calls LaserHit each frame; the flag is
/// cleared at the end of every Update.
/// </summary>
public class laserMirror : MonoBehaviour
{
	public Transform laser;
	private Transform trans;
	private GameObject laserObject;
	private bool hit;
	private bool mirrorActive;


	// Use this for initialization
	void Start ()
	{
		trans = transform;
		laserObject = laser.gameObject;  
		laserObject.SetActiveRecursively (false);
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Toggle activation only on a change of state, so SetActiveRecursively is not called every
		// frame.
		if (hit && mirrorActive == false) {
			laserObject.SetActiveRecursively (true);
			mirrorActive = true;
		} else if (hit == false && mirrorActive == true) {
			laserObject.SetActiveRecursively (false);
			mirrorActive = false;
		}
		hit = false;
	}

	public void LaserHit (LaserHitInfo info)
	{
		// The hit point is taken into local space so the laser head stays on the mirror as it
		// moves.
		laser.localPosition = trans.InverseTransformPoint (info.worldPoint);		//reposiciona la cabeza del laser 
		laser.forward = Vector3.Reflect (info.laserDirection, trans.forward); 		// Coloca la direccion del laser
		hit = true; 
	}
}
