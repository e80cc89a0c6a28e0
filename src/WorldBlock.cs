using UnityEngine;

/// <summary>
/// Represnetacion visual de un bloque del mundo.
/// </summary>
[AddComponentMenu("Six Sides of the World/World/World Block")]
public class WorldBlock : MonoBehaviour {
	
	/// <summary>
	/// Incremento de altura de cada bloque.
	/// </summary>
	public const float HEIGHTSTEP = 0.25f;
	/// <summary>
	/// Identificador del bloque.
	/// </summary>
	public const string BLOCKNAME = "Block";
	/// <summary>
	/// Expacio que se agrega al collider.
	/// </summary>
	public const float BLOCKEXTRAHEIGHT = .05f;
	
	/// <summary>
	/// Referenci al mundo al que pertenece.
	/// </summary>
	[HideInInspector] public CubeWorld World;
	/// <summary>
	/// Altura de este bloque.
	/// </summary>
	[HideInInspector] public int height = 0;
	/// <summary>
	/// Posición vertical en la que se encuentra.
	/// </summary>
	[HideInInspector] public int VerticalPosition;
	/// <summary>
	/// Posición horizontal en la que se encuentra.
	/// </summary>
	[HideInInspector] public int HorizontalPosition;
	
	/// <summary>
	/// El material del bloque cuando se crea.
	/// </summary>
	public Material blockMaterial;
	/// <summary>
	/// The randomized materials.
	/// </summary>
	public Material[] randomizedMaterials;

	/// <summary>
	/// Bloque que se puede dibujar o no, true si se puede dibujar, false si no.
	/// </summary>
	public bool drawable = true;
	
	public GamepadNavigationPoint gamepadNavigationPoint;
	
	
	/// <summary>
	/// Actualiza los cambios realizados en el bloque.
	/// </summary>
	public void UpdateBlock(){
		// Height is measured in steps of 0.25; a height of 2 puts the block at 0.5.
		transform.localPosition = new Vector3(transform.localPosition.x,height*HEIGHTSTEP,transform.localPosition.z);
		SetGeometry();
		UpdateCollider();
		ApplyMaterial(blockMaterial);
	}
	
	/// <summary>
	/// Aplica el material que recibe como parámetro al bloque.
	/// </summary>
	/// <param name='m'>
	/// El nuevo material para el bloque.
	/// </param>
	public void ApplyMaterial(Material m){
		blockMaterial = m;
		transform.renderer.material = blockMaterial;
	}
	
	/// <summary>
	/// Aplica un material aleatrio de los posibles materiales seleccionables al bloque.
	/// </summary>
	public void RandomizeMaterial(){
		if(randomizedMaterials==null){
			return;
		}
		
		if(randomizedMaterials.Length==0){
			return;
		}
		ApplyMaterial(randomizedMaterials[Random.Range(0,randomizedMaterials.Length)]);
	}
	
	/// <summary>
	/// Heights from -4 to 4 map to meshes H1 to H9; other heights, or a block that is not drawable,
	/// get no mesh.
	/// </summary>
	private void SetGeometry(){
		Mesh geometry = null;	
		
		if(drawable){
			switch(height){
				case -4:
					geometry = World.meshH1;
					break;
				case -3:
					geometry = World.meshH2;
					break;
				case -2:
					geometry = World.meshH3;
					break;
				case -1:
					geometry = World.meshH4;
					break;
				case 0:
					geometry = World.meshH5;
					break;
				case 1:
					geometry = World.meshH6;
					break;
				case 2:
					geometry = World.meshH7;
					break;
				case 3:
					geometry = World.meshH8;
					break;
				case 4:
					geometry = World.meshH9;
					break;
			}
		}
		
		GetComponent<MeshFilter>().mesh = geometry;
	}
	
	private void UpdateCollider(){
		BoxCollider collider = (BoxCollider) this.collider;
		
		// The collider depth counts from the lowest height -4; a height of 0 gives 4 times 0.25
		// plus 0.05, that is 1.05.
		collider.size = new Vector3(collider.size.x,collider.size.y,(height+4)*HEIGHTSTEP+BLOCKEXTRAHEIGHT);
		// Centered at half the depth on negative z, so the box grows from the block's origin in
		// one direction only.
		collider.center = new Vector3(0,0,-collider.size.z/2);
	}
}
