/*
 * Every frame, in edit mode as well, sets each blade's local rotation to its stored base Euler
 * angles plus one shared offset per axis, so changing an offset turns all blades together.
 */
using UnityEngine;
[ExecuteInEditMode()]
[AddComponentMenu("Six Sides of the World/Maigo/Diafragma Animator")]
public class MaigoDiafragma : MonoBehaviour {
	public DiafragmaBlade[] Blades;
	public float XOffset;
	public float YOffset;
	public float ZOffset;
	void Update () {
		if(Blades == null){
			return;
		}
		for(int i = 0; i < Blades.Length; i++){
			Vector3 bladeAngles = Vector3.zero;
			bladeAngles.x =  Blades[i].initialX + XOffset;
			bladeAngles.y =  Blades[i].initialY + YOffset;
			bladeAngles.z =  Blades[i].initialZ + ZOffset;
			Blades[i].Blade.localRotation = Quaternion.Euler(bladeAngles);
		}
	}
}
/// <summary>
/// Serializable, so each blade's transform and base angles can be edited as array entries in the
/// inspector.
/// </summary>
[System.Serializable]
public class DiafragmaBlade{
	public Transform Blade;
	public float initialX;
	public float initialY;
	public float initialZ;
}
