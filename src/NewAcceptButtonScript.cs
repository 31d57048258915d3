using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The job page's accept button; a chosen job makes it interactable.
/// </summary>
public class NewAcceptButtonScript : MonoBehaviour
{
    public static NewAcceptButtonScript instance;
    public Button ThisButton;

    private void Awake()
    {
        instance = this;
        ThisButton = GetComponent<Button>();
    }
}
