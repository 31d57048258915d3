using UnityEngine;



public class SmoothRotation : MonoBehaviour {

	public Transform point1;
	 

	public Transform point2;
	 
	 
	public float speed = 0.1F;
	 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.activeInHierarchy){
			// t is Time.time * speed, so with speed 0.1 the rotation reaches point2 after 10 seconds.
			transform.rotation = Quaternion.Slerp(point1.rotation, point2.rotation, Time.time   * speed);
		}
	}
}
