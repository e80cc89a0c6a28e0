/*
 * Turns input into player movement: left-stick input is projected onto the plane under the player
 * and sent as a direction, and a short mouse click is raycast to set a destination point. Nothing
 * happens while the level is paused or the orbit camera is finding a face, and the player and
 * orbit lookups are retried each frame until a player is found.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Player interaction/World Interaction")]
public class WoldInteraction : MonoBehaviour {
	
	const string WORLDBORDERLAYER = "WorldBorder";
	const string WORLDSIDELAYER = "WorldSide";
	const string CLICKABLEOBJECT = "ClickableObject";
	/// <summary>
	/// A press held this many seconds or longer counts as a hold and sets no destination.
	/// </summary>
	const float clicTimeisHold = 0.2f;
	Level level;
	
	int collisionMask;
	int padCollisionMask;
	
	private PlayerControl player;
	private OrbitMouse orbital;
	private float clickTime;
	private Vector3 targPos;
 
	void Start () {
		level = (Level) FindObjectOfType(typeof(Level));
		
		// collisionMask ends up with both the world-side and clickable-object bits;
		// padCollisionMask keeps only the world-side bit.
		collisionMask = 1 << LayerMask.NameToLayer(WORLDSIDELAYER);
		padCollisionMask = collisionMask;
		int clickableMask = 1<<LayerMask.NameToLayer(CLICKABLEOBJECT);
		collisionMask = collisionMask | clickableMask; 
		
	}
	
	private void Init(){
		// Any failure, such as no object tagged Player, is swallowed, leaving player null so
		// Update tries again next frame.
		try{
			player = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
			orbital = (OrbitMouse) FindObjectOfType(typeof(OrbitMouse));
		}catch{}
	}
	
	void OnDrawGizmos(){
		
	}
	
	void Update () {
	
		if(level.IsPaused){
			return;
		}
		
		if(player==null){
			Init();
		}
		
		if(player==null){
			return;
		}
		
		if(orbital.IsFindingFace){
			return;
		}
		
		if(Input.GetMouseButton(0)){
			clickTime += Time.deltaTime;
		}
		
		float HAxis = GameInput.GetAxis("Left Stick Horizontal");
		float VAxis = GameInput.GetAxis("Left Stick Vertical");
		
		if(Mathf.Abs(HAxis)>=0.5f || Mathf.Abs(VAxis)>0.5f){
			Transform playerTransform = player.transform;
			
			Plane plane = new Plane(playerTransform.up.normalized,playerTransform.position);
			
			
			//draw player up vector
			Debug.DrawLine(player.transform.position,player.transform.up+playerTransform.position,Color.white,1);
			float enter = 0.0f;
			
			Transform cam = Camera.main.transform;
			
			Vector3 camVector =  player.transform.position-cam.position;
			camVector.Normalize();

			// This first ray, from the camera through the player, only checks that the player's
			// plane lies ahead of the camera.
			plane.Raycast(new Ray(cam.position,camVector),out enter);
			if(enter>0){
				// Moves one unit from the camera along the stick's screen direction, then casts
				// parallel to the camera-player ray onto the plane; the hit minus the player
				// position is the world direction, so stick right points along cam.right as seen
				// on the surface.
				Vector3 Direction= cam.up*VAxis+cam.right*HAxis ;
				Direction.Normalize();
				Direction = Direction+cam.position;
				
				//draw gamepad virutal camera to player vector
				Debug.DrawLine(cam.position,Direction,Color.magenta,1);
				
				//draw camera to player vector
				Debug.DrawLine(cam.position,cam.position+camVector*enter,Color.yellow,1);
				
				plane.Raycast(new Ray(Direction,camVector),out enter);
				if(enter>0){
					Vector3 finhit = Direction+camVector*enter;
					
					//calculate targPos and normalize
					
					targPos = finhit - player.transform.position;
					targPos.Normalize();
					
					//Finally draw red vector
					Debug.DrawLine(player.transform.position,finhit,Color.red,1);
					
					//draw direction, just for test
					Debug.DrawLine(Direction,Direction+camVector*enter,Color.green,1);
					
					player.SetGamepadDestiny(targPos);
				}
			}
		}
		
		
		if(Input.GetMouseButtonUp(0) && clickTime<clicTimeisHold){
			clickTime = 0;
			
			Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(clickRay,out hit,250.0f,collisionMask)){
				if(hit.collider.gameObject.layer == LayerMask.NameToLayer(WORLDSIDELAYER)){
					player.SetDestiny(hit.point);
				}else if(hit.collider.gameObject.layer == LayerMask.NameToLayer(CLICKABLEOBJECT)){
					
					//	move player to the npc
					NavigationClickableObject npc = hit.collider.gameObject.GetComponent<NavigationClickableObject>();
					player.SetDestiny(npc.worldObject.transform.position);
				}else{
					clickTime = 0;
				}
			}
		}
		
		if(!Input.GetMouseButton(0)){
			clickTime = 0;
		}
		
	}
}
