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
			// t is Time.deltaTime * speed, about 0.0017 at 60 fps with speed 0.1, measured from
			// point1 every frame.
			transform.rotation = Quaternion.Slerp(point1.rotation, point2.rotation, Time.deltaTime   * speed);
		}
	}
}
