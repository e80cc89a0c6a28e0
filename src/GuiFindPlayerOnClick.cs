/*
 * Drives a button that recentres the orbit camera on the player, by a click or the Find Player
 * input, and blinks while the player is out of view. On each unpaused, initialised frame, the
 * player counts as outside in two cases: a sphere cast from the player toward the camera hits the
 * WorldSide layer, or the camera orbits a different cube world than the one the player stands on.
 * Outside plays the blink animation; back in view, it stops the animation and fades the texture
 * back to its normal colour.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/GUI/Behaviors/Find Player OnClick")]
[RequireComponent (typeof(SELSAVIAGuiClickComponent))]
public class GuiFindPlayerOnClick : MonoBehaviour {

	public AnimationClip blinkAnimation;

	//private variables
	private OrbitMouse orbital;
	private SELSAVIAGuiControlComponent control;

	private Transform player;
	private PlayerControl playerController;

	private Animation anim;
	private Transform thisTrans;

	private Transform orbitTransform;

	private SELSAVIAGuiControlComponent component;
	private GUITexture texture;

	private int worldCollisionLayer;

	private Color currentOverlayColor;
	private Color targetOverlayColor;
	private bool animateColor = false;
	private float colorTimer = 0;
	private Level level;

	private void Start(){

		orbital = (OrbitMouse) FindObjectOfType(typeof(OrbitMouse));
		orbitTransform = orbital.transform;
		control = GetComponent<SELSAVIAGuiControlComponent> ();

		GetPlayer ();

		// Bit mask with only the WorldSide layer set, because Physics.SphereCast takes a mask, not
		// a layer index.
		worldCollisionLayer = 1 << LayerMask.NameToLayer ("WorldSide");

		anim = this.animation;
		thisTrans = this.transform;

		component = GetComponent<SELSAVIAGuiControlComponent> ();
		texture = GetComponent<GUITexture> ();

		level = (Level) FindObjectOfType(typeof(Level));

	}

	/// <summary>
	/// Called from Start and again in each Update, so a Player-tagged object that appears later is
	/// still found. It does nothing once player is set.
	/// </summary>
	private void GetPlayer(){

		if (player != null) {
			return;
		}

		// Find player GameObject by tag
		GameObject playerGO = GameObject.FindGameObjectWithTag ("Player");
		
		if (playerGO == null) {
			return;
		}

		player = playerGO.transform;
		playerController = player.gameObject.GetComponent<PlayerControl> ();

	}


	private void OnGUIClick() {

		if (orbital.IsFindingFace) {
			return;
		}
		orbital.FindPlayer ();
	}

	private void Update () {

		if (level == null) {
			return;
		}

		if (level.IsPaused) {
			return;
		}

		if (!level.isInit) {
			return;
		}

		if (orbital.IsFindingFace) {
			return;
		}

		GetPlayer ();

		bool outside = false;
		if (player != null) {
			Ray rayBetweenplayerAndCamera = new Ray(player.position + player.up*0.5f, (orbitTransform.position - player.position).normalized);
			if (Physics.SphereCast (rayBetweenplayerAndCamera, 0.5f, 100, worldCollisionLayer)) {
				outside = true;
			}
			if (!outside) {
				CubeWorld world = null;
				if (orbital == null) {
					return;
				}
				playerController.GetWorldFace(out world);
				if(world == null){
					return;
				}
				if (orbital.target != world.transform) {
					outside = true;
				}
			}
		}

		if (orbital.IsPlayingIntroMovement) {
			texture.color = component.GetTextureColor ();
		}

		if (outside && !anim.isPlaying && !orbital.IsFindingFace && ! orbital.IsPlayingIntroMovement) {
				anim.Play ();
		} else if (!outside && !animateColor) {
						anim.Stop ();
						currentOverlayColor = texture.color;
						targetOverlayColor = component.GetTextureColor ();
						animateColor = true;
						colorTimer = 0;
		} else if (!outside && animateColor) {
						colorTimer += Time.deltaTime;
						if (colorTimer > 1f) {
								colorTimer = 1f;
						}
						// colorTimer is capped at 1, so once a second has passed Lerp returns the
						// target exactly. The inequality on the next line then turns the fade off.
						currentOverlayColor = Color.Lerp (currentOverlayColor, targetOverlayColor, colorTimer);
						texture.color = currentOverlayColor;
						animateColor = (currentOverlayColor != targetOverlayColor);
				}
		
		if (GameInput.GetButtonDown ("Find Player")) {
			
			control.SetActivateState();
			orbital.FindPlayer ();
		}
	}
}
