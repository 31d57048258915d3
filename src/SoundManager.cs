using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource Horn;
    public AudioSource BGMusic;

    public void PlayHorn()
    {
        // Horn must be set first; SceneBuilder gives every truck one.
        Horn.Play();
    }
}
