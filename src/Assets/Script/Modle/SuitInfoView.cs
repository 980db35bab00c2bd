/*
 * Drives a pooled detail panel for one wearable decoration item that belongs to a suit.
 * initPropInfo must run first: it stores the item, the owning RoleView and whether the item is
 * worn, finds any worn item in the same decoration slot, fills the stat rows with differences
 * against that item, draws the worth digits and, through initInfo, the suit piece icons and tiered
 * suit bonuses. The button handlers then act on that stored state: the left button wears or takes
 * off the item, the right button sells one copy. Each handler updates GamePropManager, refreshes
 * the RoleView and despawns the panel back to MapPrefabPoolManager's pool, so every setup call
 * resets the fields and texts it relies on.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;

public class SuitInfoView : MonoBehaviour {

	public Text name;
	public Image icon ;
	public Image quality;
	public Image iconBg;
	public Text info0;
	public Text info1;
	public Text info2;
	public Text info3;
	public Text info4;
	public Text info5;

	public Text twoTitle;
	public Text fourTitle;
	public Text sixTitle;

	public Text currentinfo0;
	public Text currentinfo1;
	public Text changeinfo0;
	public Text changeinfo1;

	public Image tag0;
	public Image tag1;

	public Text moneyInfo;

	/// <summary>
	/// Digit sprites indexed by digit value; initFightNum reads indices 0 to 9, so ten entries are
	/// expected.
	/// </summary>
	public Sprite[] numSprites;
	/// <summary>
	/// Digit images for the worth number, most significant first; initFightNum fills up to six of
	/// them and hides every image beyond the digits in use.
	/// </summary>
	public Image[] fightNums;

	/// <summary>
	/// Set by initPropInfo and again by initInfo; suitInfo is the suit looked up from its SuitId.
	/// </summary>
	private PropInfo propInfo;
	private SuitInfo suitInfo;

	public GameObject rightBtn;
	public Image btn_desc_0;
	public GameObject content;

	public GameObject changePart;

	/// <summary>
	/// Stat labels for attack, defense, health, crit and dodge; showSuitInfo indexes them with suit
	/// bonus ids minus one, so those ids run from 1 to 5.
	/// </summary>
	private string[] propertyNames = new string[]{"攻击","防御","血量","暴击","闪避"};

	private int[] prepAddValue = new int[5];

	/// <summary>
	/// Re-entry guard for the button handlers; it is cleared before each despawn because the pooled
	/// instance keeps its field values when it is spawned again.
	/// </summary>
	private bool onClick;

	/// <summary>
	/// Parallel arrays with one slot per suit piece, filled in the order of SuitInfo.PropIds by
	/// readSuitsInfo.
	/// </summary>
	public Image[] suitBgs;
	public Image[] suitIcons;
	public Image[] suitQuialtys;
	public GameObject[] suitLigths;
	public GameObject[] masks;

	private string[] resultDescs;

	/// <summary>
	/// Sells one copy of the shown item: removes it from the backpack, adds its SellMoney to the
	/// gold total, refreshes the role grid, shows the gained amount and flags the map top bar for
	/// refresh. It uses roleView, so initPropInfo must have run; the button is only visible for
	/// items that are not worn.
	/// </summary>
	public void OnRightBtnClick()
	{
		if(onClick)
			return;
		onClick = true;

		GamePropManager.Instance.MinusBackPackId (propInfo.Id, 1);
		AngleInfo.Angle.Gold += propInfo.SellMoney;
		roleView.angleInfoScript.updateGridView (propInfo,true,false);
		roleView.showResultTip(new string[]{"获得"+propInfo.SellMoney},string.Empty);
		onClick=false;
		MapTopInfo.updateInfo=true;
		MapPrefabPoolManager.Instance.spawnPool.Despawn(this.transform);
	}

	/// <summary>
	/// Fills the suit's piece slots. Each slot's icon, quality frame and background sprite are
	/// loaded from Prefab/IconPrefab by the piece's IconPath and Quality. A slot is lit and
	/// unmasked only when its piece id is in the worn list. The infos array has six entries, so a
	/// suit is expected to list at most six pieces, and the slot arrays need at least as many
	/// entries as PropIds.
	/// </summary>
	private void readSuitsInfo()
	{
		PropInfo[] infos = new PropInfo[6];
		for(int i = 0; i<suitInfo.PropIds.Length;i++)
		{
			infos[i] = ReadConfigureInfo.getPropInfo(suitInfo.PropIds[i]);
			suitIcons[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/"+infos[i].IconPath).sprite;
			suitQuialtys[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_"+infos[i].Quality).sprite;
			suitBgs[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_"+infos[i].Quality).sprite;
			suitLigths[i].SetActive(false);
			masks[i].SetActive(true);
			for(int j = 0; j<GamePropManager.Instance.WearDecorationIds.Length; j++)
			{
				if(infos[i].Id.Equals(GamePropManager.Instance.WearDecorationIds[j])){
					suitLigths[i].SetActive(true);
					masks[i].SetActive(false);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Closes the panel without changes; onClick is reset so the next spawn of this pooled instance
	/// accepts clicks.
	/// </summary>
	public void OnCancelClick()
	{
		onClick = false;
		MapPrefabPoolManager.Instance.spawnPool.Despawn(this.transform);
	}

	/// <summary>
	/// Wears the shown item. If initPropInfo found a worn item in the same decoration slot
	/// (hasOne), that item's id is replaced in place and the old item goes back to the backpack;
	/// otherwise the worn list grows by one with the new id appended. Example: worn [101, 205] and
	/// wearing 307 into an empty slot gives [101, 205, 307].
	/// </summary>
	private void OnWearClick()
	{
		
		int[] angelpreInfo = new int[]{AngleInfo.Angle.AttackLevel,AngleInfo.Angle.ProtectLevel,AngleInfo.Angle.Health,AngleInfo.Angle.Crit,AngleInfo.Angle.Sidestep};
		bool isActive = true;
		// Suit ids and piece counts are read from prefs before the change and again after it; the
		// comparison below only sees a change if the calls in between rewrite those keys.
		int[] oldSuitIds = PrefsUtil.GetArrayInt("WearSuitIds");
		int[] oldSuitCounts = PrefsUtil.GetArrayInt("WearSuitCounts");
		
		if (hasOne) {
			int[] wearIds = GamePropManager.Instance.WearDecorationIds;
			for (int i = 0; i<GamePropManager.Instance.WearDecorationIds.Length;i++) {
				if(wearOne.Id.Equals(GamePropManager.Instance.WearDecorationIds[i])) {
					wearIds[i] = propInfo.Id;
					break;
				}
			}
			// The list is assigned back before setSuit and the stat refresh run, so both work from
			// the new set of worn items.
			GamePropManager.Instance.WearDecorationIds = wearIds;
			GamePropManager.Instance.MinusBackPackId(propInfo.Id,1);
			GamePropManager.Instance.setSuit();
			GamePropManager.Instance.addBackPackId(wearOne.Id, 1);
			GamePropManager.Instance.refrashAnglePreprotyInfos();
			roleView.angleInfoScript.updateGridView(wearOne,false,true);
			
		}else{

			int[] wearIds = new int[GamePropManager.Instance.WearDecorationIds.Length+1];
			for(int i = 0;i<GamePropManager.Instance.WearDecorationIds.Length;i++){
				wearIds[i] = GamePropManager.Instance.WearDecorationIds[i];
			}
			wearIds[GamePropManager.Instance.WearDecorationIds.Length] = propInfo.Id;
			GamePropManager.Instance.WearDecorationIds = wearIds ;
			GamePropManager.Instance.MinusBackPackId(propInfo.Id,1);
			GamePropManager.Instance.setSuit();
			GamePropManager.Instance.refrashAnglePreprotyInfos();
			roleView.angleInfoScript.updateGridView(propInfo,true,true);
		}
		
		int[] newIds = PrefsUtil.GetArrayInt("WearSuitIds");
		int[] newSuitCounts = PrefsUtil.GetArrayInt("WearSuitCounts");
		int[] newAngelInfo = new int[]{AngleInfo.Angle.AttackLevel-angelpreInfo[0],AngleInfo.Angle.ProtectLevel-angelpreInfo[1],
			AngleInfo.Angle.Health-angelpreInfo[2],AngleInfo.Angle.Crit-angelpreInfo[3],AngleInfo.Angle.Sidestep-angelpreInfo[4]};
		string tempStr = string.Empty;
		
		// Finds the shown item's suit in the new list and compares its count with the old one.
		// isActive starts true, so a suit absent from the old list also produces the message.
		// Example: old count 3 and new count 4 yields the activation text naming the suit and 4
		// pieces; equal counts leave tempStr empty.
		for (int i = 0; i<newIds.Length; i++) {
			if (newIds[i].Equals(propInfo.SuitId)) {
				for(int j = 0; j<oldSuitIds.Length; j++) {
					if (oldSuitIds[j].Equals(propInfo.SuitId)) {
						Debug.Log("oldSuitCounts[k]="+oldSuitCounts[j]);
						Debug.Log("suitCounts[k]="+newSuitCounts[j]);
						if (oldSuitCounts[j] < newSuitCounts[i]) {
							isActive = true;
						} else {
							isActive = false;
						}
						break;
					}
				}
				if (isActive) {
					tempStr = "激活"+ReadConfigureInfo.ReadSuitInfo(propInfo.SuitId).Name+"套装"+newSuitCounts[i]+"件属性";
				}
				break;
			}
		}
		// Shows the suit activation text, or an empty string when no suit count rose.
		roleView.showResultTip(null,tempStr);
	}

	/// <summary>
	/// Reloads the name and icon sprites for prop, looks up its suit and redraws the suit pieces
	/// and bonus tiers. It relies on isWear being set already, which initPropInfo does before
	/// calling it; the left button label sprite is chosen by isWear.
	/// </summary>
	private void initInfo(PropInfo prop)
	{
		// Fixed offset so a reused pooled panel always opens with its content at the same
		// position.
		content.GetComponent<RectTransform>().localPosition = new Vector3(0,-124,0);
		
		this.propInfo = prop;
		suitInfo = ReadConfigureInfo.ReadSuitInfo(propInfo.SuitId);
		name.text = prop.Name ;
		icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/"+prop.IconPath).sprite;
		quality.sprite = Resources.Load<SpriteRenderer> ("Prefab/IconPrefab/quality_" + prop.Quality).sprite ;
		iconBg.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_"+prop.Quality).sprite;
		readSuitsInfo();
		if(isWear)
		{
			btn_desc_0.sprite = Resources.Load<SpriteRenderer>("Prefab/BtnName/BtnName_XieXia").sprite;
			showSuitInfo(suitInfo);
		}else{
			btn_desc_0.sprite = Resources.Load<SpriteRenderer>("Prefab/BtnName/BtnName_ZhuangBei").sprite;
			showSuitInfo(suitInfo);
		}

	}

	/// <summary>
	/// Takes off the item when it is worn, otherwise wears it through OnWearClick; both paths then
	/// flag the top bar for refresh and despawn the panel.
	/// </summary>
	public void LeftButtonClick()
	{
		if(onClick)
		   return;
		onClick = true;
		if(isWear){
			
			int[] angelpreInfo = new int[]{AngleInfo.Angle.AttackLevel,AngleInfo.Angle.ProtectLevel,AngleInfo.Angle.Health,AngleInfo.Angle.Crit,AngleInfo.Angle.Sidestep};
			bool isActive = true;
			int[] oldSuitIds = PrefsUtil.GetArrayInt("WearSuitIds");
			int[] oldSuitCounts = PrefsUtil.GetArrayInt("WearSuitCounts");

			// The new list is one shorter and copies every id except the shown one, so the item
			// must appear exactly once in the worn list; a second copy would overrun wearIds.
			int[] wearIds = new int[GamePropManager.Instance.WearDecorationIds.Length-1];
			int index = 0;
			for(int i = 0;i<GamePropManager.Instance.WearDecorationIds.Length;i++){
				if(GamePropManager.Instance.WearDecorationIds[i] != propInfo.Id)
				wearIds[index++] = GamePropManager.Instance.WearDecorationIds[i];
			}
			// The item returns to the backpack and the shortened list is stored before setSuit and
			// the stat refresh, then the angel info and item grid are rebuilt from the new state.
			GamePropManager.Instance.addBackPackId(propInfo.Id,1);
			GamePropManager.Instance.WearDecorationIds = wearIds ;
			GamePropManager.Instance.setSuit();
			GamePropManager.Instance.refrashAnglePreprotyInfos();
			roleView.angleInfoScript.updateAngelInfo();
			roleView.gridViewScript.initItemData(roleView);
			int[] newIds = PrefsUtil.GetArrayInt("WearSuitIds");
			int[] newSuitCounts = PrefsUtil.GetArrayInt("WearSuitCounts");
			int[] newAngelInfo = new int[]{AngleInfo.Angle.AttackLevel-angelpreInfo[0],AngleInfo.Angle.ProtectLevel-angelpreInfo[1],
				AngleInfo.Angle.Health-angelpreInfo[2],AngleInfo.Angle.Crit-angelpreInfo[3],AngleInfo.Angle.Sidestep-angelpreInfo[4]};
			string tempStr = string.Empty;
			
			for (int i = 0; i<newIds.Length; i++) {
				if (newIds[i].Equals(propInfo.SuitId)) {

					for(int j = 0; j<oldSuitIds.Length; j++) {
						if (oldSuitIds[j].Equals(propInfo.SuitId)) {
							
							if (oldSuitCounts[j] < newSuitCounts[i]) {
								isActive = true;
							} else {
								isActive = false;
							}
							break;
						}
					}
					if (isActive) {
						tempStr = "激活"+ReadConfigureInfo.ReadSuitInfo(propInfo.SuitId).Name+"套装"+newSuitCounts[i]+"件属性";
					}

					break;
				}
			}
			roleView.showResultTip(null,string.Empty);
			
		}else{
			OnWearClick();
		}
		onClick = false;
		MapTopInfo.updateInfo=true;
		MapPrefabPoolManager.Instance.spawnPool.Despawn(this.transform);

	}
	/// <summary>
	/// Owning role screen, set by initPropInfo; every button handler calls back into it.
	/// </summary>
	private RoleView roleView;
	/// <summary>
	/// Prepares the panel for one item and must precede any button handler. It clears both stat
	/// rows and hides tag1, resets hasOne, stores the item state, and shows the comparison part and
	/// the sell button only for unworn items. It then draws the worth digits and the suit info, and
	/// searches the worn list for an item with the same DecorationID, which is treated as the one
	/// this item would replace.
	/// </summary>
	public void initPropInfo(PropInfo info,RoleView roleView,bool isWear)
	{
		// The row choice below tests currentinfo0 for emptiness, so both rows must start empty on
		// each reuse of the pooled panel.
		currentinfo0.text = string.Empty;
		currentinfo1.text = string.Empty;
		tag1.gameObject.SetActive(false);
		hasOne = false;
		this.isWear = isWear;
		this.propInfo = info;
		this.roleView = roleView;
		changePart.SetActive(!isWear);
		if (isWear) {
			rightBtn.SetActive(false);
		} else {
			rightBtn.SetActive(true);
		}
		name.text = info.Name;
		name.color = ColorUtil.getQualityColor(info.Quality);
		moneyInfo.text = info.SellMoney + string.Empty;
		icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/"+info.IconPath).sprite;
		quality.sprite = Resources.Load<SpriteRenderer> ("Prefab/IconPrefab/quality_" + info.Quality).sprite ;
		initFightNum(info.Worth);
		initInfo(info);
		// The first worn item whose DecorationID equals this item's becomes wearOne; with no match
		// hasOne stays false and each stat is shown as a plain gain.
		for(int i = 0; i<GamePropManager.Instance.WearDecorationIds.Length; i++)
		{
			if(ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]).DecorationID.Equals(info.DecorationID))
			{
				wearOne = ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]);
				hasOne=true;
				break;
			}
			
		}
		// Each nonzero stat, in the order attack, defense, health, crit, dodge, goes to row 0 if
		// that row is still empty and to row 1 otherwise, so a third nonzero stat overwrites row
		// 1. Example: attack 10, defense 5 and crit 3 show attack in row 0 and crit in row 1; zero
		// stats are skipped.
		if(info.AttackLevel!=0)
		{
			if(currentinfo0.text==string.Empty)
			{
				currentinfo0.text = "攻击:+"+info.AttackLevel;
				if(hasOne)
				{
					// A value lower than the worn item's shows the shortfall in blue with the
					// arrow rotated 180 degrees; an equal or higher value shows the difference in
					// yellow with the upright arrow. Example: worn attack 12 and this item 10
					// gives -2; worn 8 gives +2; with no worn item it gives +10.
					if(info.AttackLevel<wearOne.AttackLevel)
					{
						changeinfo0.color = ColorUtil._blue_1;
						changeinfo0.text = "-"+(wearOne.AttackLevel-info.AttackLevel);

						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
						tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
					}
					else
					{
						changeinfo0.color = ColorUtil._yellow;
						changeinfo0.text = "+"+Mathf.Abs(wearOne.AttackLevel-info.AttackLevel);
						tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo0.color = ColorUtil._yellow;
					changeinfo0.text = "+"+info.AttackLevel;
					tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
						
			}
			else
			{
				currentinfo1.text = "攻击:+"+info.AttackLevel;
				if(hasOne)
				{
					if(info.AttackLevel<wearOne.AttackLevel)
					{
						changeinfo1.color = ColorUtil._blue_1;
						changeinfo1.text = "-"+(wearOne.AttackLevel-info.AttackLevel);

						// tag1 is hidden at the start of initPropInfo and shown only once row 1 is
						// filled; tag0 keeps whatever active state the prefab gave it.
						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo1.color = ColorUtil._yellow;
						changeinfo1.text = "+"+Mathf.Abs(wearOne.AttackLevel-info.AttackLevel);

						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo1.color = ColorUtil._yellow;
					changeinfo1.text = "+"+info.AttackLevel;
					tag1.gameObject.SetActive(true);
					tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
			}
		}
		// Same row placement and comparison as attack, applied to defense.
		if(info.ProtectLevel!=0)
		{
			if(currentinfo0.text==string.Empty)
			{
				currentinfo0.text = "防御:+"+info.ProtectLevel;
				if(hasOne)
				{
					if(info.ProtectLevel<wearOne.ProtectLevel)
					{
						changeinfo0.color = ColorUtil._blue_1;
						changeinfo0.text = "-"+(wearOne.ProtectLevel-info.ProtectLevel);

						tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo0.color = ColorUtil._yellow;
						changeinfo0.text = "+"+Mathf.Abs(wearOne.ProtectLevel-info.ProtectLevel);

						tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo0.color = ColorUtil._yellow;
					changeinfo0.text = "+"+info.ProtectLevel;

					tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
						
			}
			else
			{
				currentinfo1.text = "防御:+"+info.ProtectLevel;
				if(hasOne)
				{
					if(info.ProtectLevel<wearOne.ProtectLevel)
					{
						changeinfo1.color = ColorUtil._blue_1;
						changeinfo1.text = "-"+(wearOne.ProtectLevel-info.ProtectLevel);

						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo1.color = ColorUtil._yellow;
						changeinfo1.text = "+"+Mathf.Abs(wearOne.ProtectLevel-info.ProtectLevel);
						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo1.color = ColorUtil._yellow;
					changeinfo1.text = "+"+info.ProtectLevel;
					tag1.gameObject.SetActive(true);
					tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
			}
		}
		// Same row placement and comparison as attack, applied to health.
		if(info.Health!=0)
		{
			if(currentinfo0.text==string.Empty)
			{
				currentinfo0.text = "生命:+"+info.Health;
				if(hasOne)
				{
					if(info.Health<wearOne.Health)
					{
						changeinfo0.color = ColorUtil._blue_1;
						changeinfo0.text = "-"+(wearOne.Health-info.Health);

						tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo0.color = ColorUtil._yellow;
						changeinfo0.text = "+"+Mathf.Abs(info.Health-wearOne.Health);
						tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo0.color = ColorUtil._yellow;
					changeinfo0.text = "+"+info.Health;
					tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
						
			}
			else
			{
				currentinfo1.text = "生命:+"+info.Health;
				if(hasOne)
				{
					if(info.Health<wearOne.Health)
					{
						changeinfo1.color = ColorUtil._blue_1;
						changeinfo1.text = "-"+(wearOne.Health-info.Health);

						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo1.color = ColorUtil._yellow;
						changeinfo1.text = "+"+ Mathf.Abs(wearOne.Health-info.Health);

						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo1.color = ColorUtil._yellow;
					changeinfo1.text = "+"+info.Health;
					tag1.gameObject.SetActive(true);
					tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
			}
		}
		// Same row placement and comparison as attack, applied to crit.
		if(info.Crit!=0)
		{
			if(currentinfo0.text==string.Empty)
			{
				currentinfo0.text = "暴击:+"+info.Crit;
				if(hasOne)
				{
					if(info.Crit<wearOne.Crit)
					{
						changeinfo0.color = ColorUtil._blue_1;
						changeinfo0.text = "-"+(wearOne.Crit-info.Crit);

						tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo0.color = ColorUtil._yellow;
						changeinfo0.text = "+"+Mathf.Abs(wearOne.Crit-info.Crit);

						tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo0.color = ColorUtil._yellow;
					changeinfo0.text = "+"+info.Crit;

					tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
						
			}
			else
			{
				currentinfo1.text = "暴击:+"+info.Crit;
				if(hasOne)
				{
					if(info.Crit<wearOne.Crit)
					{
						changeinfo1.color = ColorUtil._blue_1;
						changeinfo1.text = "-"+(wearOne.Crit-info.Crit);

						tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag1.gameObject.SetActive(true);
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo1.color = ColorUtil._yellow;
						changeinfo1.text = "+"+ Mathf.Abs(wearOne.Crit-info.Crit);

						tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag1.gameObject.SetActive(true);
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo1.color = ColorUtil._yellow;
					changeinfo1.text = "+"+info.Crit;

					tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag1.gameObject.SetActive(true);
					tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
			}
		}
		// Same row placement and comparison as attack, applied to dodge.
		if(info.Sidestep!=0)
		{
			if(currentinfo0.text==string.Empty)
			{
				currentinfo0.text = "闪避:+"+info.Sidestep;
				if(hasOne)
				{
					if(info.Sidestep<wearOne.Sidestep)
					{
						changeinfo0.color = ColorUtil._blue_1;
						changeinfo0.text = "-"+(wearOne.Sidestep-info.Sidestep);
						tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo0.color = ColorUtil._yellow;
						changeinfo0.text = "+"+Mathf.Abs(wearOne.Sidestep-info.Sidestep);

						tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;

						tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo0.color = ColorUtil._yellow;
					changeinfo0.text = "+"+info.Sidestep;

					tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;

					tag0.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
						
			}
			else
			{
				currentinfo1.text = "闪避:+"+info.Sidestep;
				if(hasOne)
				{
					if(info.Sidestep<wearOne.Sidestep)
					{
						changeinfo1.color = ColorUtil._blue_1;
						changeinfo1.text = "-"+(wearOne.Sidestep-info.Sidestep);

						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouDown").sprite;
					}
					else
					{
						changeinfo1.color = ColorUtil._yellow;
						changeinfo1.text = "+"+Mathf.Abs(wearOne.Sidestep-info.Sidestep);

						tag1.gameObject.SetActive(true);
						tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
						tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
					}
				}
				else
				{
					changeinfo1.color = ColorUtil._yellow;
					changeinfo1.text = "+"+info.Sidestep;
					tag1.gameObject.SetActive(true);
					
					tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
					tag1.sprite = Resources.Load<SpriteRenderer> ("Prefab/MapPool/Other_JianTouUp").sprite;
				}
			}
		}
		
	}
	
	/// <summary>
	/// hasOne and wearOne hold the worn item in the same slot found by initPropInfo, and isWear
	/// says whether the shown item is worn; all three are set on each initPropInfo call and read by
	/// the button handlers.
	/// </summary>
	private bool hasOne;
	private PropInfo wearOne;
	private bool isWear;
	/// <summary>
	/// Counts how many of the suit's pieces are in the worn list, then writes the 2, 4 and 6 piece
	/// bonus lines and colours them by tier. With one bonus in a tier the second line is cleared;
	/// any other length reads two entries. Bonus ids map into propertyNames by id minus one, so id
	/// 3 with value 50 shows the health label plus 50.
	/// </summary>
	private void showSuitInfo(SuitInfo suitInfo)
	{
		int num = 0;
		for(int i = 0; i<suitInfo.PropIds.Length; i++)
		{
			for(int j = 0;j<GamePropManager.Instance.WearDecorationIds.Length; j++)
			{
				if(GamePropManager.Instance.WearDecorationIds[j].Equals(suitInfo.PropIds[i]))
				{
					num++;
					break;
				}
			}
		}

		if(suitInfo.TwoIds.Length.Equals(1)) {
			info0.text = propertyNames[suitInfo.TwoIds[0] - 1] + ":+" + suitInfo.TwoAddNums[0];
			info1.text = string.Empty;
		} else {
			info0.text = propertyNames[suitInfo.TwoIds[0] - 1] + ":+" + suitInfo.TwoAddNums[0];
			info1.text = propertyNames[suitInfo.TwoIds[1] - 1] + ":+" + suitInfo.TwoAddNums[1];
		}
		
		if(suitInfo.FourIds.Length == 1) {
			info2.text = propertyNames[suitInfo.FourIds[0] - 1] + ":+" + suitInfo.FourAddNums[0];
			info3.text = string.Empty;
		} else {
			info2.text = propertyNames[suitInfo.FourIds[0] - 1] + ":+" + suitInfo.FourAddNums[0];
			info3.text = propertyNames[suitInfo.FourIds[1] - 1] + ":+" + suitInfo.FourAddNums[1];
		}
		
		if(suitInfo.SixIds.Length == 1) {
			info4.text = propertyNames[suitInfo.SixIds[0] - 1] + ":+" + suitInfo.SixAddNums[0];
			info5.text = string.Empty;
		} else {
			info4.text = propertyNames[suitInfo.SixIds[0] - 1] + ":+" + suitInfo.SixAddNums[0];
			info5.text = propertyNames[suitInfo.SixIds[1] - 1] + ":+" + suitInfo.SixAddNums[1];
		}
		
		twoTitle.text = suitInfo.Name + "2件效果";
		fourTitle.text = suitInfo.Name + "4件效果";
		sixTitle.text = suitInfo.Name + "6件效果";
		// Tiers are only highlighted for a worn item of quality 4 or higher; otherwise every line
		// is black. Example: 5 worn pieces light the 2 and 4 piece tiers yellow and leave the 6
		// piece tier black, 6 light all tiers, and fewer than 2 light none.
		if(propInfo.Quality < 4 || !isWear) {
			twoTitle.color = info0.color = info1.color = info2.color = info3.color = info4.color = info5.color = fourTitle.color = sixTitle.color = new Color(0,0,0,1);
		} else if(num == 6) {
			twoTitle.color = info0.color = info1.color = info2.color = info3.color = info4.color = info5.color = fourTitle.color = sixTitle.color = ColorUtil._yellow;
		} else if(num >= 4) {
			twoTitle.color = info0.color = info1.color = info2.color = info3.color = fourTitle.color = ColorUtil._yellow;
			sixTitle.color = info4.color = info5.color = new Color(0,0,0,1);
		} else if(num >= 2) {
			twoTitle.color = info0.color = info1.color = ColorUtil._yellow;
			fourTitle.color = info5.color = info4.color = info3.color = info2.color = sixTitle.color = new Color(0,0,0,1);
		} else {
			twoTitle.color = info0.color = info1.color = info2.color = info3.color = info4.color = info5.color = fourTitle.color = sixTitle.color = new Color(0,0,0,1);
		}
	}

	/// <summary>
	/// Shows fight as up to six digit sprites. Each branch activates as many leading images as the
	/// value has digits, hides the rest and picks each digit by division and remainder. Example:
	/// 4372 gives 4372/1000=4, 4372%1000/100=3, 4372%1000%100/10=7 and 4372%1000%100%10=2. Values
	/// of 1,000,000 or more are shown as 999999. fight is expected to be non-negative, since a
	/// negative value would index numSprites below zero.
	/// </summary>
	void initFightNum(int fight)
	{
		
		if(fight<10)
		{
			fightNums [0].sprite = numSprites [fight];
			
			for (int i =0; i < 1; i ++) {
				fightNums[i].gameObject.SetActive(true);
			}
			
			for (int i =1; i < fightNums.Length; i ++) {
				fightNums[i].gameObject.SetActive(false);
			}

		}
		else if(fight<100)
		{
			
			for (int i =0; i < 2; i ++) {
				fightNums[i].gameObject.SetActive(true);
			}
			
			for (int i =2; i < fightNums.Length; i ++) {
				fightNums[i].gameObject.SetActive(false);
			}

			fightNums [0].sprite = numSprites [fight/10];
			fightNums[1].sprite = numSprites[fight%10];
		}
		else if(fight<1000)
		{
			for (int i =0; i < 3; i ++) {
				fightNums[i].gameObject.SetActive(true);
			}
			
			for (int i =3; i < fightNums.Length; i ++) {
				fightNums[i].gameObject.SetActive(false);
			}

			fightNums [0].sprite = numSprites [fight/100];
			fightNums[1].sprite = numSprites[fight%100/10];
			fightNums[2].sprite = numSprites[fight%100%10];
		}
		else if(fight<10000)
		{
			for (int i =0; i < 4; i ++) {
				fightNums[i].gameObject.SetActive(true);
			}
			
			for (int i =4; i < fightNums.Length; i ++) {
				fightNums[i].gameObject.SetActive(false);
			}

			fightNums [0].sprite = numSprites [fight/1000];
			fightNums[1].sprite = numSprites[fight%1000/100];
			fightNums[2].sprite = numSprites[fight%1000%100/10];
			fightNums[3].sprite = numSprites[fight%1000%100%10];
		}
		else if(fight<100000)
		{
			for (int i =0; i < 5; i ++) {
				fightNums[i].gameObject.SetActive(true);
			}
			
			for (int i =5; i < fightNums.Length; i ++) {
				fightNums[i].gameObject.SetActive(false);
			}

			fightNums [0].sprite = numSprites [fight/10000];
			fightNums[1].sprite = numSprites[fight%10000/1000];
			fightNums[2].sprite = numSprites[fight%10000%1000/100];
			fightNums[3].sprite = numSprites[fight%10000%1000%100/10];
			fightNums[4].sprite = numSprites[fight%10000%1000%100%10];
		}
		else if(fight<1000000)
		{
			for (int i =0; i < 6; i ++) {
				fightNums[i].gameObject.SetActive(true);
			}
			
			for (int i =6; i < fightNums.Length; i ++) {
				fightNums[i].gameObject.SetActive(false);
			}

			fightNums [0].sprite = numSprites [fight/100000];
			fightNums[1].sprite = numSprites[fight%100000/10000];
			fightNums[2].sprite = numSprites[fight%100000%10000/1000];
			fightNums[3].sprite = numSprites[fight%100000%10000%1000/100];
			fightNums[4].sprite = numSprites[fight%100000%10000%1000%100/10];
			fightNums[5].sprite = numSprites[fight%100000%10000%1000%100%10];
		}
		else
		{
			for (int i =0; i < 6; i ++) {
				fightNums[i].gameObject.SetActive(true);
			}
			
			for (int i =6; i < fightNums.Length; i ++) {
				fightNums[i].gameObject.SetActive(false);
			}

			fightNums [0].sprite = numSprites [9];
			fightNums[1].sprite = numSprites[9];
			fightNums[2].sprite = numSprites[9];
			fightNums[3].sprite = numSprites[9];
			fightNums[4].sprite = numSprites[9];
			fightNums[5].sprite = numSprites[9];
		}
		
	}
	
}
