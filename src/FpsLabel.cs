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
        // Divides by timeScale-scaled time, so slow motion does not lower the reading.
        accum += Time.timeScale / Time.deltaTime;
        frames++;
    }

    IEnumerator FPS()
    {
        for (;;)
        {
            // On the first pass frames can be 0, which gives NaN in float division.
            float fps = accum / frames;
			theFrameRate = fps;
			
			sFPS = fps.ToString ( "f" + Mathf.Clamp(nbDecimal, 0, 10));

            accum = 0f;
            frames = 0;
            yield return new WaitForSeconds(frequency);
        }
    }
}
