/*
 * Shows a number of up to five digits with pooled sprites, then floats it upward and fades it out
 * before it goes back to the pool. drawNum sets the height, fills the digit slots and starts
 * moveNum, which runs the animation and the despawn.
 */
using UnityEngine;
using System.Collections;

public class HurtNum : MonoBehaviour {

	/// <summary>
	/// Five digit slots, most significant first. The sprites passed to drawNum are indexed by digit
	/// value, 0 to 9.
	/// </summary>
	public SpriteRenderer[] numObjects;

	IEnumerator moveNum(){
		float num = 0;
		float time = 2;
		// Progress per second, so num runs from 0 to 1 over two seconds.
		float v = 1f / time;
		Vector3 startPos = transform.localPosition;
		while(num < 1){
			num = num + Time.deltaTime * v;
			transform.localPosition = Vector3.Lerp(startPos, startPos + new Vector3(0, 1.5f, 0), Tween.easeOutBack(0, 1, num));
			Color c = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), Tween.easeOutBack(0, 1, num));
			numObjects[0].color = numObjects[1].color = numObjects[2].color = numObjects[3].color = numObjects[4].color = c;
			yield return 0;
		}
		// Snaps to the exact end state, because the last frame's step can carry num past 1.
		transform.localPosition = startPos + new Vector3(0, 1.5f, 0);
		numObjects[0].color = numObjects[1].color = numObjects[2].color = numObjects[3].color = numObjects[4].color = new Color(1, 1, 1, 0);
		Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(transform);
	}

	public void drawNum(int num, float startPositionY, Sprite[] sprites){
		transform.position = new Vector3(transform.position.x, startPositionY, transform.position.z);
		// Slot 0 is never switched on or off here. The digit count decides which of slots 1 to 4
		// are active, and each digit comes from division and remainder. For example, 4721 takes
		// the four-digit branch: 4721/1000=4, 721/100=7, 21/10=2 and 1, so slots get 4,7,2,1 and
		// numObjects[4] is hidden.
		if(num < 10){
			numObjects[1].gameObject.SetActive(false);
			numObjects[2].gameObject.SetActive(false);
			numObjects[3].gameObject.SetActive(false);
			numObjects[4].gameObject.SetActive(false);
			if(num >= 0){
				numObjects[0].sprite = sprites[num];
			}
		}else if(num < 100){
			numObjects[1].gameObject.SetActive(true);
			numObjects[2].gameObject.SetActive(false);
			numObjects[3].gameObject.SetActive(false);
			numObjects[4].gameObject.SetActive(false);
			numObjects[0].sprite = sprites[num/10];
			numObjects[1].sprite = sprites[num%10];
		}else if(num < 1000){
			numObjects[1].gameObject.SetActive(true);
			numObjects[2].gameObject.SetActive(true);
			numObjects[3].gameObject.SetActive(false);
			numObjects[4].gameObject.SetActive(false);
			numObjects[0].sprite = sprites[num/100];
			numObjects[1].sprite = sprites[(num%100)/10];
			numObjects[2].sprite = sprites[(num%100)%10];
		}else if(num < 10000){
			numObjects[1].gameObject.SetActive(true);
			numObjects[2].gameObject.SetActive(true);
			numObjects[3].gameObject.SetActive(true);
			numObjects[4].gameObject.SetActive(false);
			numObjects[0].sprite = sprites[num/1000];
			numObjects[1].sprite = sprites[(num%1000)/100];
			numObjects[2].sprite = sprites[((num%1000)%100)/10];
			numObjects[3].sprite = sprites[((num%1000)%100)%10];
		}else if(num < 100000){
			numObjects[1].gameObject.SetActive(true);
			numObjects[2].gameObject.SetActive(true);
			numObjects[3].gameObject.SetActive(true);
			numObjects[4].gameObject.SetActive(true);
			numObjects[0].sprite = sprites[num/10000];
			numObjects[1].sprite = sprites[(num%10000)/1000];
			numObjects[2].sprite = sprites[(num%10000%1000)/100];
			numObjects[3].sprite = sprites[(num%10000%1000%100)/10];
			numObjects[4].sprite = sprites[(num%10000%1000%100%10)];
		}
		StartCoroutine(moveNum());
	}
}
