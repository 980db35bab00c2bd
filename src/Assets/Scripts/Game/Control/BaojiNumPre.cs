/*
 * Shows a pooled pop-up number that animates and then returns itself to the pool. drawNum resets
 * scale, colour and position, picks digit sprites for a value below 100000, and starts moveNum.
 * moveNum grows the number from zero to 1.2 scale in 0.7 s and settles it to 1 in 0.3 s. It then
 * lifts it 1.5 units while fading it out over 1.5 s, and despawns it through
 * GamePrefabPoolManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaojiNumPre : MonoBehaviour {

	/// <summary>
	/// Digit slots, most significant first. Slot 0 is never hidden here; slots 1–4 are switched on
	/// only when the number has that many digits.
	/// </summary>
	public SpriteRenderer[] numObjects;
	SpriteRenderer spriteRenderer;


	IEnumerator moveNum()
	{
		// temp is progress from 0 to 1. Adding deltaTime / dur each frame makes each phase last
		// about dur seconds at any frame rate.
		float temp = 0f;
		float dur = 0.7f;
		double rate = 1 / dur;

		while (temp < 1)
		{
			temp = temp + (float)(Time.deltaTime * rate);
			transform.localScale = Vector3.Lerp (Vector3.zero,new Vector3(1.2f,1.2f,1),Tween.easeOutBounceStyle1 (0, 1, temp));
			yield return 0;
		}

		// The loop ends on the frame temp passes 1, so each phase snaps to its exact end value.
		transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
		temp = 0f;
		dur = 0.3f;
		rate = 1 / dur;
		while (temp < 1)
		{
			temp = temp + (float)(Time.deltaTime * rate);
			transform.localScale = Vector3.Lerp (new Vector3(1.2f,1.2f,1),new Vector3(1,1,1),Tween.easeOutBounceStyle1 (0, 1, temp));
			yield return 0;
		}
		transform.localScale = new Vector3 (1f, 1f, 1f);

		temp = 0f;
		dur = 1.5f;
		rate = 1 / dur;

		// The rise starts from wherever drawNum placed the object, so startPositionY sets the
		// bottom of the rise.
		Vector3 startPosition = transform.localPosition;
		while (temp < 1)
		{
			temp = temp + (float)(Time.deltaTime * rate);
			transform.localPosition = Vector3.Lerp (startPosition,startPosition + new Vector3(0,1.5f,0),Tween.easeOutBack(0,1, temp));
			// The background sprite and all five digit slots share one colour, so they fade as
			// one.
			spriteRenderer.color = numObjects [0].color = numObjects [4].color = numObjects [3].color = numObjects [2].color = numObjects [1].color = Color.Lerp (new Color (1, 1, 1, 1), new Color (1, 1, 1, 0), Tween.easeOutBack (0, 1, temp));
			yield return 0;
		}

		transform.localPosition = startPosition + new Vector3(0,1.5f,0);

		spriteRenderer.color = numObjects [0].color = numObjects [4].color = numObjects [3].color = numObjects [2].color = numObjects [1].color = new Color (1, 1, 1, 0);
		// The object is despawned rather than destroyed, so drawNum has to reset scale, colour and
		// position on each reuse.
		Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn (transform);


	}

	public void drawNum(int num,float startPositionY,Sprite[] sprites)
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		// Scale starts at zero so the number is hidden until moveNum's first frame grows it.
		transform.localScale = Vector3.zero;
		transform.localPosition = new Vector3 (transform.localPosition.x, startPositionY, transform.localPosition.z);
		spriteRenderer.color = numObjects[0].color = numObjects[4].color = numObjects[3].color = numObjects[2].color = numObjects[1].color = new Color(1, 1, 1, 1);
		// The digit count picks the branch. For example, 347 goes to the num < 1000 branch: 347 /
		// 100 = 3, (347 % 100) / 10 = 4, and 347 % 10 = 7.
		if (num < 10)
		{
			numObjects [1].gameObject.SetActive (false);
			numObjects [2].gameObject.SetActive (false);
			numObjects [3].gameObject.SetActive (false);
			numObjects [4].gameObject.SetActive (false);
			numObjects [0].sprite = sprites [num];

		}
		else 	if (num < 100)
		{
			numObjects [1].gameObject.SetActive (true);
			numObjects [2].gameObject.SetActive (false);
			numObjects [3].gameObject.SetActive (false);
			numObjects [4].gameObject.SetActive (false);

			numObjects [0].sprite = sprites [num / 10];
			numObjects [1].sprite = sprites [num % 10];

		}
		else 	if (num < 1000)
		{
			numObjects [1].gameObject.SetActive (true);
			numObjects [2].gameObject.SetActive (true);
			numObjects [3].gameObject.SetActive (false);
			numObjects [4].gameObject.SetActive (false);
			numObjects [0].sprite = sprites [num / 100];
			numObjects [1].sprite = sprites [(num % 100) / 10];
			numObjects [2].sprite = sprites [(num % 100) % 10];

		}
		else 	if (num < 10000)
		{
			numObjects [1].gameObject.SetActive (true);
			numObjects [2].gameObject.SetActive (true);
			numObjects [3].gameObject.SetActive (true);
			numObjects [4].gameObject.SetActive (false);
			numObjects [0].sprite = sprites [num / 1000];
			numObjects [1].sprite = sprites [(num % 1000) / 100];
			numObjects [2].sprite = sprites [(num % 1000) % 100 / 10];
			numObjects [3].sprite = sprites [(num % 1000) % 100 % 10];

		}
		else 	if (num < 100000)
		{
			numObjects [1].gameObject.SetActive (true);
			numObjects [2].gameObject.SetActive (true);
			numObjects [3].gameObject.SetActive (true);
			numObjects [4].gameObject.SetActive (true);
			numObjects [0].sprite = sprites [num / 10000];
			numObjects [1].sprite = sprites [(num % 10000) / 1000];
			numObjects [2].sprite = sprites [(num % 10000) % 1000 / 100];
			numObjects [3].sprite = sprites [(num % 10000) % 1000 % 100 / 10];
			numObjects [4].sprite = sprites [(num % 10000) % 1000 % 100 % 10];
		}

		StartCoroutine (moveNum ());
	}
}
