/*
 * Declares what a custom selectable UI element offers beyond cancel handling: a cancel event,
 * looks for a disabled-but-highlighted state, and per-direction automatic navigation switches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Rewired.UI.ControlMapper {
	public interface ICustomSelectable:ICancelHandler {
	
		event UnityEngine.Events.UnityAction CancelEvent;
	
		Sprite disabledHighlightedSprite { get; set; }
	
		Color disabledHighlightedColor { get; set; }
	
		string disabledHighlightedTrigger { get; set; }
	
		bool autoNavUp { get; set; }
	
		bool autoNavDown { get; set; }
	
		bool autoNavLeft { get; set; }
	
		bool autoNavRight { get; set; }

	}

}
