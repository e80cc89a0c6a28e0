/*
 * Makes target wobble at random: after a random wait it turns from its starting local rotation to
 * a random Euler offset over a random time, then turns back along the same path and waits again.
 * Each axis offset is drawn from plus or minus its max, and each leg runs at a constant rate.
 * DisableRotation snaps target back and clears the cycle; OnDisable does the same but keeps
 * whether rotation was enabled. A paused Level freezes it.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Random Rotator")]
public class RandomRotator : MonoBehaviour {
    private Level level;
    public Transform target;

    public float maxOffsetX;
    public float maxOffsetY;
    public float maxOffsetZ;

    public float minTimeBetweenRotations;
    public float maxTimeBetweenRotations;
    public float minRotationTime;
    public float maxRotationTime;

    /// <summary>
    /// Captured once in Start; every wobble is applied on top of it, so rotations never accumulate.
    /// </summary>
    private Quaternion originalRotation;
    private bool isRotating;
    private bool isReversingRotation;
    private float currentTime;
    private float xDestiny;
    private float yDestiny;
    private float zDestiny;
    private float totalDestinyTime;
    private float destinyTime;
    private bool enabledRotation = true;
    private float nextTime = -1;

    // Use this for initialization
    void Start()
    {
        level = FindObjectOfType(typeof(Level)) as Level;
        originalRotation = target.transform.localRotation;
    }

    void OnDisable(){
		// Resets the pose while keeping the enabled flag, so the wobble resumes after re-enabling.
		bool oldValue = enabledRotation;
		DisableRotation();
		enabledRotation = oldValue;
	}

    // Update is called once per frame
    void Update()
    {
        // With a Level, pause or disabled rotation halts everything this frame; without one, the
        // later enabled check still blocks new cycles.
        if (level != null){
        	if (level.IsPaused || !enabledRotation) return;
        }

        if (isRotating)
        {
            // Degrees per second on each axis; e.g., xDestiny 30 over 2 s gives 15, so after 0.5 s
            // the X offset is 7.5.
            float xRot = xDestiny / totalDestinyTime;
            float yRot = yDestiny / totalDestinyTime;
            float zRot = zDestiny / totalDestinyTime;

            Quaternion rotation;

            if (!isReversingRotation)
            {
                destinyTime += Time.deltaTime;

                rotation = originalRotation * Quaternion.Euler(xRot * destinyTime, yRot * destinyTime, zRot * destinyTime);
                // Overshooting the duration clamps to the full offset and starts the return leg
                // from there.
                if (destinyTime > totalDestinyTime)
                {
                    isReversingRotation = true;
                    destinyTime = totalDestinyTime;
                    rotation = originalRotation * Quaternion.Euler(xDestiny, yDestiny, zDestiny);
                }
            }
            else
            {
                destinyTime -= Time.deltaTime;
                rotation = originalRotation * Quaternion.Euler(xRot * destinyTime, yRot * destinyTime, zRot * destinyTime);
                // Reaching zero restores exactly the original rotation, and nextTime -1 asks for a
                // new wait.
                if (destinyTime < 0)
                {
                    destinyTime = 0;
                    isRotating = false;
                    isReversingRotation = false;
                    rotation = originalRotation;
                    nextTime = -1;
                }
            }

            target.transform.localRotation = rotation;
        }

        // Scheduling runs only while idle; nextTime -1 means no wait has been drawn yet.
        if (!enabledRotation || isRotating) return;

        if (nextTime == -1)
        {
            nextTime = Random.Range(minTimeBetweenRotations, maxTimeBetweenRotations);
            currentTime = 0;
        }
        currentTime += Time.deltaTime;

        if (currentTime > nextTime)
        {
            totalDestinyTime = Random.Range(minRotationTime, maxRotationTime);
            xDestiny = Random.Range(-maxOffsetX, maxOffsetX);
            yDestiny = Random.Range(-maxOffsetY, maxOffsetY);
            zDestiny = Random.Range(-maxOffsetZ, maxOffsetZ);


            isRotating = true;
            isReversingRotation = false;
            destinyTime = 0;
        }
    }

    public void EnableRotation()
    {
        enabledRotation = true;
    }

    public void DisableRotation()
    {
        enabledRotation = false;
        isRotating = false;
        destinyTime = 0;
        isReversingRotation = false;
        target.transform.localRotation = originalRotation;
        nextTime = -1;
    }
}
