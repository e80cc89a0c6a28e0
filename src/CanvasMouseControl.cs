/*
 * Draws a software cursor by hiding the system cursor and moving a RawImage to the mouse each
 * frame. Start hides the image when a controller is in use. On a frame where GameInput reports any
 * button down, the image is hidden and the frame ends early. It reappears only once the mouse
 * position changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMouseControl : MonoBehaviour {

    public RawImage image;
    public float cursorZ;

    private RectTransform trans;

    Vector3 lastMousePosition = Vector3.zero;

    void Start () {
        trans = GetComponent<RectTransform>();
        Screen.showCursor = false;
        if(GameInput.UsingAController)
        {
            this.image.enabled = false;
            // Recording the start position keeps the first Update from showing the image again
            // before the mouse has moved.
            lastMousePosition = Input.mousePosition;
        }
    }
    
    public void Update()
    {
        if (this.image == null)
        {
            return;
        }
        if(GameInput.GetAnyButtonDown())
        {
            if(this.image.enabled == true)
            {
                this.image.enabled = false;
            }
            return;
        }
        
        Vector3 currentMousePosition = Input.mousePosition;
        
        if((currentMousePosition != lastMousePosition) && (image.enabled == false))
        {
            image.enabled = true;
        }
        lastMousePosition = currentMousePosition;
        trans.position = new Vector3(Input.mousePosition.x,Input.mousePosition.y,cursorZ);
    }
}
