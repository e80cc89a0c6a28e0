using UnityEngine;

/// <summary>
/// Representación en escena de un lado del mundo.
/// </summary>
[AddComponentMenu("Six Sides of the World/World/World Side")]
public class WorldSide : MonoBehaviour {
	
	/// <summary>
	/// Nombre de la capa del mundo.
	/// </summary>
	public const string WORLSIDELAYERNAME = "WorldSide";
	
	/// <summary>
	/// Tamaño del lado en bloques.
	/// </summary>
	[HideInInspector] public int Size;
	/// <summary>
	/// El material para todos los bloques en el mundo.
	/// </summary>
	public Material SideMaterial;
	/// <summary>
	/// Los materiales aleatorios para el lado.
	/// </summary>
	public Material[] RandomMaterials;
	
	private CubeWorld World;
	
	
	/// <summary>
	/// Al iniciar componente del lado.
	/// </summary>
	public void Start(){
		// A side has to be a direct child of a CubeWorld.
		World =  (CubeWorld) transform.parent.GetComponent(typeof(CubeWorld));
	}
	
	/// <summary>
	/// Obtiene las referencias del bloque que se encuentra en la posicion indicadad, si este existe.
	/// </summary>
	/// <param name='horizontalPosition'>
	/// Posicion horizontal en la que se busca el bloque.
	/// </param>
	/// <param name='verticalPosition'>
	/// Posicion vertical en la que se busca el bloque.
	/// </param>
	public WorldBlock getBlockAt(int horizontalPosition,int verticalPosition){
		
		// Block names use vertical first, the reverse order of the parameters.
		Transform t = transform.FindChild(verticalPosition+"-"+horizontalPosition);
		if(t!=null){
			return t.GetComponent<WorldBlock>();
		}
		
		return null;
		
	}
	
	/// <summary>
	/// Construye el lado en escena segun las propiedades que este tiene.
	/// </summary>
	public void Build(){
		
		if(World==null){
			World =  (CubeWorld) transform.parent.GetComponent(typeof(CubeWorld));
		}
		
		//destroy old objects
		while(transform.GetChildCount()>0){
			Transform child = transform.GetChild(0);
			// Unparented before destroying so GetChildCount drops and the loop ends.
			child.parent = null;
			DestroyImmediate(child.gameObject);
		}
		
		//create new World
		
		for(int i = 0; i < Size;i++){
			for(int j = 0; j < Size; j++){
				
				Transform newBlock = (Transform) Instantiate(World.BlockPrefab);
				newBlock.transform.parent = transform;
				
				// Centering offset: with Size 3 the positions run -1, 0, 1.
				newBlock.transform.position = new Vector3(-(Size-1)/2.0f+i,0,-(Size-1)/2.0f+j);
				newBlock.name = i+"-"+j;
				WorldBlock nBlockC = newBlock.transform.GetComponent<WorldBlock>();
				
				nBlockC.World = World;
				nBlockC.VerticalPosition = i;
				nBlockC.HorizontalPosition = j;
				nBlockC.UpdateBlock();
				// Applied after UpdateBlock so the side material replaces the prefab one.
				nBlockC.ApplyMaterial(SideMaterial);
			}
		}
	}
	
	/// <summary>
	/// Actualiza la geometria de lso bloques en la escena de este lado.
	/// </summary>
	public void UpdateGeometry(){
		
		for(int i = 0;i<transform.childCount;i++){
			WorldBlock cBlock = (WorldBlock) transform.GetChild(i).GetComponent(typeof(WorldBlock));
			
			if(cBlock!=null){
				cBlock.UpdateBlock();
			}
		}
	}
	
	/// <summary>
	/// Aplica el mateial general a lso bloques de la escena en este lado.
	/// </summary>
	public void ApplyMaterials(){
		
		for(int i = 0;i<transform.childCount;i++){
			WorldBlock cBlock = (WorldBlock) transform.GetChild(i).GetComponent(typeof(WorldBlock));
			if((cBlock!=null) && (SideMaterial!=null)){
				cBlock.ApplyMaterial(SideMaterial);
			}
		}
		
	}
	
	/// <summary>
	/// Selecciona los materiales que son randomizables dentro de los bloques del mundo en la escena a usar en este lado.
	/// </summary>
	public void RandomizeRandomBlocks(){
		for(int i = 0;i<transform.childCount;i++){
			WorldBlock cBlock = (WorldBlock) transform.GetChild(i).GetComponent(typeof(WorldBlock));
			if(cBlock!=null){
				cBlock.RandomizeMaterial();
			}
		}
	}
	
	/// <summary>
	/// Aplica los cambios en el randomizaco a los bloques que son randomizables de este lado en el mundo en escena.
	/// </summary>
	public void ApplyRandomizedMaterials(){
		for(int i = 0;i<transform.childCount;i++){
			WorldBlock cBlock = (WorldBlock) transform.GetChild(i).GetComponent(typeof(WorldBlock));
			// Each block gets its own random choice from the side's list; with an empty or missing
			// list the blocks are left alone.
			if((cBlock!=null) && (RandomMaterials!=null) && (RandomMaterials.Length>0)){
				cBlock.ApplyMaterial(RandomMaterials[Random.Range(0,RandomMaterials.Length)]);
			}
		}
	}
	
}
