/*
 * Rotates a tower's geometry between 0 and 45 degrees about y and manages its outgoing beams.
 * Update keeps a navigation point's enabled state opposite to the collider's state. It also turns
 * the tower toward the target angle at rotationSpeed degrees per second. UpdateOrientation snaps
 * to the target at once and calls Init then UpdateBeam on every laser.
 */
using UnityEngine;

public class laserDifractorTower : MonoBehaviour
{
    public bool diagonalOrientation;
    public bool ActiveOnStart;
    public bool dynamic;
    public float rotationSpeed= 1;
    public Transform towerGeometry;

    public LaserBeam[] lasers;

    private Collider objCollider;
    private WorldObject objWorldObject;

	// Use this for initialization
	void Start ()
    {
        objCollider=collider;
        objWorldObject=GetComponent<WorldObject>();
	}

    // Update is called once per frame
    void Update()
    {
        //Si tiene un punto de navegacion actualizamos el estado segun si está activado o no
        if (objWorldObject.navigationPoint!=null)
        {
            // The navigation point is enabled only while the collider is off.
            objWorldObject.navigationPoint.PointEnabled=!objCollider.enabled;
        }

        float currentAngle = towerGeometry.localRotation.eulerAngles.y;

        if (diagonalOrientation && currentAngle!=45)
        {
            // Example: at 30 degrees with rotationSpeed 10 and a 0.1 second frame, the angle
            // becomes 31. It is clamped at 45 so it cannot overshoot.
            currentAngle+=rotationSpeed*Time.deltaTime;
            if (currentAngle>=45)
            {
                currentAngle=45;
            }
            towerGeometry.localRotation = Quaternion.Euler(0,currentAngle,0);
        }
        if (!diagonalOrientation && currentAngle!=0)
        {
            // Turning back moves toward 0 and is clamped there.
            currentAngle-=rotationSpeed*Time.deltaTime;
            if (currentAngle<=0)
            {
                currentAngle=0;
            }
            towerGeometry.localRotation = Quaternion.Euler(0,currentAngle,0);
        }

	}

    public void UpdateOrientation()
    {
        if (diagonalOrientation)
        {
            towerGeometry.localRotation=Quaternion.Euler(0,45,0);
            for (int i=0;i<lasers.Length;i++)
            {
                lasers[i].Init();
                lasers[i].UpdateBeam();
            }
        }else
        {
            towerGeometry.localRotation=Quaternion.Euler(0,0,0);
            for (int i=0;i<lasers.Length;i++)
            {
                lasers[i].Init();
                lasers[i].UpdateBeam();
            }
        }
    }
}
