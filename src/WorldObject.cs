using UnityEngine;

/// <summary>
/// Base del sistma de game objects de los puzzles.
/// </summary>
[AddComponentMenu("Six Sides of the World/Game Objects/World Object")]
public class WorldObject : MonoBehaviour {
	/// <summary>
	/// Nombre de la capa en la que se encuentran los colider que pueden ser usados por los cliks sobre objetos.
	/// </summary>
	public const string COLLIDERSLAYERNAME = "WorldColliders";
	
	/// <summary>
	/// Mundo al que pertenece este objeto
	/// </summary>
	public CubeWorld World;
	/// <summary>
	/// Lado del mundo al que pertenece el objeto.
	/// </summary>
	public string Side = CubeWorld.TOPSIDENAME;
	/// <summary>
	/// Posición horizontal de pixel en el que se encuentra el objeto.
	/// </summary>
	public int HorizontalPosition;
	/// <summary>
	/// Posición vertical de pixel en el que se encuentra el objeto.
	/// </summary>
	public int VerticalPosition;
	/// <summary>
	/// Rotación en grados respecto del plano del objeto.
	/// </summary>
	public float Rotation;
	/// <summary>
	/// Nivel de donde el objeto se va a posar el objeto.
	/// </summary>
	public int HeightOffset; 
	
	/// <summary>
	/// Identifica si debe dibujarse o no el gizmo.
	/// </summary>
	public bool DisplayGizmo;
	
	public NavigationPoint navigationPoint;
	
	private WorldBlock objectBlock;
	
	
	// Use this for initialization
	void Start () {
		// The block is looked up by the name "vertical-horizontal" that WorldSide.Build gives; if
		// it is missing, Block stays null.
		try{
			objectBlock = World.transform.FindChild(Side).FindChild(VerticalPosition+"-"+HorizontalPosition).GetComponent<WorldBlock>();
		}catch{
			objectBlock = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDrawGizmos(){
		if(!DisplayGizmo){
			return;
		}
		
		Gizmos.DrawLine(transform.position+0.25f*transform.up,transform.position+0.25f*transform.up+transform.forward);
		Gizmos.DrawSphere(transform.position+0.25f*transform.up+transform.forward,0.15f);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(transform.position+0.5f*transform.up,transform.position+transform.up);
		Gizmos.DrawSphere(transform.position+transform.up,0.15f);
	}
	
	/// <summary>
	/// Actualiza la posición del objeto
	/// </summary>
	public void UpdatePosition(){
		
		if(World==null){
			return;
		}
		
		if(string.IsNullOrEmpty(Side)){
			return;
		}
		
		// A side or block that is not found makes the lines below throw.
		Transform side = World.transform.FindChild(Side);
		
		objectBlock = side.transform.FindChild(VerticalPosition+"-"+HorizontalPosition).GetComponent<WorldBlock>();
		transform.position = objectBlock.transform.position+HeightOffset*WorldBlock.HEIGHTSTEP*side.transform.up.normalized;
		transform.rotation = side.transform.rotation*Quaternion.AngleAxis(Rotation,Vector3.up);
	}
	
	/// <summary>
	/// World block donde el objeto esta localizado.
	/// </summary>
	/// <value>
	/// Bloque en el que se localiza el objeto.
	/// </value>
	public WorldBlock Block{
		get{return objectBlock;}
	}
	
}
