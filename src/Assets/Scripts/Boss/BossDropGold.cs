/*
 * Animates one dropped gold coin and then credits its gold. initInfo resets the scale and starts
 * one of two mirrored coroutines, chosen by faceRight. Each coroutine drifts the coin sideways as
 * it rises, drops it with a bounce, rolls it along the ground, and waits three seconds. It then
 * flies the coin toward a point fixed relative to the camera while shrinking it to half size. At
 * the end it adds 40 to 60 gold to AngleInfo.Angle.Gold, reports the same amount to
 * GameSceneManager and despawns the transform into the GamePrefabPoolManager pool, so initInfo
 * must run after every spawn.
 */
using UnityEngine;
using System.Collections;

public class BossDropGold : MonoBehaviour {

	private float off_x = 0.08f;

	// Update is called once per frame
	void Update () {
		
	}

	public void initInfo(bool faceRight){
		// A pooled instance keeps the half scale left by the fly-in phase, so the scale is reset
		// before each run.
		transform.localScale = new Vector3(1f,1f,1f);
		if(faceRight){
			StartCoroutine(moveRight());
		}else{
			StartCoroutine(moveLeft ());
		}
	}

	/// <summary>
	/// move the left.
	/// </summary>
	/// <returns>The left.</returns>
	IEnumerator moveLeft(){

		// roll is 1 to 9, since the int overload of Random.Range excludes its maximum. The
		// per-frame sideways step is 0.04 × (1 + roll/10), which is 0.044 at roll 1 and 0.076 at
		// roll 9.
		int roll = Random.Range (1, 10);
		float i = 0; 
		float time = 0.8f;

		// rate scales deltaTime so that i reaches 1 after time seconds. With time 0.8 and a limit
		// of 0.4, this rise lasts about 0.32 seconds.
		double rate = 1 / time;
		while (i < 0.4f) {
			i += (float)(Time.deltaTime * rate);
			// Only y is eased, and the Lerp starts from the current position every frame, so the
			// rise toward y 0.5 compounds instead of tracing a fixed curve.
			transform.position = new Vector3(transform.position.x - 0.04f * (1 + roll / 10f),
				Vector3.Lerp (transform.position, new Vector3 (0, 0.5f, 0), Tween.easeOutBack (0, 1, i)).y, 
				transform.position.z);
			yield return 0;
		}

		i = 0;
		time = 1;
		rate = 1 / time;
		// Capturing the start position here makes the fall follow one eased path from the peak
		// down to y -2.5 over one second.
		Vector3 startPosition = transform.position;
		while (i < 1) {
			i += (float)(Time.deltaTime * rate);
			transform.position = new Vector3(transform.position.x - 0.04f * (1 + roll / 10f),
				Vector3.Lerp (startPosition, new Vector3 (0, -2.5f, 0), Tween.easeOutBounceStyle1 (0, 1, i)).y, 
				transform.position.z);
			yield return 0;
		}

		i = 0;
		time = 1;
		rate = 1 / time;
		while (i < 1f) {
			i += (float)(Time.deltaTime * rate);
			// Spinning the coin +5 degrees per frame while it slides left gives the rolling look;
			// moveRight spins the other way.
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z + 5);
			transform.position = new Vector3 (transform.position.x - 0.02f, transform.position.y, transform.position.z);
			yield return 0;
		}

		yield return new WaitForSeconds (3f);
		i = 0;
		time = 1;
		rate = 1 / time;
		startPosition = transform.position;
		while (i < 0.6f) {
			i += (float)(Time.deltaTime * rate);
			// The target is 3.44 to the right of the camera's x at y 2.93. It is recomputed every
			// frame, so it follows a moving camera.
			transform.position = Vector3.Lerp (startPosition, new Vector3(3.44f + Singleton<GameSceneManager>.Instance.camTransform.position.x, 2.93f, startPosition.z), Tween.easeOutBack(0,1,i));
			transform.localScale = Vector3.Lerp(new Vector3 (1, 1, 1), new Vector3 (0.5f, 0.5f, 1), Tween.easeOutBack (0, 1, i));
			yield return 0;
		}
		// The loop stops at i 0.6, before the easing finishes, so the position is snapped to the
		// target here.
		transform.position = new Vector3(3.44f + Singleton<GameSceneManager>.Instance.camTransform.position.x, 2.93f, startPosition.z);
		yield return 0;
		// The reward is 40 to 60 inclusive, because the int upper bound of 61 is excluded.
		roll = Random.Range (40, 61);
		AngleInfo.Angle.Gold += roll;
		Singleton<GameSceneManager>.Instance.UpdateGetGold (roll);
		Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn (transform);
	}


	/// <summary>
	/// move the right.
	/// </summary>
	/// <returns>The right.</returns>
	IEnumerator moveRight(){

		int roll = Random.Range (1, 10);
		float i = 0; 
		float time = 0.8f;

		double rate = 1 / time;
		// This mirrors moveLeft, except that the rise and the fly-in both stop at i 0.5 instead of
		// 0.4 and 0.6.
		while (i < 0.5f) {
			i += (float)(Time.deltaTime * rate);
			transform.position = new Vector3(transform.position.x + 0.04f * (1 + roll / 10f),
				Vector3.Lerp (transform.position, new Vector3 (0, 0.5f, 0), Tween.easeOutBack (0, 1, i)).y, 
				transform.position.z);
			yield return 0;
		}

		i = 0;
		time = 1;
		rate = 1 / time;
		Vector3 startPosition = transform.position;
		while (i < 1) {
			i += (float)(Time.deltaTime * rate);
			transform.position = new Vector3(transform.position.x + 0.04f * (1 + roll / 10f),
				Vector3.Lerp (startPosition, new Vector3 (0, -2.5f, 0), Tween.easeOutBounceStyle1 (0, 1, i)).y, 
				transform.position.z);
			yield return 0;
		}

		i = 0;
		time = 1;
		rate = 1 / time;
		while (i < 1f) {
			i += (float)(Time.deltaTime * rate);
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z - 5);
			transform.position = new Vector3 (transform.position.x + 0.02f, transform.position.y, transform.position.z);
			yield return 0;
		}

		yield return new WaitForSeconds (3f);
		i = 0;
		time = 1;
		rate = 1 / time;
		startPosition = transform.position;
		while (i < 0.5f) {
			i += (float)(Time.deltaTime * rate);
			transform.position = Vector3.Lerp (startPosition, new Vector3(3.44f + Singleton<GameSceneManager>.Instance.camTransform.position.x, 2.93f, startPosition.z), Tween.easeOutBack(0,1,i));
			transform.localScale = Vector3.Lerp(new Vector3 (1, 1, 1), new Vector3 (0.5f, 0.5f, 1), Tween.easeOutBack (0, 1, i));
			yield return 0;
		}
		transform.position = new Vector3(3.44f + Singleton<GameSceneManager>.Instance.camTransform.position.x, 2.93f, startPosition.z);
		// Unlike moveLeft, no frame passes between the snap and the reward.
		roll = Random.Range (40, 61);
		AngleInfo.Angle.Gold += roll;
		Singleton<GameSceneManager>.Instance.UpdateGetGold (roll);
		Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn (transform);
	}
}
