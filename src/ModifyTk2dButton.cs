/*
 * Waits one second after start, then resizes the button's box collider in X and Y to
 * NewColliderSize while keeping its Z depth.
 */
using UnityEngine;
using System.Collections;

public class ModifyTk2dButton : MonoBehaviour
{
	public tk2dButton TheButton;
	public Vector2 NewColliderSize;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(ThreadLater());
	}

	IEnumerator ThreadLater()
	{
		yield return new WaitForSeconds(1.0f);
		if (TheButton.collider != null)
		{
			BoxCollider bc = TheButton.collider as BoxCollider;
			bc.size = new Vector3(NewColliderSize.x, NewColliderSize.y, bc.size.z);
		}
	}
}
