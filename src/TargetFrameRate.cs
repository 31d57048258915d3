using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class TargetFrameRate : MonoBehaviour
{

    public static TargetFrameRate instance;
    public string TargetFRate;

    public Text FrameText;
    public int FrameRate;

    float accum = 0.0f; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval

    public bool ActiveFPS = true;
    public int nbDecimal = 1;
    public float frequency = 0.5F;
    public float Upfrequency = 0.1f;
    public float Fixedfrequency = 0.4f;
    public float updateInterval = 0.5F;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        timeleft = updateInterval;
        StartCoroutine(FPS());
    }
    IEnumerator StarPlay()
    {
        while (ActiveFPS == true)
        {
            yield return new WaitForSeconds(1f);
            Application.targetFrameRate = FrameRate;
            TargetFRate = Application.targetFrameRate.ToString();
            FrameText.text = TargetFRate;
        }
    }
    /// <summary>
    /// Every frequency seconds this shows the mean rate since the last readout: green at 30 or
    /// above, red above 10, yellow otherwise.
    /// </summary>
    IEnumerator FPS()
    {
        for (;;)
        {
            // Display the FPS and wait for a sec
            float fps = accum / frames;
            // For example, 30 samples of 60 give 1800 / 30 = 60. nbDecimal is clamped to 0..10, so
            // 1 gives the format "f1".
            FrameText.text = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10));
            // Show Red indicator if FPS is low
            FrameText.color = fps >= 30 ? Color.green : ((fps > 10) ? Color.red : Color.yellow);
            // The counters reset after each readout, so each one covers only the last interval.
            accum = 0.0f;
            frames = 0;
            yield return new WaitForSeconds(frequency);

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Adds the instantaneous rate scaled by timeScale; at 60 fps and timeScale 1, each frame
        // adds 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
    }
}
