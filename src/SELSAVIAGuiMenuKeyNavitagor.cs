/*
 * Moves a highlight among menu controls with the GUI direction buttons, only while a controller is
 * in use. Update turns the pressed button into pressedKey, and UpdateControls follows the matching
 * link in menuOptions, passing over linked controls that are inactive or not idle. currentControl
 * tracks the highlight: the old control is set idle and the new one is set to the over state.
 * Start and OnEnable place the highlight on defaultControl or restore it, and the public methods
 * let other code clear or move it.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Navigate Menus with Keys")]
public class SELSAVIAGuiMenuKeyNavitagor : MonoBehaviour
{
	public enum KeyStroke
	{
		none = 0,
		left,
		right,
		up,
		down
	}
	
	public SELSAVIAGuiControlComponent defaultControl;
	/// <summary>
	/// This is the navigation table. A null link means no move in that direction, and a control
	/// needs its own entry before moves can start from it.
	/// </summary>
	public KeyNavigation[] menuOptions;
	
	KeyStroke pressedKey;
	/// <summary>
	/// The highlighted control; it stays null until a default or a move sets it, and is null again
	/// after Reset.
	/// </summary>
	SELSAVIAGuiControlComponent currentControl;
	
	public SELSAVIAGuiControlComponent CurrentControl
	{
		get { return currentControl; }
	}
	
	void Start()
	{
		if(!GameInput.UsingAController)
			return;
		
		if(defaultControl!=null)
		{
			defaultControl.SetOverState();	
			currentControl = defaultControl;	
		}		
	}
	
	void OnEnable()
	{
		if(!GameInput.UsingAController)
			return;
		
		if(currentControl!=null)
			currentControl.SetOverState();
		else
		{
			defaultControl.SetOverState();	
			currentControl = defaultControl;
		}
		
	}
	
	/// <summary>
	/// Returns the last entry whose control is over or active, so a later entry wins when several
	/// are highlighted; returns -1 if none is.
	/// </summary>
	int getSelectedControlIndex()
	{
		int idx = -1;
		for(int i=0;i<menuOptions.Length;++i)
		{
			if(menuOptions[i].SelectedControl.State == SELSAVIAGuiControlComponent.ControlState.over || 
				menuOptions[i].SelectedControl.State == SELSAVIAGuiControlComponent.ControlState.active     )
			{
				idx = i;
			}
		}
		
		return idx;
	}
	
	/// <summary>
	/// Gives the index of the first entry for this control, or -1 when the control has none.
	/// </summary>
	int getMenuControlIndex(SELSAVIAGuiControlComponent control)
	{
		for(int i=0;i<menuOptions.Length;++i)
		{
			if(menuOptions[i].SelectedControl == control)
				return i;	
		}
		
		return -1;
	}
	
	void UpdateControls()
	{
		if(!GameInput.UsingAController)
			return;
		
		if(pressedKey == KeyStroke.none)
			return;
		
		if(menuOptions==null || menuOptions.Length==0)
			return;
		
		SELSAVIAGuiControlComponent selControl = null;
		
		//search in the options what is being selected		
		int selectedControlIndex = getSelectedControlIndex();
		
		if(selectedControlIndex!=-1)
			selControl = menuOptions[selectedControlIndex].SelectedControl;
		
		//if we don't have a control until now, get the first control in the menu
		if(selControl == null)
		{
			// With nothing highlighted, the first entry is taken, walking forward past disabled
			// controls, so with the first two disabled the third is chosen.
			selControl = menuOptions[0].SelectedControl;
			int i=1;
			while(selControl.State==SELSAVIAGuiControlComponent.ControlState.disabled)
			{
				selControl = menuOptions[i].SelectedControl;
				++i;
			}
		}
		else if(selectedControlIndex == -1)
		{
			selControl = menuOptions[0].SelectedControl;
		}
		else //navigate the menu to the option
		{
			// A menu opened while the mouse was in use has no current control yet: the move starts
			// from the highlighted one.
			if(currentControl == null)
				currentControl = selControl;
			SELSAVIAGuiControlComponent candidateControl = currentControl;
			selControl = currentControl;
			
			//detect the position of the current control
			int currentControlIndex = getMenuControlIndex(currentControl);
			
			// Example: A links right to B, B to C, and C to A. From A with B disabled, Right
			// reaches B, which is not idle, so the walk continues from B's entry to C, which is
			// idle and is taken. Had B no right link, the highlight would stay on A.
			bool selectedControlIsValid = false;

			do
			{
				// A control missing from the table has no links to follow: the selection stays.
				if(currentControlIndex == -1)
					break;
				switch(pressedKey)
				{
				case KeyStroke.left:
					selectedControlIsValid = menuOptions[currentControlIndex].leftControl!=null;
					if(selectedControlIsValid)
						candidateControl = menuOptions[currentControlIndex].leftControl;
					break;
				case KeyStroke.right:				
					selectedControlIsValid = menuOptions[currentControlIndex].rightControl!=null;
					if(selectedControlIsValid)
						candidateControl = menuOptions[currentControlIndex].rightControl;
					break;
				case KeyStroke.up:				
					selectedControlIsValid = menuOptions[currentControlIndex].upControl!=null;
					if(selectedControlIsValid)
						candidateControl = menuOptions[currentControlIndex].upControl;
					break;
				case KeyStroke.down:				
					selectedControlIsValid = menuOptions[currentControlIndex].downControl!=null;
					if(selectedControlIsValid)
						candidateControl = menuOptions[currentControlIndex].downControl;
					break;
				}
				
				// A neighbour that is inactive or not idle is passed through: the loop keeps going
				// in the same direction from that neighbour's own entry, until it comes back to the
				// current control.
				if(selectedControlIsValid)
				{
					//continue to navigate throw the neighbors untill a valid options is found
					if(!candidateControl.gameObject.activeSelf ||
						candidateControl.State!=SELSAVIAGuiControlComponent.ControlState.idle)
					{
						currentControlIndex = getMenuControlIndex(candidateControl);							
					}
				}
				
			}while(selectedControlIsValid && candidateControl != currentControl && (!candidateControl.gameObject.activeSelf  || 
					candidateControl.State!=SELSAVIAGuiControlComponent.ControlState.idle));
			
			if(candidateControl.gameObject.activeSelf && candidateControl.State==SELSAVIAGuiControlComponent.ControlState.idle)
				selControl = candidateControl;
		}
			
		// A new pick takes the over state from the old control. With no change, the current
		// control is set to over again, restoring it if its state was altered elsewhere.
		if(selControl != null && selControl!=currentControl)
		{
			if(currentControl!=null)
			{
				currentControl.SetIdleState();
			}
				
			if(selControl.State!=SELSAVIAGuiControlComponent.ControlState.disabled)
			{
				selControl.SetOverState();
				currentControl = selControl;
			}
		}
		else
		{
			if(currentControl!=null)
			{
				currentControl.SetOverState();	
			}
		}
		
		pressedKey = KeyStroke.none;
	}
	
	void Update()
	{
		if(!GameInput.UsingAController)
			return;
		
		pressedKey = KeyStroke.none;
		
		// Each pressed direction overwrites the one before, so if several go down in one frame,
		// down wins, then up, then right.
		if(GameInput.GetButtonDown("GUI LEFT"))
		{
			pressedKey = KeyStroke.left;
		}
		
		if(GameInput.GetButtonDown("GUI RIGHT"))
		{
			pressedKey = KeyStroke.right;
		}
	
		if(GameInput.GetButtonDown("GUI UP"))
		{
			pressedKey = KeyStroke.up;
		}
	
		if(GameInput.GetButtonDown("GUI DOWN"))
		{
			pressedKey = KeyStroke.down;
		}	
		
		UpdateControls();
	}

	/// <summary>
	/// Forgets the tracked control without touching any state; the next OnEnable then falls back to
	/// defaultControl.
	/// </summary>
	public void Reset()
	{
		currentControl = null;
	}
	
	public void ReselectCurrentControl()
	{
		if(currentControl!=null && GameInput.UsingAController)
		{
			currentControl.State = SELSAVIAGuiControlComponent.ControlState.over;
		}
	}
	
	public void SelectDefaultControl()
	{
		if(defaultControl!=null && GameInput.UsingAController)
		{
			if(currentControl!=null)
				currentControl.State = SELSAVIAGuiControlComponent.ControlState.idle;
			
			defaultControl.State = SELSAVIAGuiControlComponent.ControlState.over;
			currentControl = defaultControl;
		}
		
		
	}
}

/// <summary>
/// One row of the table: a control and the control to go to for each direction.
/// </summary>
[System.Serializable]
public class KeyNavigation
{
	public SELSAVIAGuiControlComponent SelectedControl;
	public SELSAVIAGuiControlComponent upControl;
	public SELSAVIAGuiControlComponent downControl;
	public SELSAVIAGuiControlComponent leftControl;
	public SELSAVIAGuiControlComponent rightControl;
}
