/*
 * One beam segment of a light barrier. UpdateBeam sets its layout: it places the container child,
 * picks the mesh and sizes the BoxCollider from BarrierType and Orientation. setMaterials,
 * setLayer and setTag apply the blocking mode chosen by LightBarrierEmitter. The WorldObject and
 * GameObject fields load lazily because the emitter may call in before Start.
 */
using UnityEngine;

public class LightBarrierLight : MonoBehaviour {
    public enum BarrierType
    {
        Full,
        Left,
        Right,
        Border
    }

    public enum Orientation
    {
        Horizontal,
        Vertical,
        TopDown
    }

    /// <summary>
    /// This renderer needs at least two material slots: slot 0 is the beam and slot 1 is the
    /// border.
    /// </summary>
    public Renderer barrierRender;

    public Mesh FullMesh;
    public Mesh LeftMesh;
    public Mesh RightMesh;
    public Mesh PlanetBorderMesh;

    [HideInInspector]
    private WorldObject wob = null;

    public BarrierType type;
    private GameObject go;

    public Orientation orientation = Orientation.Vertical;

	// Use this for initialization
	void Start () {
       
        Init();
	}

    private void Init()
    {
        go = this.gameObject;
        wob = this.GetComponent<WorldObject>();
    }

	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Loads the component on first use, so the emitter can read the navigation point before Start
    /// runs.
    /// </summary>
    public WorldObject WorldObject
    {
        get
        {
            if (wob == null)
            {
                wob = this.GetComponent<WorldObject>();
            }

            return wob;
        }
    }

    public void UpdateBeam()
    {
        // Requires a child named Barrier container; every branch below writes to it.
        Transform container = transform.FindChild("Barrier container");

        // Border segments ignore orientation and use one fixed offset.
        if (type != BarrierType.Border)
        {
            
            switch (orientation)
            {
                case Orientation.Vertical:
                    container.localPosition = new Vector3(0, 0, 0);
                    container.localRotation = Quaternion.Euler(0, 0, 0);
                    break;
                case Orientation.Horizontal:
                    // Horizontal turns the container 90 degrees about Z and shifts it half a unit
                    // to keep it on the cell face.
                    container.localPosition = new Vector3(0.5f, 0.5f, 0);
                    container.localRotation = Quaternion.Euler(0, 0, 90);
                    break;
                case Orientation.TopDown:
                    container.localPosition = new Vector3(0, 0.5f, -0.5f);
                    container.localRotation = Quaternion.Euler(90, 0, 0);
                    break;
            }
        }
        else
        {
            container.localPosition = new Vector3(0.0f, -0.3895397f, 1.21058f);
            container.localRotation = Quaternion.Euler(0, 0, 0);
        }

        MeshFilter mf = barrierRender.GetComponent<MeshFilter>();
     
		switch(type)
		{
			case BarrierType.Full:
                mf.mesh = FullMesh;
                // Colliders are thin 0.05 slabs. Full covers the whole unit face, while Left and
                // Right cover half of it, offset by -0.25 or 0.25 along Z.
                mf.transform.localPosition = new Vector3(0, 0.5f, 0.0f);
                switch (orientation)
                {
                    // The collider must be a BoxCollider, or this cast throws.
                    case Orientation.Vertical:
                        ((BoxCollider)collider).size = new Vector3(0.05f, 1, 1);
                        ((BoxCollider)collider).center = new Vector3(0, 0.5f, 0.0f);
                        break;
                    case Orientation.Horizontal:
                        ((BoxCollider)collider).size = new Vector3(1f, 0.05f, 1f);
                        ((BoxCollider)collider).center = new Vector3(0f, 0.5f, 0f);
                        break;
                    case Orientation.TopDown:
                        ((BoxCollider)collider).size = new Vector3(0.05f, 1, 1);
                        ((BoxCollider)collider).center = new Vector3(0, 0.5f, 0.0f);
                        break;
                }
				break;
			case BarrierType.Left:
                mf.mesh = LeftMesh;
                mf.transform.localPosition = new Vector3(0, 0.5f, -0.25f);
                switch (orientation)
                {
                    case Orientation.Vertical:
                        ((BoxCollider)collider).size = new Vector3(0.05f, 1, 0.5f);
                        ((BoxCollider)collider).center = new Vector3(0f, 0.5f, -0.25f);
                        break;
                    case Orientation.Horizontal:
                        ((BoxCollider)collider).size = new Vector3(1f, 0.05f, 0.5f);
                        ((BoxCollider)collider).center = new Vector3(0f, 0.5f, -0.25f);
                        break;
                    // TopDown splits the halves along Y instead: Left is centred at 0.75 and Right
                    // at 0.25.
                    case Orientation.TopDown:
                        ((BoxCollider)collider).size = new Vector3(0.05f, 0.5f, 1);
                        ((BoxCollider)collider).center = new Vector3(0f, 0.75f, 0);
                        break;
                }
				break;
			case BarrierType.Right:
                mf.mesh = RightMesh;
                mf.transform.localPosition = new Vector3(0, 0.5f, 0.25f);
                switch (orientation)
                {
                    case Orientation.Vertical:
                        ((BoxCollider)collider).size = new Vector3(0.05f, 1, 0.5f);
                        ((BoxCollider)collider).center = new Vector3(0f, 0.5f, 0.25f);
                        break;
                    case Orientation.Horizontal:
                        ((BoxCollider)collider).size = new Vector3(1f, 0.05f, 0.5f);
                        ((BoxCollider)collider).center = new Vector3(0f, 0.5f, 0.25f);
                        break;
                    case Orientation.TopDown:
                        ((BoxCollider)collider).size = new Vector3(0.05f, 0.5f, 1);
                        ((BoxCollider)collider).center = new Vector3(0, 0.25f, 0);
                        break;
                }
                break;
            case BarrierType.Border:
                // Border keeps the mesh's current local position and uses a larger 1.6 collider
                // offset forward.
                mf.mesh = PlanetBorderMesh;
                ((BoxCollider)collider).size = new Vector3(0.05f, 1.6f, 1.6f);
                ((BoxCollider)collider).center = new Vector3(0.0f, 0.2f, 1.3f);
                break;

		}
		
		
	}

    public void setMaterials(Material beam, Material border)
    {
        // Application.isEditor is also true in editor play mode. There, the shared materials are
        // edited so no instances are created. In a build, Renderer.materials gives this renderer
        // its own instances.
        if (Application.isEditor)
        {
            Material[] mats = barrierRender.sharedMaterials;
            mats[0] = beam;
            mats[1] = border;

            barrierRender.sharedMaterials = mats;
        }
        else
        {
            Material[] mats = barrierRender.materials;
            mats[0] = beam;
            mats[1] = border;

            barrierRender.materials = mats;
        }
    }

    public void setTag(string tag)
    {
        this.tag = tag;
    }

    public void setLayer(string layerName)
    {
        // Fetched lazily because the emitter may set the layer before Start.
        if (go == null)
        {
            Init();
        }
            

        go.layer = LayerMask.NameToLayer(layerName);

        // Turning the collider off and on again re-adds it to physics under the new layer.
        go.collider.enabled = false;
        go.collider.enabled = true;
    }

}
