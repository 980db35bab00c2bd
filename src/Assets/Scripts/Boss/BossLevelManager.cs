/*
 * Builds one boss level marker on the level map. It places a DragonBones boss figure on the
 * pedestal, shows the level number digits, and sets three small steps whose visibility and opening
 * animation depend on how the level compares with the saved OpenLevelId and on whether the last
 * scene was WinScene. initInfo reloads the level config by id, builds the armature through
 * playBehavior and then picks a branch. Update holds the armature stopped until lightAnim sets
 * lightNow. The armature is registered with WorldClock and removed from it in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using DragonBones.Display;
using DragonBones.Factorys;
using DragonBones.Animation;

public class BossLevelManager : MonoBehaviour {
	/// <summary>
	/// Indices 0 to 2 are the progress steps that follow level state; indices 3 to 5 are shown only
	/// for level 1.
	/// </summary>
	public GameObject[] smallSteps;
	public SpriteRenderer dizuo;
	public SpriteRenderer[] levelNums;
	public SpriteRenderer bigStep;
	private NPCPropertyInfo bossPropertyInfo;
	private int levelId;
	public Transform levelNum;

	/// <summary>
	/// Gates the boss animation: Update stops the armature while this is false and restarts it once
	/// lightAnim sets it.
	/// </summary>
	private bool lightNow = false;

	//boss模型
	private DragonBones.Armature armature;
	private GameObject npcObject;
	private UnityFactory boss_factory;

	public void initInfo(Sprite[] nums,LevelInfo levelinfo){
		levelId = levelinfo.Id;
		// The passed LevelInfo supplies only its Id. The monster ids come from the reloaded
		// config, and the first of them is used as the boss.
		levelinfo = ReadConfigureInfo.ReadLevelInfo (levelId);
		bossPropertyInfo = NPCPropertyInfo.getNPCPropertyInfo (levelinfo.MonsterIds [0]);
		boss_factory = GlobalManager.getNpcFactory(bossPropertyInfo.ResPath);

		if (levelinfo.Id.Equals (1)) {
			smallSteps [3].SetActive (true);
			smallSteps [4].SetActive (true);
			smallSteps [5].SetActive (true);
		} else {
			smallSteps [3].SetActive (false);
			smallSteps [4].SetActive (false);
			smallSteps [5].SetActive (false);
		}

		// playBehavior must run after boss_factory and bossPropertyInfo are set, because it builds
		// the armature from them.
		playBehavior ();

		// nums holds two or three digit sprites. A third sprite moves the number group to x -0.051
		// instead of 0.02 and shows the third digit.
		levelNums [0].sprite = nums [0];
		levelNums [1].sprite = nums [1];

		if (nums.Length > 2) {
			levelNum.localPosition = new Vector3 (-0.051f, 0.195f, -1);
			levelNums [2].gameObject.SetActive (true);
			levelNums [2].sprite = nums [2];
		} else {
			levelNum.localPosition = new Vector3 (0.02f, 0.195f, -1);
			levelNums [2].gameObject.SetActive (false);
		}

		//当前关卡大于开放关卡
		if (levelId > PlayerPrefs.GetInt ("OpenLevelId")) {
			// Levels beyond the open one hide their steps. The open level lights up. The level
			// just before it shows its steps, animating them only when returning from WinScene.
			// Older levels leave the steps as they are.
			for(int i = 0; i < 3; i++){
				smallSteps [i].SetActive (false);
			}
		} 
		//本关是当前应进入的关卡
		else if (levelId == PlayerPrefs.GetInt ("OpenLevelId")) {
			for(int i = 0; i < 3; i++){
				smallSteps [i].SetActive (false);
			}
			//通关动画，
			StartCoroutine (lightAnim ());
		} 
		//本关是阶梯动画展示的关卡
		else if(levelId == PlayerPrefs.GetInt ("OpenLevelId") - 1){
			if (PlayerPrefs.GetString ("LastScene") != "WinScene") {
				for(int i = 0; i < 3; i++){
					smallSteps [i].SetActive (true);
				}
			} else {
				for(int i = 0; i < 3; i++){
					smallSteps [i].SetActive (false);
				}
				StartCoroutine (passAnim());
			}
		}
	}

	/// <summary>
	/// 过关动画: 底座上的过关特效, 再依次打开三个小台阶
	/// </summary>
	/// <returns>The animation.</returns>
	IEnumerator passAnim(){

		// The waits are 0.5 s before the pass effect, then 0.6 s and 0.4 s and 0.4 s, so all three
		// steps are open about 1.9 s after the start.
		yield return new WaitForSeconds (0.5f);
		GameObject guoguan = Instantiate (Resources.Load <GameObject>("Prefab/guoguan"),Vector3.zero,Quaternion.identity);
		guoguan.transform.parent = dizuo.transform;
		guoguan.transform.localPosition = new Vector3 (0, 0, -1);

		yield return new WaitForSeconds (0.6f);
		smallSteps [0].SetActive (true);
		GameObject stepAnim0 = Instantiate (Resources.Load <GameObject>("Prefab/openSmallStep"),Vector3.zero,Quaternion.identity);
		stepAnim0.transform.parent = smallSteps [0].transform;
		stepAnim0.transform.localPosition = Vector3.zero;

		yield return new WaitForSeconds (0.4f);
		smallSteps [1].SetActive (true);
		GameObject stepAnim1 = Instantiate (Resources.Load <GameObject>("Prefab/openSmallStep"),Vector3.zero,Quaternion.identity);
		stepAnim1.transform.parent = smallSteps [1].transform;
		stepAnim1.transform.localPosition = Vector3.zero;

		yield return new WaitForSeconds (0.4f);
		smallSteps [2].SetActive (true);
		GameObject stepAnim2 = Instantiate (Resources.Load <GameObject>("Prefab/openSmallStep"),Vector3.zero,Quaternion.identity);
		stepAnim2.transform.parent = smallSteps [2].transform;
		stepAnim2.transform.localPosition = Vector3.zero;
	}

	// Update is called once per frame
	void Update () {
		// The armature starts playing in playBehavior, so it is stopped here every frame until
		// lightNow is set, and restarted afterwards if it stops.
		if (armature != null && armature.Animation.IsPlaying && !lightNow) {
			armature.Animation.Stop ();
		}
		if (lightNow && armature != null && !armature.Animation.IsPlaying) {
			armature.Animation.Play ();
		}
	}

	void OnDestroy () {
		if (armature != null) {
			WorldClock.Clock.Remove (armature);
		}
	}

	/// <summary>
	/// 灯光动画: 胜利回来时先放过关特效, 再点亮, 并放上当前关卡标记
	/// </summary>
	/// <returns>The light anim.</returns>
	IEnumerator lightAnim(){
		// Without a win return the light turns on at once. After a win it waits 2 s, plays the
		// pass effect, and lights 0.6 s later.
		if (PlayerPrefs.GetString ("LastScene") != "WinScene") {
			lightNow = true;
			yield return 0;
		} else {
			yield return new WaitForSeconds (2);
			GameObject guoguan = Instantiate (Resources.Load <GameObject>("Prefab/guoguan"),Vector3.zero,Quaternion.identity);
			guoguan.transform.parent = dizuo.transform;
			guoguan.transform.localPosition = new Vector3 (0, 0, -1);

			yield return new WaitForSeconds (0.6f);
			lightNow = true;
			yield return 0;
		}

		// The MapCurentTag pool is added before spawning from it.
		Singleton<MapPrefabPoolManager>.Instance.addPool ("MapCurentTag");
		GameObject tag = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("MapCurentTag").gameObject;
		tag.transform.parent = transform;
		tag.transform.localScale = new Vector3(1,1,1);
		tag.transform.localPosition = new Vector3 (0.17f, 2.7f, -1);
		//延后一帧获取当前的位置信息
		yield return 1;
		// The recorded point is 0.6 above the tag in world space, at z -2.
		MapManager.currentLevelPos = new Vector3(tag.transform.position.x,tag.transform.position.y + 0.6f,-2);

		// MapManager.startMove is set only when the GuideLevel key exists.
		if (PlayerPrefs.HasKey ("GuideLevel")) {
			MapManager.startMove = true;
		}
	}

	public void playBehavior(){
		// Builds the r_walk armature and parents its display under the pedestal at half scale on
		// this object's layer. It then advances the armature by one second, registers it with
		// WorldClock and starts r_walk.
		armature = boss_factory.BuildArmature("r_walk", null, bossPropertyInfo.ResPath , null , null);
		npcObject = (armature.Display as UnityArmatureDisplay).Display;
		npcObject.transform.parent = dizuo.transform;
		npcObject.transform.localPosition = new Vector3 (0, 0, 0);
		npcObject.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		npcObject.layer = gameObject.layer;
		armature.AdvanceTime (1f);
		WorldClock.Clock.Add (armature);
		armature.Animation.GotoAndPlay ("r_walk", -1, -1, 0, 0, null, "sameLayerAndGroup", true, true, true);
	}
}
