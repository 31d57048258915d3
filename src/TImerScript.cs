using UnityEngine;

public class TImerScript : MonoBehaviour
{
    public static TImerScript instance;
    public bool levelComplete;
    public float minutes;

    private void Awake()
    {
        // Whichever TImerScript wakes last is the one instance names.
        instance = this;
    }
}
