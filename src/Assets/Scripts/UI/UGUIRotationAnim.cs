/*
 * Turns this UI element by rotation degrees about Z every 0.15 seconds, forever, in jumps rather
 * than a smooth spin.
 */
using UnityEngine;
using System.Collections;

public class UGuiRotationAnim : MonoBehaviour {
	public float rotation=50f;
	// Use this for initialization
	void Start () {
		StartCoroutine (rotationAnim ());
	}
	
	IEnumerator rotationAnim () {

		RectTransform rectTransform = gameObject.GetComponent<RectTransform>();

		while(true)
		{
			rectTransform.localEulerAngles+=new Vector3(0f,0f,rotation);
			yield return new WaitForSeconds(0.15f);
		}

	}
}
