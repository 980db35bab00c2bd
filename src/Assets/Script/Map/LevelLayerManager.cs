/*
 * Lays out level markers on the map in windows of eight consecutive level numbers around the saved
 * open level. Start spawns the first window from pooled prefabs. loadFrontLevels moves the page
 * back by one, and loadLevel then spawns the next eight lower numbers, one per frame. Boss and
 * ordinary levels use different prefabs, and each marker gets digit sprites for its number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelLayerManager : MonoBehaviour {

	public Sprite[] bigSteps;//大石头
	public Sprite[] levelSprites;
	/// <summary>
	/// Window offset in pages of eight levels. It is zero for the first window and goes negative as
	/// earlier levels load.
	/// </summary>
	public int currentPage;

	public List<BossLevelManager> bossScripts = new List<BossLevelManager>();
	public List<GameObject> levelObjs = new List<GameObject>();

	int openLevel;
	public GameObject loadPart;
	float offY;

	GameObject arrow_down;

	/// <summary>
	/// True while loadLevel runs, so further loadFrontLevels calls start no second load.
	/// </summary>
	bool onload_status;

	/// <summary>
	/// X position of the open level's marker; markers sit 2.5 apart per level number.
	/// </summary>
	float startX = -0.5f;

	void Start () {
		Singleton<MapPrefabPoolManager>.Instance.addPool("SmallLevelPrefab");
		Singleton<MapPrefabPoolManager>.Instance.addPool("BossLevelPrefab");
		this.openLevel = PlayerPrefs.GetInt("OpenLevelId");
		// When the open level is 2 or lower, the start shifts so that level 4 sits at x=5. For
		// example, open level 1 gives 5+(1-4)*2.5=-2.5.
		if(openLevel-2 <= 0){
			startX = 5 + (openLevel - 4) * 2.5f;
		}
		this.initLevel ();
	}
	
	private void initLevel(){
		currentPage = 0;
		// Counts down from openLevel+4 to openLevel-3 and skips numbers outside 1..200, so
		// levelObjs fills highest number first.
		for (int i = this.openLevel + 4; i > this.openLevel - 4; i--) {
			if(i <= 0 || i > 200){
				continue;
			}
			LevelInfo levelInfo = ReadConfigureInfo.ReadLevelInfo(i);
			// A boss marker resets offY to 0, so the next ordinary marker restarts the zig-zag at
			// +0.5.
			if(levelInfo.BossId > 0){
				offY = 0;
				GameObject levelObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("BossLevelPrefab").gameObject;
				levelObj.transform.parent = this.transform;
				levelObj.transform.localScale = new Vector3(1, 1, 1);
				levelObj.transform.localPosition = new Vector3(this.startX + (i - this.openLevel) * 2.5f, -1.5f + this.offY, 0);

				// Below 10 a leading levelSprites[0] is added, so 7 shows as 0,7. 35 gives 3,5,
				// and 124 gives 1,2,4.
				if(i < 10){
					levelObj.GetComponent<BossLevelManager>().initInfo(new Sprite[]{levelSprites[0], levelSprites[i]}, levelInfo);
				}else if(i < 100){
					levelObj.GetComponent<BossLevelManager>().initInfo(new Sprite[]{levelSprites[i/10], levelSprites[i%10]}, levelInfo);
				}
				else if (i < 1000)
					levelObj.GetComponent<BossLevelManager>().initInfo(new Sprite[]{levelSprites[i/100], levelSprites[i%100/10],levelSprites[i%100%10]}, levelInfo);
				levelObj.name = "level_" + i;
				levelObjs.Add(levelObj);
			}else{
				// Ordinary markers alternate in height. After 0 comes 0.5; after a positive value
				// comes -0.4 or -0.3; after a negative one comes 0.1 to 0.4. Integer Random.Range
				// excludes its upper bound.
				if(offY.Equals(0)){
					offY = 0.5f;
				}else if(offY > 0){
					offY = Random.Range(-4, -2) / 10f;
				}else if(offY < 0){
					offY = Random.Range(1, 5) / 10f;
				}
				GameObject levelObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SmallLevelPrefab").gameObject;
				levelObj.transform.parent = this.transform;
				levelObj.transform.localScale = new Vector3(1, 1, 1);
				levelObj.transform.localPosition = new Vector3(this.startX + (i - this.openLevel)*2.5f, -1f + offY, 0);
				if(i < 10){
					levelObj.GetComponent<SmallLevelPrefab>().initInfo(bigSteps[i%2], new Sprite[]{levelSprites[0], levelSprites[i]}, levelInfo);
				}else if(i < 100){
					levelObj.GetComponent<SmallLevelPrefab>().initInfo(bigSteps[i%2], new Sprite[]{levelSprites[i/10], levelSprites[i%10]}, levelInfo);
				}
				else if (i < 1000)
					levelObj.GetComponent<SmallLevelPrefab>().initInfo(bigSteps[i%2], new Sprite[]{levelSprites[i/100], levelSprites[i%100/10],levelSprites[i%100%10]}, levelInfo);

				levelObj.name = "level_" + i;
				levelObjs.Add(levelObj);
			}
		}
	}

	IEnumerator loadLevel(){
		yield return 0;

		// The same window, shifted by whole pages. For example, open level 20 at page -1 covers 16
		// down to 9, just below the first window's 24 to 17.
		for (int i = this.openLevel + 4 + 8 * currentPage; i > this.openLevel - 4 + 8 * currentPage; i--) {
			if(i <= 0 || i > 200){
				continue;
			}
			LevelInfo levelInfo = ReadConfigureInfo.ReadLevelInfo(i);
			if(levelInfo.BossId > 0){
				GameObject levelObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("BossLevelPrefab").gameObject;
				levelObj.transform.parent = this.transform;
				levelObj.transform.localScale = new Vector3(1, 1, 1);
				levelObj.transform.localPosition = new Vector3(this.startX + (i - this.openLevel)*2.5f, -1.2f, 0);
				if(i < 10){
					levelObj.GetComponent<BossLevelManager>().initInfo(new Sprite[]{levelSprites[0], levelSprites[i]}, levelInfo);
				}else if(i < 100){
					levelObj.GetComponent<BossLevelManager>().initInfo(new Sprite[]{levelSprites[i/10], levelSprites[i%10]}, levelInfo);
				}
				else if (i < 1000)
					levelObj.GetComponent<BossLevelManager>().initInfo(new Sprite[]{levelSprites[i/100], levelSprites[i%100/10],levelSprites[i%100%10]}, levelInfo);
				levelObj.name = "level_" + i;
				levelObjs.Add(levelObj);
			}else{
				// Here the height depends only on parity: even levels get 0.1 to 0.5 and odd
				// levels get -0.6 to -0.2.
				offY = Random.Range(1, 6) / 10f;
				if(i % 2 > 0){
					offY = Random.Range(-6, -1) / 10f;
				}

				GameObject levelObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SmallLevelPrefab").gameObject;
				levelObj.transform.parent = this.transform;
				levelObj.transform.localScale = new Vector3(1, 1, 1);
				levelObj.transform.localPosition = new Vector3(this.startX + (i - this.openLevel)*2.5f, -0.8f + this.offY, 0);

				if(i < 10){
					levelObj.GetComponent<SmallLevelPrefab>().initInfo(bigSteps[i%2], new Sprite[]{levelSprites[0], levelSprites[i]}, levelInfo);
				}else if(i < 100){
					levelObj.GetComponent<SmallLevelPrefab>().initInfo(bigSteps[i%2], new Sprite[]{levelSprites[i/10], levelSprites[i%10]}, levelInfo);
				}
				else if (i < 1000)
					levelObj.GetComponent<SmallLevelPrefab>().initInfo(bigSteps[i%2], new Sprite[]{levelSprites[i/100], levelSprites[i%100/10],levelSprites[i%100%10]}, levelInfo);
				levelObj.name = "level_" + i;
				levelObjs.Add(levelObj);
			}
			yield return 0;
		}
		loadPart.SetActive(false);
		onload_status = false;
	}

	/// <summary>
	/// Toggles the last marker in levelObjs, which after initLevel alone is the lowest number in
	/// the window. It also sets MapManager.currentLevelPos, which addArrowDown reads, so call this
	/// first.
	/// </summary>
	public void setLevel1(bool isActive){
		MapManager.currentLevelPos = new Vector3 (-2.38f, 2f, -2f);
		levelObjs[levelObjs.Count-1].SetActive (isActive);
	}

	public void addArrowDown(){
		// Only one arrow is ever spawned; later calls leave it where it is.
		if (arrow_down != null)
			return;
		Singleton<MapPrefabPoolManager>.Instance.addPool("arrow_down");
		arrow_down = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("arrow_down").gameObject;
		arrow_down.transform.parent = this.transform;
		arrow_down.transform.localScale = new Vector3 (1f, 1f, 1f);
		arrow_down.transform.position = MapManager.currentLevelPos;
	}

	public bool loadFrontLevels(){
		// Returns false when the current window already reaches level 0 or below, so there is
		// nothing earlier to load. Otherwise it returns true, even while a load is running and
		// nothing new starts.
		if (this.openLevel - 4 + currentPage * 8 <= 0) {
			return false;
		}
		if (this.onload_status == false) {
			onload_status = true;
			this.currentPage-=1;
			loadPart.transform.position = new Vector3(-5.22f, 0, 0);
			loadPart.SetActive (true);
			StartCoroutine(loadLevel());
		}

		return true;
	}
}
