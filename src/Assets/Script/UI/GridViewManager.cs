/*
 * Shows the backpack as a four-column grid of pooled cells. initItemData expands the owned props
 * into one entry per unit, sorts them and sizes the scroll content. waitLoad then spawns item
 * cells and empty placeholder cells over several frames. When it finishes, moveListener hides
 * cells far from view. removeItem and changeItem keep the equipment upgrade markers in step with
 * what is worn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GridViewManager : MonoBehaviour {

	public GameObject viewContent;//GridView Content

	GameObject[] itemObjs;
	BackpackItem[] itemScripts;

	[HideInInspector]
	public int clickSequence;
	RoleView roleViewScript;
	public Text moneyInfo;

	Vector3 startPosition = new Vector3(-146f, -44f, 0f);
	float offX = 96, offY = 92;
	float column = 4f;

	int currentPage;
	bool loadComplete = false;

	List<PropInfo> orderprops;
	PropInfo temp;

	/// <summary>
	/// Other code sets this to refresh the gold text; Update clears it after one refresh.
	/// </summary>
	public static bool updateInfo = false;

	//全部售卖按钮
	public void OnSaleAllClick(){
		Singleton<MapPrefabPoolManager>.Instance.addPool("PropSaleTip");
		GameObject propTip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropSaleTip").gameObject;
		propTip.transform.parent = this.transform.parent.parent.parent;
		propTip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		propTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
		propTip.GetComponent<PropSaleTip>().initInfo(roleViewScript);
	}

	//道具状态点击显示信息
	public void doItemClick(){
		roleViewScript.OnItemClick(orderprops[clickSequence], clickSequence);
	}

	public void closeBtnClick(){
		this.itemObjs = null;
		this.roleViewScript.closeView();
	}

	void Update(){
		if(updateInfo){
			updateInfo = false;
			this.moneyInfo.text = AngleInfo.Angle.Gold + "";
		}
	}

	//初始化背包数据
	public void initItemData(RoleView roleViewScript){
		this.moneyInfo.text = AngleInfo.Angle.Gold+"";
		loadComplete = false;
		currentPage = 0;
		this.roleViewScript = roleViewScript;
		this.clear();

		orderprops = new List<PropInfo>();
		//将所有道具收集到一个列表，并排好序
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			// A prop owned n times gives n entries, all sharing the same PropInfo.
			temp = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds[i]);
			for (int j = 0; j < GamePropManager.Instance.BackpackNums [i]; j++) {
				orderprops.Add (this.temp);
			}
		}

		orderprops.Sort(SortCompare);

		//如果道具个数不是4的倍数，当做4，否则保持不变
		if (this.orderprops.Count % 4 != 0) {
			this.viewContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (this.viewContent.GetComponent<RectTransform> ().sizeDelta.x, (orderprops.Count / 4 + 1) * offY);
		} else {
			this.viewContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (this.viewContent.GetComponent<RectTransform> ().sizeDelta.x, (orderprops.Count / 4) * offY);
		}
	
		StartCoroutine (waitLoad ());
	}

	IEnumerator waitLoad(){
		yield return 0;
		//统一列表归零
		viewContent.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);

		// The slot count is the prop count rounded up to a multiple of 4, with a minimum of 20, so
		// the first five rows are always filled. For example, 9 props give 20 slots and 25 give
		// 28.
		if (this.orderprops.Count % 4 != 0) {
			if (((this.orderprops.Count / 4 + 1) * 4) > 20) {
				this.itemObjs = new GameObject[(this.orderprops.Count / 4 + 1) * 4];
			} else {
				this.itemObjs = new GameObject[20];
			}
		} else {
			itemObjs = new GameObject[orderprops.Count];
			if(orderprops.Count > 20){
				this.itemObjs = new GameObject[orderprops.Count];
			}else{
				this.itemObjs = new GameObject[20];
			}
		}

		this.itemScripts = new BackpackItem[orderprops.Count];
		for (int i = 0; i < orderprops.Count; i++) {//不为空的道具节点
			// From the 32nd cell on, waits one frame per cell to spread out the spawning; the
			// yielded number only asks for a one-frame wait.
			if (i > 30) {
				yield return 1;
			}
			//增加图案
			this.itemObjs[i] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("BackpackItem").gameObject;
			this.itemObjs[i].transform.parent = viewContent.transform;
			this.itemObjs [i].transform.localScale = new Vector3 (1f, 1f, 1f);

			int row = (int)(i / this.column);
			// Column is i%4 and row is i/4, offset from startPosition by offX and offY.
			this.itemObjs [i].GetComponent<RectTransform> ().localPosition = new Vector3 (this.startPosition.x + (i % this.column) * this.offX, this.startPosition.y - row * this.offY, 0);

			itemScripts [i] = itemObjs [i].GetComponent<BackpackItem> ();
			itemScripts [i].initInfo (orderprops [i], 1, i, roleViewScript.gridViewScript);

			// Cells past index 60 start hidden; moveListener sets their final state once loading
			// ends.
			if(i > 60){
				itemObjs[i].SetActive(false);
			}
		}

		//指引
		if(PlayerPrefs.HasKey("guideProp")){
			// Shows the guide only once, for the first prop after sorting, and deletes the key so
			// it will not appear again.
			if(PlayerPrefs.GetInt("guideProp").Equals(1) && orderprops.Count > 0){
				PlayerPrefs.DeleteKey("guideProp");
				GameObject tip = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/PropLookGuide"), Vector3.zero, Quaternion.identity);
				tip.transform.parent = viewContent.transform.parent.parent.parent;
				tip.transform.localScale = new Vector3(1f, 1f, 1f);
				tip.transform.localPosition = new Vector3(-4, 5, 0);
				tip.GetComponent<PropLookGuide>().initInfo(this.roleViewScript.gridViewScript, orderprops[0]);
			}
		}

		Singleton<MapPrefabPoolManager>.Instance.addPool("NullPropView");
		// Every slot past the props gets an empty placeholder cell.
		for (int i = orderprops.Count; i < itemObjs.Length; i++) {//treasure为null处
			if (i > 30) {
				yield return 10;
			}
			int row = (int)(i / this.column);

			this.itemObjs[i] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("NullPropView").gameObject;
			this.itemObjs[i].transform.parent = viewContent.transform;
			this.itemObjs[i].transform.localScale = new Vector3(1f, 1f, 1f);
			this.itemObjs[i].GetComponent<RectTransform>().localPosition = new Vector3(this.startPosition.x + (i % this.column) * this.offX, this.startPosition.y-row*this.offY, 0);

			if(i > 60){
				itemObjs[i].SetActive(false);
			}

		}

		loadComplete = true;
		this.moveListener ();
	}

	//列表滚动的监听
	public void moveListener(){
		if (this.loadComplete == false) {
			return;
		}

		// The page is the content's y offset divided by 840, truncated. Cells form blocks of 30,
		// and only the current block and its two neighbours stay active. For example, y=900 gives
		// page 1, so cells 0 to 89 are shown.
		this.currentPage = (int)(viewContent.GetComponent<RectTransform>().localPosition.y / 420 / 2);

		if(itemObjs != null){
			for(int i=0; i<itemObjs.Length; i++){
				if(itemObjs[i] != null){
					if(i / 30 > currentPage +1 || i/30 < currentPage -1){
						itemObjs[i].SetActive(false);
					}else{
						itemObjs[i].SetActive(true);
					}
				}
			}
		}
	}

    //衣服的脱穿
	public void removeItem(int itemSequence){
		itemScripts [itemSequence].IsVisible = false;
		itemScripts [itemSequence].DestroyEvent ();
		// Only type 1 props refresh the upgrade markers.
		if (orderprops [itemSequence].Type.Equals (1))
			this.changeCanup (itemSequence);
	}

	//可以换穿
	void changeCanup(int itemSequence){
		// Finds the worn decoration in the removed item's DecorationID slot. It then marks each
		// visible type 1 item of that DecorationID whose Worth beats the worn one, and stops after
		// the first matching slot.
		for(int i=0; i<GamePropManager.Instance.WearDecorationIds.Length; i++){
			PropInfo p = ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]);
			if(orderprops[itemSequence].DecorationID.Equals(p.DecorationID)){
				for(int j=0; j<orderprops.Count; j++){
					if(orderprops[j].Type.Equals(1)){
						if (orderprops [j].DecorationID.Equals (p.DecorationID)) {
							if (itemScripts [j].IsVisible && orderprops [j].Worth > p.Worth) {
								itemScripts[j].canUp.gameObject.SetActive(true);
							} else {
								itemScripts[j].canUp.gameObject.SetActive(false);
							}
						}
					}
				}
				break;
			}
		}
	}

	//改变item
	public void changeItem(PropInfo newProp, int itemSequence){
		itemScripts[itemSequence].updateInfo(newProp);
		PropInfo oldProp = orderprops [itemSequence];
		orderprops [itemSequence] = newProp;
		// For a type 1 prop, a marker stays on only for visible type 1 items that share the new
		// prop's DecorationID and have a Worth above the replaced prop. Every other cell's marker
		// is turned off.
		if(newProp.Type.Equals(1)){//如果是装备的话
			for(int i=0; i<orderprops.Count; i++){
				if(orderprops[i].Type.Equals(1)){
					if(orderprops[i].DecorationID.Equals(newProp.DecorationID) && orderprops[i].Worth > oldProp.Worth && itemScripts[i].IsVisible){
						itemScripts[i].canUp.SetActive(true);
						continue;
					}
				}
				itemScripts[i].canUp.SetActive(false);
			}
		}
	}

	//清除所有
	public void clear(){
		if (itemObjs != null) {
			for (int i = 0; i < itemObjs.Length; i++) {
				if (itemObjs [i] != null) {
					// Returns the cells to the pool but keeps the array, which waitLoad later
					// replaces.
					Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (itemObjs [i].transform);
				}
			}
		}
	}

	//排序  优先按类型排序 后按等级排序
	private int SortCompare(PropInfo info1, PropInfo info2)
	{
		// Type 5 sorts first. Within type 5, or between two props of the same other type, higher
		// Quality comes first, then higher Level, then higher Id. Other types sort by ascending
		// Type. For example, a type 5 prop precedes any type 1 prop, and of two type 2 props the
		// one with Quality 3 precedes the one with Quality 2.
		int v = 0;  // 返回值初始化为0。
		if (info1.Type == 5 && info2.Type != 5) {
			v = -1;
		} else if (info1.Type != 5 && info2.Type == 5) {
			v = 1;
		} else if (info1.Type == 5 && info2.Type == 5) {
			if (info1.Quality > info2.Quality) {
				v = -1;
			} else if (info1.Quality < info2.Quality) {
				v = 1;
			} else if (info1.Level > info2.Level) {
				v = -1;
			} else if (info1.Level < info2.Level) {
				v = 1;
			} else if (info1.Id > info2.Id) {
				v = -1;
			} else if (info1.Id < info2.Id) {
				v = 1;
			} else {
				v = 0;
			} 
		} else if (info1.Type < info2.Type) {
			v = -1;
		} else if (info1.Type > info2.Type) {
			v = 1;
		} else if (info1.Quality > info2.Quality) {
			v = -1;
		} else if (info1.Quality < info2.Quality) {
			v = 1;
		} else if (info1.Level > info2.Level) {
			v = -1;
		} else if (info1.Level < info2.Level) {
			v = 1;
		} else if (info1.Id > info2.Id) {
			v = -1;
		} else if (info1.Id < info2.Id) {
			v = 1;
		} else {
			v = 0;
		}

		return v;
	}

}
