/*
 * Revive prompt with a five-second countdown. initInfo sets the price from the revive count,
 * Update turns the dial and fails the game at timeout, and the button pays diamonds to revive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveTip : MonoBehaviour
{
	public GameObject timePin;
	public Image moneyNum;
	public Sprite[] numSprites;
	public GameObject free;
	public GameObject moneyPart;

	int times;
	float time;
	bool onClick = false;

	public void initInfo (int times)
	{
		onClick = false;
		time = 0;
		this.times = times;
		if (times > 0) {
			free.SetActive (false);
			moneyPart.SetActive (true);
			moneyNum.gameObject.SetActive (true);
			// The price sprite is indexed by times - 1, so times 2 shows numSprites[1] and costs 4
			// diamonds.
			moneyNum.sprite = numSprites [times - 1];
		} else {
			free.SetActive (true);
			moneyPart.SetActive (false);
			moneyNum.gameObject.SetActive (false);
		}
	}

	void Update ()
	{
		// While another tip is up, the countdown is held at zero.
		if (MapTopInfo.onTipState) {
			time = 0;
			return;
		}
		time = time + Time.deltaTime;
		// The dial starts at 450° and turns 72° per second, one full turn over the five seconds.
		timePin.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 450 - 72 * time);
		if (time > 5) {
			time = 0;
		    GameSceneManager.gameState = GameState.FailResult;
			Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn (transform);
		}
	}

	public void btnOnClick ()
	{
		if (onClick) {
			return;
		}
		onClick = true;
		// Cost is twice times, so with times 0 any non-negative diamond count passes. On failure
		// onClick is cleared again so the player can retry.
		if (AngleInfo.Angle.Diamonds >= times * 2) {
			AngleInfo.Angle.Diamonds = AngleInfo.Angle.Diamonds - times * 2;
			GameSceneManager.gameState = GameState.Rivive;
			Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn (transform);
		} else {
			GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("GetDropDesc").gameObject;
			obj.transform.parent = transform;
			obj.GetComponent<RectTransform> ().localPosition = Vector3.zero;
			obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			obj.GetComponent<GetDropDesc> ().initInfo ("钻石不足！");
			onClick = false;
		}
	}
}
