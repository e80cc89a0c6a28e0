/*
 * Gives an antenna a symbol and shows it by pointing a per-object material at one cell of a
 * texture sheet. setSymbols copies the symbol renderer's shared material, so the change touches
 * only this antenna, then ChangeMaterialSymbol sets the offset and scale for the chosen symbol.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class Antenna : MonoBehaviour {
	public MultiTeleport.TeleportSymbol symbol = MultiTeleport.TeleportSymbol.OctoStar;
	protected bool emitter;
	
	/// <summary>
	/// The symbol's underlying enum value.
	/// </summary>
	public int SymbolToInt {
		get { return (int)this.symbol;}
	}
	
	/// <summary>
	/// Read-only here; the subclasses set emitter in their own Start.
	/// </summary>
	public bool isEmitter{
		get {return emitter;}
	}
	
	public virtual void setSymbols(){
		// Walks a fixed child path, so each of these names must exist under this transform.
		Renderer r = transform.FindChild("Geometry container").FindChild("antenna").FindChild("symbol").renderer;
		Material oldMat = r.sharedMaterial; 
		Material m = new Material(oldMat);
		m.name = "Custom symbol";
		
		ChangeMaterialSymbol(m, symbol);
		
		r.material = m;
	}
	
	protected void ChangeMaterialSymbol(Material mat, MultiTeleport.TeleportSymbol symbol){
		Vector2 mainTextureOffset = Vector2.zero;
		// The sheet is a 4 by 4 grid: each cell spans 0.25 in U and V and the UV origin is
		// bottom-left, so offset (0, 0.75) is the top-left cell and (0.75, 0.25) is the last
		// column of the third row from the top. A symbol with no case keeps offset zero, the
		// bottom-left cell.
		switch (symbol) {
		case MultiTeleport.TeleportSymbol.Circle:			         mainTextureOffset = new Vector2 (0.0f, 0.75f);break;
		case MultiTeleport.TeleportSymbol.Square:			         mainTextureOffset = new Vector2 (0.25f, 0.75f);break;
		case MultiTeleport.TeleportSymbol.Rhomb:			         mainTextureOffset = new Vector2 (0.5f, 0.75f);break;
		case MultiTeleport.TeleportSymbol.TriStar:			         mainTextureOffset = new Vector2 (0.75f, 0.75f);break;
		case MultiTeleport.TeleportSymbol.Triangle:			         mainTextureOffset = new Vector2 (0.0f, 0.5f);break;
		case MultiTeleport.TeleportSymbol.Pentagon:			         mainTextureOffset = new Vector2 (0.25f, 0.5f);break;
		case MultiTeleport.TeleportSymbol.PentaStar:		         mainTextureOffset = new Vector2 (0.5f, 0.5f);break;
		case MultiTeleport.TeleportSymbol.TetraStar:		         mainTextureOffset = new Vector2 (0.75f, 0.5f);break;
		case MultiTeleport.TeleportSymbol.TwoLines:			         mainTextureOffset = new Vector2 (0.0f, 0.25f);break;
		case MultiTeleport.TeleportSymbol.HollowCircle:		         mainTextureOffset = new Vector2 (0.25f, 0.25f);break;
		case MultiTeleport.TeleportSymbol.HollowSquare:		         mainTextureOffset = new Vector2 (0.5f, 0.25f);break;
		case MultiTeleport.TeleportSymbol.OctoStar:			         mainTextureOffset = new Vector2 (0.75f, 0.25f);break;
		case MultiTeleport.TeleportSymbol.HollowTriangle:	         mainTextureOffset = new Vector2 (0.0f, 0.0f);break;
		case MultiTeleport.TeleportSymbol.HollowPentagon:	         mainTextureOffset = new Vector2 (0.25f, 0.0f);break;
		case MultiTeleport.TeleportSymbol.ThreeLines:		         mainTextureOffset = new Vector2 (0.5f, 0.0f);break;
		case MultiTeleport.TeleportSymbol.HollowStar:		         mainTextureOffset = new Vector2 (0.75f, 0.0f);break;
		}
		
		mat.SetTextureOffset("_MainTex", mainTextureOffset);
		mat.SetTextureScale ("_MainTex", new Vector2 (0.25f, 0.25f));
		
		// The second texture gets the same cell and scale so both stay aligned.
		mat.SetTextureOffset("_SelfIlumn", mainTextureOffset);
		mat.SetTextureScale ("_SelfIlumn", new Vector2 (0.25f, 0.25f));
	}
}
