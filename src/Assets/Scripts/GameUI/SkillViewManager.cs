/*
 * Opens the skill screen in stages. initInfo blocks map input, hides the info layer at zero scale
 * and starts loadResources. loadResources parses the skill descriptions, then spawns the left
 * panel, the right panel and the hidden demo part from the map pool with short waits between them,
 * and finally restores the layer's scale. The panels call back into showLeftSkill, PlayClick and
 * CloseClick, and currentSkillId carries the selected skill from the left panel to the demo.
 */
using UnityEngine;
using System.Collections;

public class SkillViewManager : MonoBehaviour {

	public	GameObject		infoLayer;

	//ui最高层级，用来展示播放演示
	public	GameObject		UIForwardLayer;
	private GameObject		UIForwardPart;

	[HideInInspector]
	public int 				currentSkillId = 200011;
	private	SkillViewManager skillViewManager;
	private SkillLeftPart 	leftScript;
	private SkillRightPart 	rightScript;
	private GameObject		skillLeft;
	private GameObject		skillRight;

	public void initInfo(){
		
		MapManager.canTouch = false;
		Debug.Log ("MapManager.canTouch=" + MapManager.canTouch);
		infoLayer.GetComponent<RectTransform> ().localScale = Vector3.zero;
		StartCoroutine (loadResources ());
	}

	void Update(){
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("MapScene");
		} else if (Input.GetKeyDown (KeyCode.Home)) {
			GamePayImpl.quitRequest ();
		}
	}

	IEnumerator loadResources(){
		
		yield return 0;
		// This has to run before the left panel is initialised, because the panel's description
		// lookup reads the parsed table.
		ReadConfigureInfo.ParserSkillDescInfo ();
		skillViewManager = gameObject.GetComponent<SkillViewManager> ();

		yield return new WaitForSeconds (0.3f);

		Singleton<MapPrefabPoolManager>.Instance.addPool ("SkillLeftPart");
		skillLeft = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("SkillLeftPart").gameObject;
		skillLeft.transform.parent = infoLayer.transform;
		skillLeft.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		skillLeft.GetComponent<RectTransform> ().localPosition = new Vector3 (-216, 1, 0);
		leftScript = skillLeft.GetComponent<SkillLeftPart> ();
		leftScript.initInfo (skillViewManager, currentSkillId);

		yield return new WaitForSeconds (0.3f);

		Singleton<MapPrefabPoolManager>.Instance.addPool ("SkillRightPart");
		skillRight = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("SkillRightPart").gameObject;
		skillRight.transform.parent = infoLayer.transform;
		skillRight.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		skillRight.GetComponent<RectTransform> ().localPosition = new Vector3 (257, 1, 0);
		rightScript = skillRight.GetComponent<SkillRightPart> ();
		// The coroutine is started on this object, so the right panel's setup runs on the manager
		// rather than on the panel.
		StartCoroutine (rightScript.initInfo (skillViewManager));

		yield return 0;

		Singleton<MapPrefabPoolManager>.Instance.addPool ("SkillUIForward");
		UIForwardPart = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("SkillUIForward").gameObject;
		UIForwardPart.transform.parent = UIForwardLayer.transform;
		// The demo part sits on the topmost UI layer at scale 100 and stays inactive until
		// PlayClick.
		UIForwardPart.transform.localPosition = new Vector3 (0, 0, 900);
		UIForwardPart.transform.localScale = new Vector3 (100, 100, 1);
		UIForwardPart.SetActive (false);

		yield return 0;

		infoLayer.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);

	}

	//显示左边的信息
	public void showLeftSkill(int skillId){
		leftScript.showDefaultSkill (skillId);
	}

	//播放点击开启播放界面
	public void PlayClick(){

		UIForwardPart.SetActive (true);
		UIForwardPart.GetComponent<AngelSkillView> ().initInfo (currentSkillId);
	}

	//关闭按钮点击
	public void CloseClick(){
		
		SoundManager.getInstance ().Play (SoundInfo.getMusicName (MusicName.按钮));	//按钮点击音效
		MapManager.canTouch = true;
		// Requires loadResources to have finished, because all three spawned parts are despawned
		// along with this view.
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (skillLeft.transform);
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (skillRight.transform);
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (UIForwardPart.transform);
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (this.transform);
	}

}
