/*
 * Slides two door objects between closed and open marker positions while an object tagged
 * mainTruck is inside the trigger. The trigger callbacks set DoorOn and take one step each.
 * LateUpdate then steps both doors toward the open or closed marker every frame, so the doors
 * glide rather than jump.
 */
using UnityEngine;

public class AutoDoor : MonoBehaviour {
	//Public
	public bool DoorOn; // 문을 열고 닫기
	/// <summary>
	/// Distance in units per second. For example, 1 with a 0.02 s frame moves each door 0.02 units
	/// per step, and MoveTowards stops exactly at the marker rather than passing it.
	/// </summary>
	public float DoorSpeed = 1;
	public GameObject LeftDoor;
	public GameObject LeftDoorOpen;
	public GameObject RightDoor;
	public GameObject RightDoorOpen;
	public GameObject LeftDoorPos;
	public GameObject RightDoorPos;

	//PRIVATE
	private bool DoorActive;

	void OnEnable(){
		DoorActive = false;
	}

	//Only Detects the player
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "mainTruck") {
			DoorActive = true;
			DoorOn = true;
			//OPEN DOOR
			LeftDoor.transform.position = Vector3.MoveTowards (LeftDoor.transform.position, LeftDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
			RightDoor.transform.position = Vector3.MoveTowards (RightDoor.transform.position, RightDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
		}
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "mainTruck") {
			DoorOn=false;
			//CLOSE DOOR
			LeftDoor.transform.position = Vector3.MoveTowards (LeftDoor.transform.position, LeftDoorPos.transform.position, DoorSpeed * Time.deltaTime);
			RightDoor.transform.position = Vector3.MoveTowards (RightDoor.transform.position, RightDoorPos.transform.position, DoorSpeed * Time.deltaTime);
		}
		// Runs for every collider that leaves, truck or not.
		DoorActive = false;
	}
	void LateUpdate() {
		//Door Activation
		//OPEN DOOR
		if(DoorOn){
			LeftDoor.transform.position = Vector3.MoveTowards (LeftDoor.transform.position, LeftDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
			RightDoor.transform.position = Vector3.MoveTowards (RightDoor.transform.position, RightDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
		}else{
			//CLOSE DOOR
			LeftDoor.transform.position = Vector3.MoveTowards (LeftDoor.transform.position, LeftDoorPos.transform.position, DoorSpeed * Time.deltaTime);
			RightDoor.transform.position = Vector3.MoveTowards (RightDoor.transform.position, RightDoorPos.transform.position, DoorSpeed * Time.deltaTime);
		}
	}
}
