/*
 * A teleport that adds an origin symbol and a destination symbol to the base teleport's behavior,
 * each exposed as an integer by its enum order, so Circle is 0 and HollowStar is 15.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Object Behaviors/Teleport/Multi Teleport")]
public class MultiTeleport : AdvancedTeleport {
	public enum TeleportSymbol {
		Circle,
		Square,
		Rhomb,
		TriStar,
		Triangle,
		Pentagon,
		PentaStar,
		TetraStar,
		TwoLines,
		HollowCircle,
		HollowSquare,
		OctoStar,
		HollowTriangle,
		HollowPentagon,
		ThreeLines,
		HollowStar
	}

	public TeleportSymbol OriginSymbol;
	public TeleportSymbol DestinationSymbol;
	
	public int OriginSymbolToInt {
		get {
			return (int)OriginSymbol;
		}
	}

	public int DestinationSymbolToInt {
		get {
			return (int)DestinationSymbol;
		}
	}
}
