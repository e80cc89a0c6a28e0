/*
 * Draws a GUITexture cursor in place of the system cursor. It hides the cursor on frames with a
 * button down and shows it again once the mouse moves.
 */
using UnityEngine;
[AddComponentMenu("SELSAVIA Game Tools/GUI/Mouse/Mouse Cursor")]
public class MouseControl : MonoBehaviour
{
	public float HotX;
	public float HotY;
    public float MouseZ;
	private GUITexture texture;
	
    Vector3 lastMousePosition = Vector3.zero;

    void Start()
    {
        texture = base.guiTexture;
        // The transform sits at the viewport's top-left corner, so pixelInset offsets are measured
        // from the top of the screen.
        texture.transform.position = new Vector3(0,1,MouseZ);
		Screen.showCursor = false;
        if(GameInput.UsingAController)
        {
            this.texture.enabled = false;
            lastMousePosition = Input.mousePosition;
        }
    }
	
    public void Update()
    {
        if (this.texture == null)
        {
            return;
        }
        if(GameInput.GetAnyButtonDown())
        {
            if(this.texture.enabled == true)
            {
                this.texture.enabled = false;
            }
            return;
        }
        
        Vector3 currentMousePosition = Input.mousePosition;
        
        if((currentMousePosition != lastMousePosition) && (texture.enabled == false))
        {
            texture.enabled = true;
        }
        lastMousePosition = currentMousePosition;
        
        float posX = currentMousePosition.x - this.HotX;
        // Turns the mouse's bottom-up y into an offset from the top, then lowers the image by its
        // height so its top edge sits at the cursor, shifted by the hot spot. For example, screen
        // height 600, mouse y 500, height 32 and HotY 4 give 500-600-32+4 = -128.
        float posY = (currentMousePosition.y - Screen.height) - this.texture.pixelInset.height + this.HotY;
        
        this.texture.pixelInset = new Rect(posX,posY,this.texture.pixelInset.width,this.texture.pixelInset.height);
    }
}
