/*
 * Moves target along an ellipse in its parent's XZ plane, making one revolution every period
 * seconds, with x scaled by minorRadius and z scaled by mayorRadius.
 */
using System;
using UnityEngine;

public class PlanetOrbiter : MonoBehaviour
{
    public float minorRadius;
    public float mayorRadius;
    public Transform target;
    public float period;
    public float initialTimeOffset = 0;
    public float orbitOffset = 0;
    private float timeOffset;

    private float rotationSpeed;
	
	void Start ()
	{
		TimeSpan offsetTicks = new TimeSpan (DateTime.Now.Ticks);
		double offsetSeconds = offsetTicks.TotalSeconds;
		float offsetPeriods = (float)( offsetSeconds / period);
		offsetPeriods = Mathf.Floor (offsetPeriods); //number of complete periods after a long while
		timeOffset = (float) (offsetSeconds -   offsetPeriods * period);

        if (period != 0)
        {
            // For example, period 10 gives about 0.628 radians per second. A zero period gives
            // speed 0, so the target stays at its starting point.
            rotationSpeed = (2 * Mathf.PI) / period;
        }
        else
        {
            rotationSpeed = 0;
        }

        timeOffset = initialTimeOffset;
        UpdatePosition(); 
	}

	void Update ()
	{
		timeOffset += Time.deltaTime;
		UpdatePosition();
	}

    public void UpdatePosition()
    {
        // orbitOffset is a fraction of a revolution: 0.25 adds π/2, so at time zero x equals
        // minorRadius and z is 0.
        float x = Mathf.Sin (rotationSpeed*timeOffset + (orbitOffset*2*Mathf.PI)) * minorRadius;
        float z = Mathf.Cos (rotationSpeed*timeOffset + (orbitOffset * 2*Mathf.PI)) * mayorRadius;
		target.localPosition = new Vector3(x,0,z);
    }

 }
