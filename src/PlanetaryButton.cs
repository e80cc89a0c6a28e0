/*
 * A BehaviorButton carrying a teleport symbol, readable as its integer enum value.
 */
using UnityEngine;

public class PlanetaryButton : BehaviorButton {

	public MultiTeleport.TeleportSymbol symbol = MultiTeleport.TeleportSymbol.OctoStar;

	public int SymbolToInt{
		get{ return (int)symbol;}
	}
}
