using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BombTimer : MonoBehaviour {

	public SpriteRenderer[] times;
	public Sprite[] timeSprites;
	private int totleTime;
	private NpcController npcController;

	private bool trigger;

	public void initInfo(int time,NpcController npcController)
	{
		this.npcController = npcController;
		totleTime = time;
		trigger = false;
		setBombTime ();
	}

	void setBombTime()
	{
		if (totleTime < 10) {
			times [0].sprite = timeSprites [0];
			times [1].sprite = timeSprites [totleTime];
		} else {
			times [0].sprite = timeSprites [totleTime / 10];
			times [1].sprite = timeSprites [totleTime % 10];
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
		while(totleTime > 0){	
			if (GameSceneManager.gameState.Equals (GameState.Playing)) {
				totleTime--;
				setBombTime ();	
			}
			yield return new WaitForSeconds (1);			
		}

		GameObject xiaoguo = Instantiate (Resources.Load<GameObject> ("Prefab/Pool/npc_bomb"), Vector3.zero, Quaternion.identity);
		xiaoguo.transform.parent = transform;
		xiaoguo.transform.position = new Vector3 (transform.position.x,transform.position.y-1.5f,0);
		xiaoguo.transform.localScale = new Vector3 (1, 1, 1);
	
		StartCoroutine (DestroyEvent ());
	}

	IEnumerator DestroyEvent()
	{
		yield return new WaitForSeconds (1);
		if (AngleManager.anglePosition.x <= transform.position.x + 5.68f) {
			if(AngleManager.anglePosition.x >= transform.position.x - 5.68f){
				Singleton<GameSceneManager>.Instance.angleManager.health = 0;
				Singleton<GameSceneManager>.Instance.topManager.setAngleHealth (0);
				Singleton<GameSceneManager>.Instance.topManager.setAngleEnergy (0);
			}	}
		npcController.npcDeath ();	

	}
}
