using UnityEngine;

/// <summary>
/// The trailers a truck, or a city's job trailer, can carry, one per trailer type.
/// </summary>
public class TrailerManager : MonoBehaviour
{
    public GameObject[] PlayerLoader;
    public int CurrentTrailer;
    private Vector3 HitchPosition;
    private Quaternion HitchRotation;

    /// <summary>
    /// Shows trailer num only and keeps where it hitched.
    /// </summary>
    public void GetTrailer(int num)
    {
        CurrentTrailer = num;
        for (int i = 0; i < PlayerLoader.Length; i++) PlayerLoader[i].SetActive(i == num);
        HitchPosition = PlayerLoader[num].transform.position;
        HitchRotation = PlayerLoader[num].transform.rotation;
    }

    public void TrailerOn()
    {
        PlayerLoader[CurrentTrailer].SetActive(true);
    }

    public void TrailerOff()
    {
        PlayerLoader[CurrentTrailer].SetActive(false);
    }

    public void ResetTrailerTransform()
    {
        PlayerLoader[CurrentTrailer].transform.position = HitchPosition;
        PlayerLoader[CurrentTrailer].transform.rotation = HitchRotation;
    }
}
