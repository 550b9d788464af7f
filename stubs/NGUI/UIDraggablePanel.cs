// Stand-in for NGUI (2.x) UIDraggablePanel: a scroll view. Nothing drags it here, so it has no momentum.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 currentMomentum = Vector3.zero;
}
