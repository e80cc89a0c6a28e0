/*
 * Has no behaviour of its own; RequireComponent makes Unity add a Camera to any GameObject this is
 * attached to.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class SaveCameraView : MonoBehaviour {


}
