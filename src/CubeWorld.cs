using UnityEngine;

/// <summary>
/// Representa el mundo cúbico.
/// </summary>
[AddComponentMenu("Six Sides of the World/World/Cube World")]
public class CubeWorld : MonoBehaviour {
	
	/// <summary>
	/// Número de lados del mundo.
	/// </summary>
	public const int WORLDSIDES = 6;
	
	/// <summary>
	/// el ancho predefinido del borde del mundo.
	/// </summary>
	public const float WORLDBORDERWIDTH = 0.6f;
	
	/// <summary>
	/// Nombre de la cara superior.
	/// </summary>
	public const string TOPSIDENAME = "TopSide";
	
	/// <summary>
	/// Nombre de la cara izquierda.
	/// </summary>
	public const string LEFTSIDENAME = "LeftSide";
	
	/// <summary>
	/// Nombre de la cara derecha.
	/// </summary>
	public const string RIGHTSIDENAME = "RightSide";
	
	/// <summary>
	/// Nombre de la cara de abajo.
	/// </summary>
	public const string BOTTOMSIDENAME = "BottomSide";
	
	/// <summary>
	/// Nombre de la cara de frente.
	/// </summary>
	public const string FRONTSIDENAME = "FrontSide";
	
	/// <summary>
	/// Nombre de la cara de atrás.
	/// </summary>
	public const string BACKSIDENAME = "BackSide";
	
	/// <summary>
	/// Ángulo de cámara predefinido para miran la cara de arriba
	/// </summary>
	[HideInInspector] public Vector2 TopLookAngle =  new Vector2(315,45);
	
	/// <summary>
	/// Ángulo de cámara predefinido para miran la cara de abajo
	/// </summary>
	[HideInInspector] public Vector2 BottomLookAngle =  new Vector2(315,-135);
	
	/// <summary>
	/// Ángulo de cámara predefinido para miran la cara izquierda
	/// </summary>
	[HideInInspector] public Vector2 LeftLookAngle =  new Vector2(65,-22);
	
	/// <summary>
	/// Ángulo de cámara predefinido para miran la cara derecha
	/// </summary>
	[HideInInspector] public Vector2 RightLookAngle =  new Vector2(245,-22);
	
	/// <summary>
	/// Ángulo de cámara predefinido para miran la cara de frente
	/// </summary>
	[HideInInspector] public Vector2 FrontLookAngle =  new Vector2(155,-22);
	
	/// <summary>
	/// Ángulo de cámara predefinido para miran la cara de atrás
	/// </summary>
	[HideInInspector] public Vector2 BackLookAngle =  new Vector2(335,-22);
	
	/// <summary>
	/// Rotación inicial del mundo.
	/// </summary>
	public Quaternion initialQuaternion = Quaternion.identity;
	
	/// <summary>
	/// Tamaño del mundo.
	/// </summary>
	public int WorldSize;
	
	/// <summary>
	/// Identifica si las referencias de las caras del mundo han sido inicializadas.
	/// </summary>
	private bool isInit;
	
	
	/// <summary>
	/// Transform del cubo que simula el mundo.
	/// </summary>
	public Transform WorldShape;
	
	/// <summary>
	/// Represetacion visual del prefab de los bloques del mundo.
	/// </summary>
	public Transform BlockPrefab;
	
	/// <summary>
	/// The mesh H1.
	/// </summary>
	public Mesh meshH1;
	
	/// <summary>
	/// The mesh H2.
	/// </summary>
	public Mesh meshH2;
	
	/// <summary>
	/// The mesh H3.
	/// </summary>
	public Mesh meshH3;
	
	/// <summary>
	/// The mesh H4.
	/// </summary>
	public Mesh meshH4;
	
	/// <summary>
	/// The mesh H5.
	/// </summary>
	public Mesh meshH5;
	
	/// <summary>
	/// The mesh H6.
	/// </summary>
	public Mesh meshH6;
	
	/// <summary>
	/// The mesh H7.
	/// </summary>
	public Mesh meshH7; 
	
	/// <summary>
	/// The mesh H8.
	/// </summary>
	public Mesh meshH8; 
	
	/// <summary>
	/// The mesh H9.
	/// </summary>
	public Mesh meshH9; 
	

	/// <summary>
	/// Distancia mínima de acercamiento de cámara.
	/// </summary>
	public float MinCameraDistance;
	/// <summary>
	/// Distancia a la que se encuentra la câmara.
	/// </summary>
	public float CameraDistance;
	/// <summary>
	/// Distancia máxima de alejamiento de cámara.
	/// </summary>
	public float MaxCameraDistance;
	
	/// <summary>
	/// Referencia al mundo vecino anterior
	/// </summary>
	public CubeWorld PreviousWorld;
	/// <summary>
	/// Referencia al mundo vecino siguiente
	/// </summary>
	public CubeWorld NextWorld;
	/// <summary>
	/// Side references are found by child name; missing sides are created empty.
	/// </summary>
	private WorldSide Top;
	private WorldSide Bottom;
	private WorldSide Right;
	private WorldSide Left;
	private WorldSide Front;
	private WorldSide Back;
	
	// Use this for initialization
	void Start () {
		Top = FindSideAtInit(TOPSIDENAME);
		Bottom = FindSideAtInit(BOTTOMSIDENAME);
		Left = FindSideAtInit(LEFTSIDENAME);
		Right = FindSideAtInit(RIGHTSIDENAME);
		Front = FindSideAtInit(FRONTSIDENAME);
		Back = FindSideAtInit(BACKSIDENAME);
	}
	
	/// <summary>
	/// Obienes las referencioas de la cara cuyo nombre es pasado como parámetro.
	/// </summary>
	/// <returns>
	/// El componente "WorldSide" que representa la cara indicada.
	/// </returns>
	/// <param name='SideName'>
	/// Nombre de la cara de la que se piden las refereincias.
	/// </param>
	public WorldSide GetSide(string SideName){
		// GetSide may be called before Start, for example from editor code, so the sides are
		// looked up on demand.
		if(!isInit){
			InitWorld();
		}
		switch(SideName){
			case TOPSIDENAME:
				return Top;
			case BOTTOMSIDENAME:
				return Bottom;
			case LEFTSIDENAME:
				return Left;
			case RIGHTSIDENAME:
				return Right;
			case FRONTSIDENAME:
				return Front;
			case BACKSIDENAME:
				return Back;
		}
		// Unknown names give null.
		return null;
	}
	
	
	/// <summary>
	/// Gets the look angles.
	/// </summary>
	/// <returns>
	/// The look angles.
	/// </returns>
	/// <param name='sideName'>
	/// Side name.
	/// </param>
	public Vector2 getLookAngles(string sideName){
		switch(sideName){
			case TOPSIDENAME:
				return TopLookAngle;
			case BOTTOMSIDENAME:
				return BottomLookAngle;
			case FRONTSIDENAME:
				return FrontLookAngle;
			case BACKSIDENAME:
				return BackLookAngle;
			case LEFTSIDENAME:
				return LeftLookAngle;
			case RIGHTSIDENAME:
				return RightLookAngle;
			// Unknown names give a zero angle rather than an error.
			default:
				return Vector2.zero;
		}
	}
	
	/// <summary>
	/// Inicializa las referencias de las caras del mundo.
	/// </summary>
	public void InitWorld(){
		Top = FindSideAtInit(TOPSIDENAME);
		Bottom = FindSideAtInit(BOTTOMSIDENAME);
		Right = FindSideAtInit(RIGHTSIDENAME);
		Left = FindSideAtInit(LEFTSIDENAME);
		Front = FindSideAtInit(FRONTSIDENAME);
		Back = FindSideAtInit(BACKSIDENAME);
		isInit = true;
	}
	
	/// <summary>
	/// Always returns a side, creating an empty child with a WorldSide component when no child has
	/// that name.
	/// </summary>
	private WorldSide FindSideAtInit(string SideName){
		if(transform.FindChild(SideName)==null){
			GameObject newObject = new GameObject(SideName);
			newObject.AddComponent(typeof(WorldSide));
			newObject.transform.parent = transform;
		}
		return transform.FindChild(SideName).GetComponent<WorldSide>();
	}
	
}
