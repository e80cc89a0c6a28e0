/*
 * Shows a satellite's symbol by cropping one cell of a four-by-four symbol sheet onto its meshes,
 * and gives the symbol to the ReceiverAntenna in Start. UpdateSymbol either hides every symbol
 * mesh, or copies the first mesh's material, sets the copy's texture offset and scale for the
 * symbol, and puts it on all the meshes. RestoreAfterRestart sends a restart event to the attached
 * PlayMaker FSM if there is one.
 */
using UnityEngine;

[RequireComponent(typeof(ReceiverAntenna))]
public class Satellite : MonoBehaviour {
	public MultiTeleport.TeleportSymbol symbol;
	public bool doNotUseSymbol = false;
	public bool activeOnStart = false;
	public MeshRenderer[] symbolMeshes;

	private PlayMakerFSM fsm;

	// Use this for initialization
	void Start () {
		GetComponent<ReceiverAntenna>().symbol = symbol;
		fsm = GetComponent<PlayMakerFSM>();
		UpdateSymbol();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int SymbolToInt {
		get {
			return (int)symbol;
		}
	}
	
	public void RestoreAfterRestart() {
		if (fsm == null) {
			fsm = GetComponent<PlayMakerFSM>();
		}
		if (fsm == null) {
			return;
		}
		fsm.SendEvent("RESTARTLEVEL");
	}

	public void UpdateSymbol() {
		if (doNotUseSymbol) {
			for (int j = 0; j < symbolMeshes.Length; j++) {
				symbolMeshes[j].enabled = false;
			}
		} else {
			// An empty array returns here, because the copy below reads symbolMeshes[0].
			if (symbolMeshes.Length==0) return;
			// One copy is shared by all of this satellite's meshes, so every mesh shows the same
			// cell.
			Material newMaterialCreated = new Material(symbolMeshes[0].material);
			newMaterialCreated.name = "Custom Symbol";
			ChangeMaterialSymbol(newMaterialCreated, symbol);
			for (int j = 0; j < symbolMeshes.Length; j++) {
				symbolMeshes[j].enabled = true;
				symbolMeshes[j].material = newMaterialCreated;
			}
		}
	}
	
	public void UpdateSymbol(Mesh mesh) {
	}
	
	private void ChangeMaterialSymbol(Material mat, MultiTeleport.TeleportSymbol symbol) {
		// Offsets are cell corners: columns step by 0.25 from left to right, and rows start at y =
		// 0.75 and drop by 0.25 for each group of four symbols. Pentagon, the sixth symbol, is
		// column 1 of row 1, giving (0.25, 0.5). A value not listed keeps (0, 0).
		Vector2 offset = Vector2.zero;
		switch(symbol) {
		case MultiTeleport.TeleportSymbol.Circle:
			offset = new Vector2(0, .75f);
			break;
		case MultiTeleport.TeleportSymbol.Square:
			offset = new Vector2(.25f, .75f);
			break;
		case MultiTeleport.TeleportSymbol.Rhomb:
			offset = new Vector2(.5f, .75f);
			break;
		case MultiTeleport.TeleportSymbol.TriStar:
			offset = new Vector2(.75f, .75f);
			break;
		case MultiTeleport.TeleportSymbol.Triangle:
			offset = new Vector2(0, .5f);
			break;
		case MultiTeleport.TeleportSymbol.Pentagon:
			offset = new Vector2(.25f, .5f);
			break;
		case MultiTeleport.TeleportSymbol.PentaStar:
			offset = new Vector2(.5f, .5f);
			break;
		case MultiTeleport.TeleportSymbol.TetraStar:
			offset = new Vector2(.75f, .5f);
			break;
		case MultiTeleport.TeleportSymbol.TwoLines:
			offset = new Vector2(0, .25f);
			break;
		case MultiTeleport.TeleportSymbol.HollowCircle:
			offset = new Vector2(.25f, .25f);
			break;
		case MultiTeleport.TeleportSymbol.HollowSquare:
			offset = new Vector2(.5f, .25f);
			break;
		case MultiTeleport.TeleportSymbol.OctoStar:
			offset = new Vector2(.75f, .25f);
			break;
		case MultiTeleport.TeleportSymbol.HollowTriangle:
			offset = new Vector2(0, 0);
			break;
		case MultiTeleport.TeleportSymbol.HollowPentagon:
			offset = new Vector2(.25f, 0);
			break;
		case MultiTeleport.TeleportSymbol.ThreeLines:
			offset = new Vector2(.5f, 0);
			break;
		case MultiTeleport.TeleportSymbol.HollowStar:
			offset = new Vector2(.75f, 0);
			break;
		}
		// A scale of 0.25 on both axes shows a single cell, and the same crop goes to _SelfIlumn
		// so both textures show the same symbol.
		mat.SetTextureOffset("_MainTex", offset);
		mat.SetTextureScale("_MainTex", new Vector2(.25f, .25f));

		mat.SetTextureOffset("_SelfIlumn", offset);
		mat.SetTextureScale("_SelfIlumn", new Vector2(.25f, .25f));
	}
}
