/*
 * Runs a bomb NPC's countdown. initInfo stores the owner and the start time and draws two digits.
 * Update starts doTimer once, the first time the player comes within 3 units horizontally. doTimer
 * ticks down once per second while the game is playing, then spawns the blast effect. DestroyEvent
 * then zeroes the player's health and energy if the player is still within range, and kills the
 * NPC.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BombTimer : MonoBehaviour {

	public SpriteRenderer[] times;
	public Sprite[] timeSprites;
	private int timeLeft;
	private NpcController npcController;

	/// <summary>
	/// Set when the countdown starts, so Update starts doTimer only once.
	/// </summary>
	private bool trigger;

	public void initInfo(int time,NpcController npcController)
	{
		this.npcController = npcController;
		timeLeft = time;
		trigger = false;
		setBombTime ();
	}

	void setBombTime()
	{
		// Two digits with a leading zero: 7 shows 0 and 7, and 25 shows 2 and 5.
		if (timeLeft < 10) {
			times [0].sprite = timeSprites [0];
			times [1].sprite = timeSprites [timeLeft];
		} else {
			times [0].sprite = timeSprites [timeLeft / 10];
			times [1].sprite = timeSprites [timeLeft % 10];
		}	
	}
	void Update () {

		if (AngleManager.anglePosition.x <= transform.position.x + 3) {
			if(AngleManager.anglePosition.x >= transform.position.x - 3){

				if (!trigger) {

					trigger = true;
					StartCoroutine (doTimer ());
} } }
	}

	public IEnumerator doTimer()
	{
		while(timeLeft > 0){	
			// The one-second wait still runs when the game is not Playing, so those seconds are
			// not counted.
			if (GameSceneManager.gameState.Equals (GameState.Playing)) {
				timeLeft--;
				setBombTime ();	
			}
			yield return new WaitForSeconds (1);			
		}

		GameObject bombEffect = Instantiate (Resources.Load<GameObject> ("Prefab/Pool/npc_bomb"), Vector3.zero, Quaternion.identity);
		// The effect is parented to the bomb and placed 1.5 units below it.
		bombEffect.transform.parent = transform;
		bombEffect.transform.position = new Vector3 (transform.position.x,transform.position.y-1.5f,0);
		bombEffect.transform.localScale = new Vector3 (1, 1, 1);
	
		StartCoroutine (DestroyEvent ());
	}

	IEnumerator DestroyEvent()
	{
		yield return new WaitForSeconds (1);
		// The blast range of ±5.68 units is wider than the 3-unit trigger range, and only
		// horizontal distance counts.
		if (AngleManager.anglePosition.x <= transform.position.x + 5.68f) {
			if(AngleManager.anglePosition.x >= transform.position.x - 5.68f){
				Singleton<GameSceneManager>.Instance.angleManager.health = 0;
				Singleton<GameSceneManager>.Instance.topManager.setAngleHealth (0);
				Singleton<GameSceneManager>.Instance.topManager.setAngleEnergy (0);
			}	}
		npcController.npcDeath ();	

	}
}
