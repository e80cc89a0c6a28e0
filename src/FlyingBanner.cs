/*
 * Sets up a banner panel with its own copy of bannerMaterial, sized and tiled from BannerSize.
 * When ProyectorCamera is set, Start builds a second camera that copies its settings and renders
 * into a RenderTexture that the banner material shows. Update keeps that camera at
 * ProyectorCamera's position and rotation. UpdateGeometry lays out the panel, side pieces, pivot
 * and content from the public fields.
 */
using UnityEngine;

public class FlyingBanner : MonoBehaviour 
{

	public Transform pivot;
	public Transform panel;
	public Transform contentPosition;
	public Transform leftSide;
	public Transform rightSide;
	public Transform leftSideOverlay;
	public Transform rightSideOverlay;

	public Material bannerMaterial;
	public Vector2 materialTiling;

	public Camera ProyectorCamera;
	public int ProyectorTextureWidth;
	public int ProyectorTextureHeight;

	public Vector2 BannerSize;
	public Vector3 BannerRotation;
	public Vector3 BannerPosition;
	public Transform BannerContent;
    /// <summary>
    /// Holds the transform of the camera made in Start. It stays null when ProyectorCamera is
    /// unset, which also turns off the following in Update.
    /// </summary>
    private Transform targetCam;
	// Use this for initialization
	
    void Start() 
    {
        Material newMat= new Material(bannerMaterial);
        panel.renderer.material = newMat;
        // The tiling is applied only when both components are non-zero; otherwise the copied
        // material keeps its own scale. Example: tiling (0.5,1) with BannerSize (4,6) gives a
        // scale of (2,6) on both textures.
        if (materialTiling.x!=0&&materialTiling.y!=0)

        {
            newMat.SetTextureScale("_Texture", new Vector2(materialTiling.x*BannerSize.x, materialTiling.y*BannerSize.y));
            newMat.SetTextureScale("_Alpha", new Vector2(materialTiling.x * BannerSize.x, materialTiling.y * BannerSize.y));
        }
        if (ProyectorCamera!=null)
        {
            GameObject targetObj = new GameObject("Proyector camera");
            targetObj.AddComponent<Camera>();
            targetCam = targetObj.transform;
            Camera targetCamera = targetObj.GetComponent<Camera>();
            targetCamera.clearFlags = ProyectorCamera.clearFlags;
            targetCamera.backgroundColor = ProyectorCamera.backgroundColor;
            targetCamera.cullingMask = ProyectorCamera.cullingMask;
            // A depth of -10 makes this camera render before cameras with higher depth values.
            targetCamera.depth = -10;
            targetCamera.renderingPath = ProyectorCamera.renderingPath;
            targetCamera.fieldOfView = ProyectorCamera.fieldOfView;
            targetCamera.isOrthoGraphic = ProyectorCamera.isOrthoGraphic;
            targetCamera.nearClipPlane = ProyectorCamera.nearClipPlane;
            targetCamera.farClipPlane = ProyectorCamera.farClipPlane;
            targetCamera.rect = ProyectorCamera.rect;
            // The third argument asks for a 24-bit depth buffer. The same texture is the camera's
            // target and the material's main and "_SelfIlumn" texture, so the panel shows what
            // this camera sees.
            RenderTexture renderTexture = new RenderTexture(ProyectorTextureWidth, ProyectorTextureHeight, 24);
            newMat.mainTexture = renderTexture;
            newMat.SetTexture("_SelfIlumn", renderTexture);
            targetCamera.targetTexture = renderTexture;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The copy follows only the pose of ProyectorCamera; the settings copied in Start are not
        // refreshed.
        if (targetCam != null){
            targetCam.transform.position = ProyectorCamera.transform.position;
            targetCam.transform.rotation = ProyectorCamera.transform.rotation;
        }
	  
	}
    [ExecuteInEditMode]
    public void UpdateGeometry()
    {
        Material newMat = new Material(bannerMaterial);
        panel.renderer.material = newMat;
        if (materialTiling.x != 0 && materialTiling.y != 0)
        {
            newMat.SetTextureScale("_Texture", new Vector2(materialTiling.x*BannerSize.x, materialTiling.y*BannerSize.y));
            newMat.SetTextureScale("_Alpha", new Vector2(materialTiling.x * BannerSize.x, materialTiling.y * BannerSize.y));
        }
        panel.localScale = new Vector3(BannerSize.x, BannerSize.y, 1);
        // The side pieces go to opposite corners of the panel, inset by 1 unit vertically.
        // Example: BannerSize (4,6) puts leftSide at (2,-2,0) and rightSide at (-2,2,0).
        leftSide.localPosition = new Vector3(BannerSize.x / 2, -(BannerSize.y-2) / 2, 0);
        rightSide.localPosition = new Vector3(-BannerSize.x / 2, (BannerSize.y - 2) / 2, 0);
        leftSideOverlay.localScale = new Vector3(1, BannerSize.y, 1);
        rightSideOverlay.localScale = new Vector3(1, BannerSize.y, 1);
        if (ProyectorCamera!=null)
        {
            // This texture is assigned to mainTexture only; it is not given a camera target here.
            RenderTexture renderTexture = new RenderTexture(ProyectorTextureWidth, ProyectorTextureHeight, 24);
            newMat.mainTexture = renderTexture;
        }

        pivot.transform.localPosition = BannerPosition;
        pivot.transform.localRotation = Quaternion.Euler(BannerRotation);

        // BannerContent is optional; when it is present, it is snapped to the world pose of
        // contentPosition.
        if (BannerContent != null)
        {
            BannerContent.position = contentPosition.position;
            BannerContent.rotation = contentPosition.rotation;
        
        }
        
    }

}
