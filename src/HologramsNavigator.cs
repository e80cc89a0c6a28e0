/*
 * Moves a selection through a menu with a controller. Each frame, Update reads the four GUI
 * direction buttons into pressedKey. UpdateControls then finds the current control in the
 * menuOptions table and steps to that entry's neighbour for the direction. A control counts as
 * selected when its Toggle is switched on, so every control reached here needs a Toggle component.
 * Nothing is selected or moved unless GameInput reports a controller, and the right stick also
 * scrolls the attached scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Navigate Menus with Keys")]
public class HologramsNavigator : MonoBehaviour {

    public Selectable CurrentControl
    {
        get
        {
            return m_currentControl;
        }
    }
    /// <summary>
    /// Starting control; Start uses it, OnEnable uses it when nothing is current, and
    /// SelectDefaultControl uses it.
    /// </summary>
    public Selectable defaultControl;
    public Scrollbar scrollbar;
    public UnityUIKeyNavigation[] menuOptions;

    private SELSAVIAGuiMenuKeyNavitagor.KeyStroke pressedKey;
    private Selectable m_currentControl;

    void Start() {
        if(GameInput.UsingAController == false)
        {
            return;
        }
        if(this.defaultControl != null)
        {
            this.defaultControl.GetComponent<Toggle>().isOn = true;
            m_currentControl = this.defaultControl;
        }
    }

    void OnEnable()
    {
        if(GameInput.UsingAController == false)
        {
            return;
        }
        // Re-enabling restores the previous selection; after Reset it falls back to
        // defaultControl.
        if(this.m_currentControl != null)
        {
            this.m_currentControl.GetComponent<Toggle>().isOn = true;
        }
        else
        {
            this.defaultControl.GetComponent<Toggle>().isOn = true;
            m_currentControl = this.defaultControl;
        }
    }

    void UpdateControls()
    {
        if(GameInput.UsingAController == false)
        {
            return;
        }
        if(pressedKey == SELSAVIAGuiMenuKeyNavitagor.KeyStroke.none)
        {
            return;
        }
        if((menuOptions == null) || (menuOptions.Length == 0))
        {
            return;
        }

        // If no entry matches the current control, option stays 0 and the first entry's neighbours
        // are used; if several entries match, the last one wins.
        int option = 0;
        for(int i = 0;i < this.menuOptions.Length;i++)
        {
            if(this.menuOptions[i].SelectedControl == this.m_currentControl)
            {
                option = i;
            }
        }

        // A direction with no neighbour set keeps the current control, so pressing toward an edge
        // leaves the selection where it is.
        Selectable nextControl = this.m_currentControl;
            
        switch(this.pressedKey)
        {
        case SELSAVIAGuiMenuKeyNavitagor.KeyStroke.left:
            if(this.menuOptions[option].leftControl != null)
            {
                nextControl = this.menuOptions[option].leftControl;
            }
            break;
        case SELSAVIAGuiMenuKeyNavitagor.KeyStroke.right:
            if(this.menuOptions[option].rightControl != null)
            {
                nextControl = this.menuOptions[option].rightControl;
            }
            break;
        case SELSAVIAGuiMenuKeyNavitagor.KeyStroke.up:
            if(this.menuOptions[option].upControl != null)
            {
                nextControl = this.menuOptions[option].upControl;
            }
            break;
        case SELSAVIAGuiMenuKeyNavitagor.KeyStroke.down:
            if(this.menuOptions[option].downControl != null)
            {
                nextControl = this.menuOptions[option].downControl;
            }
            break;
        }

        m_currentControl = nextControl;
        m_currentControl.GetComponent<Toggle>().isOn = true;

        // Clearing the key makes any further call in the same frame return early instead of moving
        // again.
        pressedKey = SELSAVIAGuiMenuKeyNavitagor.KeyStroke.none;
    } 

    void Update()
    {
        if(GameInput.UsingAController == false)
        {
            return;
        }
        // These checks run in order, so when several directions go down in one frame the last one
        // wins: down beats up, up beats right, right beats left.
        pressedKey = SELSAVIAGuiMenuKeyNavitagor.KeyStroke.none;
        if(GameInput.GetButtonDown("GUI LEFT")) pressedKey = SELSAVIAGuiMenuKeyNavitagor.KeyStroke.left;
        if(GameInput.GetButtonDown("GUI RIGHT")) pressedKey = SELSAVIAGuiMenuKeyNavitagor.KeyStroke.right;
        if(GameInput.GetButtonDown("GUI UP")) pressedKey = SELSAVIAGuiMenuKeyNavitagor.KeyStroke.up;
        if(GameInput.GetButtonDown("GUI DOWN")) pressedKey = SELSAVIAGuiMenuKeyNavitagor.KeyStroke.down;

        UpdateControls();

        float scrollValue = GameInput.GetAxis("Right Stick Vertical");
        // For example, an axis of 1.0 lowers the value by 0.1 each frame, and an axis of -0.5
        // raises it by 0.05.
        this.scrollbar.value -= scrollValue * 0.1f;
    }

    public void Reset()
    {
        // Forgets the selection so the next OnEnable selects defaultControl again.
        m_currentControl = null;
    }

    public void ReselectCurrentControl()
    {
        if(this.m_currentControl != null)
        {
            if(GameInput.UsingAController == false)
            {
                return;
            }
            this.m_currentControl.GetComponent<Toggle>().isOn = true;
        }
    }

    public void SelectDefaultControl()
    {
        if(this.defaultControl != null)
        {
            if(GameInput.UsingAController == false)
            {
                return;
            }
            this.defaultControl.GetComponent<Toggle>().isOn = true;
            m_currentControl = this.defaultControl;
        }
    }
}

/// <summary>
/// One row of the navigation table; a null direction means that direction does not move the
/// selection.
/// </summary>
[Serializable]
public class UnityUIKeyNavigation
{
    public Selectable SelectedControl;
    public Selectable upControl;
    public Selectable downControl;
    public Selectable leftControl;
    public Selectable rightControl;

}
