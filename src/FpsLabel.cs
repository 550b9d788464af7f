using UnityEngine;
using System.Collections;

public class FpsLabel : MonoBehaviour
{
    public tk2dTextMesh TextFps;
	public string sFPS = string.Empty;
	public float theFrameRate;

    private float accum;
    private int frames;
    private float frequency = 0.5f;
    private int nbDecimal = 1;

    void Start()
    {
        StartCoroutine(FPS());
    }

    void Update()
    {
        // Divides by timeScale-scaled time, so slow motion does not lower the reading. A paused
        // frame (time scale 0) is not counted.
        if (Time.timeScale == 0f) return;
        accum += Time.timeScale / Time.deltaTime;
        frames++;
    }

    IEnumerator FPS()
    {
        for (;;)
        {
            // With no frames counted (the first pass, or a pause) the last reading stays.
            float fps = frames > 0 ? accum / frames : theFrameRate;
			theFrameRate = fps;
			
			sFPS = fps.ToString ( "f" + Mathf.Clamp(nbDecimal, 0, 10));
			TextFps.text = sFPS;
			TextFps.Commit();

            accum = 0f;
            frames = 0;
            yield return new WaitForSeconds(frequency);
        }
    }
}
