/*
 * On each fixed step, builds one quaternion per axis from half of each angle field and sets
 * localRotation to qx*qy*qz, which keeps this object at one fixed orientation.
 */
using UnityEngine;

public class T : MonoBehaviour {
	
	private float angleX = 87f;
	private float angleY = 332f;
	private float angleZ = 195f;
	Quaternion qx = new Quaternion();
	Quaternion qy = new Quaternion();
	Quaternion qz = new Quaternion();
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		qx.x=Mathf.Sin(angleX/2);
		qx.y=0;
		qx.z=0;
		qx.w=Mathf.Cos(angleX/2);
		
		qy.x=0;
		qy.y=Mathf.Sin(angleY/2);
		qy.z=0;
		qy.w=Mathf.Cos(angleY/2);
		qz.x=0;
		qz.y=0;
		qz.z=Mathf.Sin(angleZ/2);
		qz.w=Mathf.Cos(angleZ/2);
		transform.localRotation=qx*qy*qz;
	
	
	}
}
