/*
 * Drives the map screen's function buttons. initInfo stores the MapManager, draws the level-reward
 * number, and sets button visibility and positions from PlayerPrefs. Each click handler plays the
 * button sound, then spawns or instantiates a panel or starts a payment. QiFuClick, SignInClick
 * and RoleClick hand mapManager to their panels, and SignInClick calls it directly, so initInfo
 * must run first. The purchase handlers show a GamePayTip when GamePayImpl.payInAndroid is false,
 * and otherwise call pay with the same code: WingBuyClick uses 1, SuitBuyClick 2, GoldLevelClick 3
 * and RoleBuyClick 4.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FunctionButtonManager : MonoBehaviour{
	public static bool showTipEnd = false;
	public static bool updateFunctionBtns = true;

	private MapManager mapManager;
	/// <summary>
	/// Digit slots are right-aligned: index 0 holds hundreds, 1 tens and 2 units.
	/// </summary>
	public Image[] rewardLevelNUms;
	/// <summary>
	/// Indexed directly by a digit value from 0 to 9.
	/// </summary>
	public Sprite[] numSprites;
	public GameObject chengjiu;
	public GameObject lotteryBtn;
	public GameObject goldLevelBuy;
	public GameObject suitBuy;
	public GameObject roleBuy;
	public GameObject wingBuy;
	public Image tagNum;
	public Sprite[] tagNumSprites;
	public GameObject skillLight;
	public GameObject skillNew;
	public GameObject btnMore;
	public GameObject btnAbout;

	/// <summary>
	/// 界面显示初始化
	/// </summary>
	public void initInfo(MapManager mapManager){
		this.mapManager = mapManager;
		int levelRewardNum = 0;
		// Once levelRewardProgress reaches the length of the saved LevelRewardId array,
		// levelRewardNum stays 0 and chengjiu is hidden.
		if(PlayerPrefs.GetInt("levelRewardProgress") < PrefsUtil.GetArrayInt("LevelRewardId").Length){
			levelRewardNum = PrefsUtil.GetArrayInt("LevelRewardId")[PlayerPrefs.GetInt("levelRewardProgress")];
		}
		if(levelRewardNum > 0){
			chengjiu.SetActive(true);
			// For example, 7 shows only slot 2; 47 puts numSprites[4] in slot 1 and numSprites[7]
			// in slot 2 and hides slot 0; 305 gives 3, 0, 5. A value of 1000 or more shows
			// chengjiu but leaves the digit images as they were.
			if(levelRewardNum < 10){
				rewardLevelNUms[2].sprite = numSprites[levelRewardNum];
				rewardLevelNUms[0].gameObject.SetActive(false);
				rewardLevelNUms[1].gameObject.SetActive(false);
				rewardLevelNUms[2].gameObject.SetActive(true);
			}else if(levelRewardNum < 100){
				rewardLevelNUms[1].sprite = numSprites[levelRewardNum/10];
				rewardLevelNUms[2].sprite = numSprites[levelRewardNum%10];
				rewardLevelNUms[0].gameObject.SetActive(false);
				rewardLevelNUms[1].gameObject.SetActive(true);
				rewardLevelNUms[2].gameObject.SetActive(true);
			}else if(levelRewardNum < 1000){
				rewardLevelNUms[0].sprite = numSprites[levelRewardNum/100];
				rewardLevelNUms[1].sprite = numSprites[levelRewardNum%100/10];
				rewardLevelNUms[2].sprite = numSprites[levelRewardNum%100%10];
				rewardLevelNUms[0].gameObject.SetActive(true);
				rewardLevelNUms[1].gameObject.SetActive(true);
				rewardLevelNUms[2].gameObject.SetActive(true);
			}
		}else{
			chengjiu.SetActive(false);
		}

		// updateBtnInfo is public, so it can be called again on its own to refresh the buttons
		// without redrawing the reward digits.
		updateBtnInfo();

		//区分广告栏类型，根据类型设置相应的按钮显示隐藏
		if(PlayerPrefs.GetInt("CardType").Equals(1)){//更多游戏栏
			btnMore.SetActive(true);
			btnAbout.SetActive(false);
		}else if(PlayerPrefs.GetInt("CardType").Equals(3)){//关于游戏栏
			btnMore.SetActive(false);
			btnAbout.SetActive(true);
		}else{
			btnMore.SetActive(false);
			btnAbout.SetActive(false);
		}
	}

	/// <summary>
	/// Later checks can override earlier ones. For example, hasWing equal to 1 hides wingBuy even
	/// after payFailPoint_1 has shown it, while roleBuy keeps the shifted position.
	/// </summary>
	public void updateBtnInfo(){
		//初始化框架遮挡部分提示标志
		if(PlayerPrefs.HasKey("payFailPoint_1") && PlayerPrefs.GetInt("payFailPoint_1") > 0){//可购买按钮提示标志
			// roleBuy sits at x 137.6 while wingBuy is shown and at x 246.6 otherwise.
			wingBuy.SetActive(true);
			roleBuy.GetComponent<RectTransform>().localPosition = new Vector3(137.6f,-248f,0f);
		}else{
			wingBuy.SetActive(false);
			roleBuy.GetComponent<RectTransform>().localPosition = new Vector3(246.6f,-248f,0f);
		}

		if(PlayerPrefs.GetInt("hasWing") == 1){//已购买翅膀时屏蔽提示按钮
			wingBuy.SetActive(false);
		}

		// With payFailPoint_2 set, suitBuy is shown, and lotteryBtn and goldLevelBuy move to x 151
		// and 261 instead of 261 and 360.
		if(PlayerPrefs.HasKey("payFailPoint_2") && PlayerPrefs.GetInt("payFailPoint_2") > 0){//常规按钮间距改变
			lotteryBtn.GetComponent<RectTransform>().localPosition = new Vector3(151f,203.5f,0f);
			goldLevelBuy.GetComponent<RectTransform>().localPosition = new Vector3(261f,203.5f,0f);
			suitBuy.SetActive(true);
		}else{
			goldLevelBuy.GetComponent<RectTransform>().localPosition = new Vector3(360f,203.5f,0f);
			lotteryBtn.GetComponent<RectTransform>().localPosition = new Vector3(261f,203.5f,0f);
			suitBuy.SetActive(false);
		}

		//初始化按钮显示隐藏
		if(PlayerPrefs.GetInt("showLotteryTip") > 1){
			lotteryBtn.SetActive(true);
		}else{
			lotteryBtn.SetActive(false);
		}

		if(PlayerPrefs.GetInt("showGoldLevelTip") > 1){
			goldLevelBuy.SetActive(true);
			// After a purchase, the tag shows tagNumSprites indexed by the remaining
			// GoldLevelTimes, so that count must stay within the array; before any purchase, index
			// 5 is shown.
			if(PlayerPrefs.GetInt("HasBuyGold") > 0){
				tagNum.sprite = tagNumSprites[PlayerPrefs.GetInt("GoldLevelTimes")];
			}else{
				tagNum.sprite = tagNumSprites[5];
			}
		}else{
			goldLevelBuy.SetActive(false);
		}

		if(PlayerPrefs.HasKey("payFailPoint_4") && PlayerPrefs.GetInt("payFailPoint_4") > 0){//侧边绿色，可选择购买按钮
			roleBuy.SetActive(true);
		}else{
			roleBuy.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ShowSkillNew") != 0){
			skillLight.SetActive(true);
			skillNew.SetActive(true);
		}else{
			skillLight.SetActive(false);
			skillNew.SetActive(false);
		}
	}
	
	/// <summary>
	/// 开运按钮
	/// </summary>
	public void QiFuClick(){
		// The LotteryTip pool entry is added before spawning on every click.
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		Singleton<MapPrefabPoolManager>.Instance.addPool("LotteryTip");
		GameObject lotteryTip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("LotteryTip").gameObject;
		// Assigning transform.parent keeps the world transform, which is why the local scale and
		// position are reset right after.
		lotteryTip.transform.parent = this.transform.parent;
		lotteryTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		lotteryTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
		lotteryTip.GetComponent<Lotterydiamond>().initInfo(mapManager);
	}
	
	/// <summary>
	/// 金币关卡按钮
	/// </summary>
	public void GoldLevelClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		// Consuming a play: for example, 2 becomes 1, the tag switches to tagNumSprites[1],
		// IsGoldLevel and LastScene are saved, and GameScene loads. At 0 the code-3 purchase flow
		// starts instead.
		if(PlayerPrefs.GetInt("GoldLevelTimes") >= 1){
			PlayerPrefs.SetInt("GoldLevelTimes",PlayerPrefs.GetInt("GoldLevelTimes") - 1);
			tagNum.sprite = tagNumSprites[PlayerPrefs.GetInt("GoldLevelTimes")];
			PlayerPrefs.SetInt("IsGoldLevel",1);
			PlayerPrefs.SetString("LastScene", "MapScene");
			Application.LoadLevel("GameScene");
		}else{
			if(!GamePayImpl.payInAndroid){
				GameObject goldTimeTip=(GameObject)Instantiate(
					Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity) as GameObject;
				goldTimeTip.transform.parent = this.transform.parent;
				goldTimeTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
				goldTimeTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
				goldTimeTip.GetComponent<GamePayTip>().initInfo(3);
			}else{
				GameManager.getPayInstance().pay(3);
			}
		}
	}

	/// <summary>
	/// 签到类型0代表正常按钮，1代表再来一次
	/// </summary>
	public void SignInClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		// An offset of at least 1 from getTimeOff is stored as SignDayCount. Above 6, the shown
		// date, the count and the seven-slot signMark are reset, so the panel opens with count 0.
		if(mapManager.getTimeOff() >= 1){
			PlayerPrefs.SetInt("SignDayCount",mapManager.getTimeOff());
			if(PlayerPrefs.GetInt("SignDayCount") > 6){
				//重置界面数据
				PlayerPrefs.SetString("showSignDay", DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
				//重置签到天数
				PlayerPrefs.SetInt("SignDayCount",0);
				//重置签到记录
				PrefsUtil.SetArrayInt("signMark",new int[7]);
			}
		}
		Singleton<MapPrefabPoolManager>.Instance.addPool("SignTip");
		GameObject signTip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SignTip").gameObject;
		// The sign, skill and role panels attach to the grandparent, while the lottery and pay
		// tips attach to the parent.
		signTip.transform.parent = this.transform.parent.parent;
		signTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
		signTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		signTip.GetComponent<SignTip>().initInfo(mapManager,PlayerPrefs.GetInt("SignDayCount"),1);
	}
	
	/// <summary>
	/// 技能按钮
	/// </summary>
	public void skillClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		// Saving 0 makes the dismissal last, so later updateBtnInfo calls keep both markers
		// hidden.
		if(PlayerPrefs.GetInt("ShowSkillNew") != 0){//每次技能显示的话为隐藏提示
			PlayerPrefs.SetInt("ShowSkillNew",0);
			skillLight.SetActive(false);
			skillNew.SetActive(false);
		}
		Singleton<MapPrefabPoolManager>.Instance.addPool("SkillView");
		GameObject skillView = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SkillView").gameObject;
		skillView.transform.parent = this.transform.parent.parent;
		skillView.GetComponent<RectTransform>().localPosition = Vector3.zero;
		skillView.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		skillView.GetComponent<SkillViewManager>().initInfo();
	}
	
	/// <summary>
	/// 角色按钮
	/// </summary>
	public void RoleClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		Singleton<MapPrefabPoolManager>.Instance.addPool("RoleView");
		GameObject roleView = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("RoleView").gameObject;
		roleView.transform.parent = this.transform.parent.parent;
		roleView.GetComponent<RectTransform>().localPosition = Vector3.zero;
		roleView.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		roleView.GetComponent<RoleView>().initInfo(mapManager);
	}

	/// <summary>
	/// 获得限时大礼包
	/// </summary>
	public void SuitBuyClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		if(!GamePayImpl.payInAndroid){
			GameObject suitTip=(GameObject)Instantiate(
				Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity) as GameObject;
			suitTip.transform.parent = this.transform.parent;
			suitTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
			suitTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			suitTip.GetComponent<GamePayTip>().initInfo(2);
		}else{
			GameManager.getPayInstance().pay(2);
		}
	}
	
	/// <summary>
	/// 获得角色
	/// </summary>
	public void RoleBuyClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		if(!GamePayImpl.payInAndroid){
			GameObject roleTip=(GameObject)Instantiate(
				Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity) as GameObject;
			roleTip.transform.parent = this.transform.parent;
			roleTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
			roleTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			roleTip.GetComponent<GamePayTip>().initInfo(4);
		}else{
			GameManager.getPayInstance().pay(4);
		}
	}
	
	/// <summary>
	/// 获得翅膀
	/// </summary>
	public void WingBuyClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		if(!GamePayImpl.payInAndroid){
			GameObject wingTip=(GameObject)Instantiate(
				Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity) as GameObject;
			wingTip.transform.parent = this.transform.parent;
			wingTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
			wingTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			wingTip.GetComponent<GamePayTip>().initInfo(1);
		}else{
			GameManager.getPayInstance().pay(1);
		}
	}
	
	public void onMoreGameClick(){
		GamePayImpl.doMoreGame();
	}

	/// <summary>
	/// Unlike the other handlers, this plays no sound, and it creates a new AboutTip instance on
	/// every click.
	/// </summary>
	public void onAboutClick(){
		GameObject aboutTip=Instantiate(
				Resources.Load<GameObject>("Prefab/AboutTip"), Vector3.zero, Quaternion.identity) as GameObject;
		aboutTip.transform.parent = this.transform.parent;
		aboutTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
		aboutTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
	}
}
