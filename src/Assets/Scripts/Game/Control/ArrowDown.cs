/*
 * Bobs the object forever: it slides 0.5 units down, then back up, at 0.005 per frame (100 frames
 * each way), then starts the same coroutine again.
 */
using UnityEngine;
using System.Collections;

public class ArrowDown : MonoBehaviour {


	void Start () {
		
		StartCoroutine (doMove ());
	}

	IEnumerator doMove()
	{
		Vector3 temp = gameObject.transform.localPosition;
		while (gameObject.transform.localPosition.y > temp.y - 0.5f)
		{

			gameObject.transform.localPosition -= new Vector3 (0, 0.005f, 0);
			yield return  0;
		}
		// Snapping to the exact offset stops rounding drift from building up over repeated cycles.
		gameObject.transform.localPosition = temp + new Vector3 (0,-0.5f,0);
		temp = gameObject.transform.localPosition;

		while (gameObject.transform.localPosition.y < temp.y+0.5f)
		{
			gameObject.transform.localPosition += new Vector3 (0, 0.005f, 0);
			yield return  0;
		}
		gameObject.transform.localPosition = temp +new Vector3 (0,0.5f,0);
		StartCoroutine (doMove ());
	}
}
