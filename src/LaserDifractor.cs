/*
 * Shows a child laser while a beam hits the receiver. LaserHit sets a flag, and Update turns
 * laserContainer and the receiver material on or off when the flag differs from the stored state,
 * then clears the flag. A beam must therefore report a hit every frame to keep the laser on.
 */
using UnityEngine;

public class laserDifractor : MonoBehaviour
{
    public GameObject laserContainer;
    public laserDifractorTower turret;
    public Material onMaterial;
    public Material offMaterial;
    public MeshRenderer receiverRenderer;
    private bool activated;
    private bool hit;
    void Start()
    {
        activated=false;
        hit=false;
        laserContainer.SetActiveRecursively(false);
        receiverRenderer.material = offMaterial;
        
    }

    /// <summary>
    /// This resets the flags and material but leaves laserContainer as it is. OnDisable has already
    /// hidden it.
    /// </summary>
    void OnEnable()
    {        
        activated=false;
        hit=false;
        receiverRenderer.material = offMaterial;
    }

    void OnDisable()
    {
        
        laserContainer.SetActiveRecursively(false);
        receiverRenderer.material = offMaterial;
    }

	void Update ()
    {
        if (hit&&!activated)
        {
            activated = true;
            laserContainer.SetActiveRecursively(activated);
            receiverRenderer.material = onMaterial;
        }else if (!hit&&activated)
        {
            activated = false;
            laserContainer.SetActiveRecursively(activated);
            receiverRenderer.material = offMaterial;
        }

        // Clearing the flag every frame means a lost beam turns the laser off on the next Update.
        hit = false;
	
	}
    public void LaserHit(LaserHitInfo info)
    {
        hit=true;
	}
}
