/*
 * Draws a growing, fading copy of a reference GUI texture on this object, restarting every
 * animationTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceHelperAnimator : MonoBehaviour {
	public float animationTime = 2;
	public float sizeMultiplier = 5;
	public GUITexture OriginalTexture;
	public float startAlpha = 0.25f;
	public Alignment alignment;
	public enum Alignment {
		center,
		left,
		right
	}
	
	private float time = 0;
	private GUITexture texture;
	private Rect inset = new Rect();

	private void Start () {
		texture = guiTexture;
		time = 0;
	}
	
	private void Update () {
		texture.pixelInset = OriginalTexture.pixelInset;
		
		time+=Time.deltaTime;
		
		// Grows linearly from 0 to sizeMultiplier-1; with 2 s and 5, after 1 s extraSize is 2, so
		// the copy is 3 times as wide and tall.
		float extraSize = (time/animationTime)*(sizeMultiplier-1);
		
		inset.width = OriginalTexture.pixelInset.width*(1+extraSize);
		inset.height = OriginalTexture.pixelInset.height*(1+extraSize);

		switch(alignment){
		case Alignment.center:
			// Moves left by half the added width so the copy stays centred on the original.
			inset.x = OriginalTexture.pixelInset.x - (OriginalTexture.pixelInset.width*extraSize/2);
			break;
		case Alignment.left:
			inset.x = OriginalTexture.pixelInset.x ;
			break;
		case Alignment.right:
			inset.x = OriginalTexture.pixelInset.x - (OriginalTexture.pixelInset.width*extraSize);
			break;
		}
		
		inset.y = 0;
		
		texture.pixelInset = inset;
		
		Color c = texture.color;
		
		c.a = startAlpha-(startAlpha*(time/animationTime));
		
		texture.color = c;
		
		if(time>animationTime){
			
			time = 0;
			
		}
		
	}
	
}
