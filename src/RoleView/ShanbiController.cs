/*
 * A floating sprite effect. Each time the object is enabled, it waits one frame, then over one
 * second rises 1.5 units and fades out along an ease-out-back curve. It then snaps to the final
 * position and zero alpha and returns to the game prefab pool.
 */
using UnityEngine;
using System.Collections;

public class ShanbiController : MonoBehaviour {

	//精灵渲染器的引用
	private SpriteRenderer spriteRenderer;
	// Use this for initialization
	void OnEnable () {
		spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
		StartCoroutine(moveNum());
	}

	IEnumerator moveNum()
	{
		yield return 0;
		float i = 0.0f;
		float time = 1f;
		// With rate = 1/time, i goes from 0 to 1 in time seconds (here one second).
		double rate = 1.0/time;
		Vector3 startPos = this.transform.localPosition;
		while (i < 1.0)
		{
			
			i += (float)(Time.deltaTime * rate);
			
			
			transform.localPosition = Vector3.Lerp(startPos, startPos + new Vector3(0 , 1.5f , 0), Tween.easeOutBack(0,1,i));
			
			spriteRenderer.color = Color.Lerp(new Color(1,1,1,1), new Color(1,1,1,0), Tween.easeOutBack(0,1,i));
			
			yield return 0;
		}
		
		transform.localPosition = startPos + new Vector3(0 , 1.5f , 0);
		spriteRenderer.color = new Color(1,1,1,0);
		
		Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
		
	}
}
