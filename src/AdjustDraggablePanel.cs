/*
 * Snaps a draggable panel's content to whole-unit local positions once it has settled. A coroutine
 * polls every quarter second. When the primary mouse button is up, no SpringPanel on this object
 * is enabled and momentum is near zero, it rounds the transform's position and the panel's clip
 * range together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Norvitia;

public class AdjustDraggablePanel : MonoBehaviour
{
    public UIDraggablePanel TheDraggablePanel;
    public UIPanel ThePanel;
    public Transform TheGameObjectTransform;

    private SpringPanel TheSpringPanel;
    private bool disabledObject;

    private void OnEnable()
    {
        if (disabledObject)
        {
            StartUpdater();
        }
    }
    
    /// <summary>
    /// Deactivation stops this object's coroutines, so the flag lets OnEnable restart the poll. On
    /// the first enable the flag is still false, and Start launches the poll instead.
    /// </summary>
    private void OnDisable()
    {
        disabledObject = true;
    }
	
    // Use this for initialization
	void Start ()
    {
        StartUpdater();
	}

    private void StartUpdater()
    {
        StartCoroutine(ThreadUpdate());
    }

    private IEnumerator ThreadUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            if (TheDraggablePanel != null && TheGameObjectTransform != null)
            {
                if (!Input.GetMouseButton(0))
                {
                    if (TheSpringPanel == null)
                    {
                        TheSpringPanel = GetComponent<SpringPanel>();
                    }
                    if (TheSpringPanel == null || (TheSpringPanel != null && TheSpringPanel.enabled == false))
                    {
                        if (TheDraggablePanel.currentMomentum.magnitude < 0.0001f)
                        {
                            Vector3 newPos = kTools.sp.RoundToIntVector3(TheGameObjectTransform.localPosition);
                            // The clip range is rounded only when the position actually moved,
                            // which keeps the two in step.
                            if (newPos != TheGameObjectTransform.localPosition)
                            {
                                TheGameObjectTransform.localPosition = newPos;
                                ThePanel.clipRange = kTools.sp.RoundToIntVector4(ThePanel.clipRange);
                            }
                        }
                    }
                }
            }
        }
    }
}
