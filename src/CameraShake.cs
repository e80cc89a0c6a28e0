using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    public float shakeDuration = 1.0f;
    public Vector3 maxDistances = new Vector3(3, 3, 3);

    Transform trans;
    Vector3 initialPos;
    float time;
    bool shaking;

    void Start()
    {
        this.shaking = false;
        this.trans = transform;
    }

    /// <summary>
    /// The current position is saved so StopShake can return to it; a shake already running keeps
    /// the position it saved. Moving the object elsewhere during a shake is undone at the end.
    /// </summary>
    public void Shake()
    {
        if (!this.shaking)
            this.initialPos = trans.position;
        this.shaking = true;
        this.time = 0;
    }

    public void StopShake()
    {
        if (!shaking)
            return;
        shaking = false;
        trans.position = initialPos;
    }

    void Update()
    {
        if (!shaking)
            return;
        //Shake cam
        float dumpingFactor = (shakeDuration - time) / shakeDuration;
        float shakeDistanceX = UnityEngine.Random.Range(-maxDistances.x, maxDistances.x) * dumpingFactor;
        float shakeDistanceY = UnityEngine.Random.Range(-maxDistances.y, maxDistances.y) * dumpingFactor;
        float shakeDistanceZ = UnityEngine.Random.Range(-maxDistances.z, maxDistances.z) * dumpingFactor;

        trans.position = initialPos + new Vector3(shakeDistanceX, shakeDistanceY, shakeDistanceZ);
        time += Time.deltaTime;

        if (time > shakeDuration)
        {
            StopShake();
        }
    }
}
