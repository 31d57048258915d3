/*
 * Drives the sliding-door script by hand: trigger messages go to the doorway through SendMessage,
 * and each door's x is read after a set number of frames. An untagged car leaves the doors at
 * their closed markers. The mainTruck-tagged truck slides them toward the open markers at
 * DoorSpeed, and its exit slides them back.
 */
using UnityEngine;
using Xunit;

public class AutoDoorTests : Scene
{
    [Fact]
    public void ATruckOpensTheDoorAndLeavingClosesIt()
    {
        GameObject doorway = Make("Door");
        doorway.AddComponent<BoxCollider>();
        var door = doorway.AddComponent<AutoDoor>();
        door.DoorSpeed = 2;
        door.LeftDoor = Make("Left", new Vector3(-1, 0, 0)); door.LeftDoorPos = Make("LeftClosed", new Vector3(-1, 0, 0));
        door.LeftDoorOpen = Make("LeftOpen", new Vector3(-5, 0, 0));
        door.RightDoor = Make("Right", new Vector3(1, 0, 0)); door.RightDoorPos = Make("RightClosed", new Vector3(1, 0, 0));
        door.RightDoorOpen = Make("RightOpen", new Vector3(5, 0, 0));
        GameObject truck = Make("Truck"); truck.tag = "mainTruck";
        GameObject car = Make("Car"); car.tag = "Untagged";
        // One frame first, so the door's start-up runs before any message.
        Frames(1);

        doorway.SendMessage("OnTriggerEnter", car.AddComponent<BoxCollider>());
        Frames(50);
        Assert.Equal(-1, door.LeftDoor.transform.position.x, 3);

        doorway.SendMessage("OnTriggerEnter", truck.AddComponent<BoxCollider>());
        Frames(50);
        // 2 units a second for about a second, never past the open marker.
        Assert.InRange(door.LeftDoor.transform.position.x, -3.1f, -2.9f);
        Assert.InRange(door.RightDoor.transform.position.x, 2.9f, 3.1f);
        Frames(100);
        Assert.Equal(-5, door.LeftDoor.transform.position.x, 3);

        // GetComponent<Collider> finds the BoxCollider added on entry, so the exit names the same
        // collider.
        doorway.SendMessage("OnTriggerExit", truck.GetComponent<Collider>());
        Frames(50);
        Assert.InRange(door.LeftDoor.transform.position.x, -3.1f, -2.9f);
        Frames(100);
        Assert.Equal(1, door.RightDoor.transform.position.x, 3);
    }
}
