/*
 * Ticks this object about one local axis like a clock hand: it turns at rotationSpeed until more
 * than stepAngle degrees are covered, then pauses stopTime seconds and starts the next step.
 */
using UnityEngine;

public class clockWorkRotator : MonoBehaviour {

	public enum RotationAxis 
	{
			XAxis,
			YAxis,
			ZAxis
	};

	public RotationAxis rotationAxis;
	
	public float rotationSpeed;
	public float stepAngle;
	public float stopTime;
	
	private float angle;
	private float timeStopped;
	private bool stopped;
	private Transform trans;
	
	// Use this for initialization
	void Start () {
		trans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!stopped){
			float step = rotationSpeed * Time.deltaTime;
			// Counts absolute degrees so a negative speed still ends steps; the frame that crosses
			// stepAngle still applies its full turn.
			angle += Mathf.Abs(step);
			if (Mathf.Abs(angle) > Mathf.Abs(stepAngle))
			{
				stopped = true;
				timeStopped = 0;
			}
			switch(rotationAxis){
			case RotationAxis.XAxis:trans.Rotate(new Vector3(step, 0, 0), Space.Self);break;
			case RotationAxis.YAxis:trans.Rotate(new Vector3(0, step, 0), Space.Self);break;
			case RotationAxis.ZAxis:trans.Rotate(new Vector3(0, 0, step), Space.Self);break;
			}
		}else{
			timeStopped += Time.deltaTime;
			if(timeStopped > stopTime){
				stopped = false;
				timeStopped = 0;
				angle = 0;
			}
		}
		
	}
}
