/*
 * Runs the seven-day sign-in panel. initInfo reveals the day slots up to today and reads the saved
 * marks, so each past day shows either a claimed tag or a make-up button. Claiming today is free,
 * while a make-up claim costs 5 diamonds. Both kinds of claim add that day's reward, save the
 * marks array under "signMark", spawn a SignReward popup and show a text tip through MapManager.
 * The clickProtect flag blocks repeat taps until a claim finishes, and the panel returns itself to
 * the map pool on close or after today's claim.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// 每日首次登陆奖励弹框
/// </summary>
public class SignTip : MonoBehaviour {
	
	/// <summary>
	/// 日期图标集合
	/// </summary>
	public Image[]				days;
	/// <summary>
	/// 签到状态图标集合
	/// </summary>
	public Image[]				signTags;
	/// <summary>
	/// 补签按钮集合
	/// </summary>
	public GameObject[]			btn_buqians;
	/// <summary>
	/// 签到图标
	/// </summary>
	public Image				currentTag;
	/// <summary>
	/// 当前天数
	/// </summary>
	private int					currentDay;
	/// <summary>
	/// 地图主脚本
	/// </summary>
	private MapManager			mapManager;
	/// <summary>
	/// 领取保护
	/// </summary>
	private bool				clickProtect;
	/// <summary>
	/// 金币，砖石，体力
	/// </summary>
	private int[]				amounts = {10000, 10, 5, 15000, 20000, 5, 20};
	/// <summary>
	/// 签到标志集合
	/// </summary>
	private int[] 				signMarks;
	/// <summary>
	/// 对应类型
	/// </summary>
	private int[]				type = {0, 1, 2, 0, 0, 2, 1};
	/// <summary>
	/// 签到按钮
	/// </summary>
	public GameObject			btn_sign;
	/// <summary>
	/// 打开方式
	/// </summary>
	private int					openType;

	/// <summary>
	/// 初始化信息
	/// </summary>
	/// <param name="currentDay">当前天数</param>
	public void initInfo(MapManager mapManager,int currentDay,int openType){

		GamePayImpl.printLog ("sign day=" + currentDay);

		this.openType = openType;
		this.mapManager = mapManager;
		this.currentDay = currentDay;
		// Map input stays blocked until the panel is closed or today's reward is claimed, since
		// both of those set canTouch back to true.
		MapManager.canTouch = false;
		// The panel is returned with Despawn rather than destroyed, and SignCurrentDayClick leaves
		// this flag set, so it has to be cleared on every open.
		clickProtect = false;

		// currentDay is a zero-based index, so day index 3 reveals four slots; it has to stay
		// below the seven entries of amounts and type.
		for(int i=0; i<=currentDay; i++)
		{
			days[i].gameObject.SetActive(true);
		}

		//初始化签到状态
		signMarks = PrefsUtil.GetArrayInt ("signMark");
		// Only days before today get a tag or a make-up button; a mark below 1 means the day is
		// unclaimed.
		for (int i=0; i<currentDay; i++) {
			if(signMarks[i] < 1)
			{
				btn_buqians[i].gameObject.SetActive(true);
				signTags[i].gameObject.SetActive(false);
			}
			else
			{
				btn_buqians[i].gameObject.SetActive(false);
				signTags[i].gameObject.SetActive(true);
			}
		}

		//初始化当前签到信息
		if (signMarks[currentDay] < 1) {
			btn_sign.SetActive(true);
			currentTag.gameObject.SetActive(true);
			// Places the today marker 30 units to the right of that day's slot.
			currentTag.gameObject.GetComponent<RectTransform>().localPosition =  days[currentDay].gameObject.GetComponent<RectTransform>().localPosition+new Vector3 (30, 0, 0);
		} else {
			btn_sign.SetActive(false);
			currentTag.gameObject.SetActive(false);
			signTags[currentDay].gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// 当前天数领取
	/// </summary>
	public void SignCurrentDayClick(){
		// Guards against double taps; the flag is not cleared in this method because the panel
		// despawns itself at the end.
		if (clickProtect) {
			return;
		}
		clickProtect = true;

		// The reward is looked up by day index. Index 3 has type 0 and amount 15000, so it adds
		// 15000 gold; index 5 has type 2 and gives 5 stamina.
		if(type[currentDay].Equals(0))		//如果类型为0，领取金币
		{
			AngleInfo.Angle.Gold += amounts[currentDay];
		}
		else if (type[currentDay].Equals(1))
		{
			AngleInfo.Angle.Diamonds += amounts[currentDay];
		}
		else if (type[currentDay].Equals(2))
		{
			AngleInfo.Angle.Manual += amounts[currentDay];
		}

		MapTopInfo.updateInfo = true;
		signTags[currentDay].gameObject.SetActive (true);
		// Marking the day and saving the whole array stops initInfo from offering this claim again
		// on the next open.
		signMarks[currentDay] = 1;
		PrefsUtil.SetArrayInt ("signMark", signMarks);

		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));	//按钮点击音效
		MapManager.canTouch = true;
		//如果是进入地图时判定领取的，执行回调逻辑
		if (openType.Equals (2)) {
			mapManager.dealMapSceneTip();
		}

		//加载奖励展示界面
		GameObject obj = Instantiate (Resources.Load<GameObject> ("Prefab/Pool/SignReward"), Vector3.zero, Quaternion.identity); 
		// Parenting the popup to this panel's parent keeps it alive after this panel is despawned
		// below.
		obj.transform.parent = this.transform.parent;
		obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		obj.GetComponent<RectTransform>().localPosition = Vector3.zero;
		obj.GetComponent<SignRewardTip> ().initInfo (currentDay);

		//展示奖励提示文本
		if (type[currentDay].Equals (0)) {
			mapManager.showResultTip(new string[]{"获得金币"+amounts[currentDay]});
		}
		else if (type[currentDay].Equals(1)) {
			mapManager.showResultTip(new string[]{"获得钻石"+amounts[currentDay]});
		}
		else if (type[currentDay].Equals(2))
		{
			mapManager.showResultTip(new string[]{"获得体力"+amounts[currentDay]});
		}
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (this.transform);
	}

	/// <summary>
	/// 签到方法
	/// </summary>
	/// <param name="day">Day.</param>
	private void signDay(int day){

		//如果是钻石不足，则提示购买
		if(AngleInfo.Angle.Diamonds < 5)
		{
			// With fewer than 5 diamonds nothing is charged or granted; the diamond shop opens
			// instead and the guard is released so the player can retry.
			Singleton<MapPrefabPoolManager>.Instance.addPool("DiamondsShopView");
			GameObject shopView = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("DiamondsShopView").gameObject;
			shopView.transform.parent = this.transform.parent;
			shopView.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			shopView.GetComponent<RectTransform>().localPosition = Vector3.zero;
			shopView.GetComponent<DiamondsShopView>().initInfo(2);
			clickProtect = false;
			return ;
		}
		// The charge is taken before the reward is added, so a make-up claim for index 1, which
		// gives 10 diamonds, nets +5.
		AngleInfo.Angle.Diamonds -= 5;
		//签到位置，index为签到位置
		if(type[day].Equals(0))		//如果类型为0，领取金币
		{
			AngleInfo.Angle.Gold += amounts[day];
		}
		else if (type[day].Equals(1))
		{
			AngleInfo.Angle.Diamonds += amounts[day];
		}
		else if (type[day].Equals(2))
		{
			AngleInfo.Angle.Manual += amounts[day];
		}
		//按钮消失，标签显示
		btn_buqians [day].SetActive (false);
		signTags [day].gameObject.SetActive (true);
		// Released here, unlike after today's claim, because the panel stays open for more make-up
		// claims.
		clickProtect = false;
		signMarks [day] = 1;
		PrefsUtil.SetArrayInt ("signMark", signMarks);

		//加载奖励展示界面
		GameObject obj = Instantiate (Resources.Load<GameObject> ("Prefab/Pool/SignReward"), Vector3.zero, Quaternion.identity); 
		obj.transform.parent = this.transform.parent;
		obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		obj.GetComponent<RectTransform>().localPosition = Vector3.zero;
		obj.GetComponent<SignRewardTip> ().initInfo (day);

		MapTopInfo.updateInfo = true;
		//展示奖励提示文本
		if (type[day].Equals (0)) {
			mapManager.showResultTip(new string[]{"获得金币"+amounts[day]});
		}
		else if (type[day].Equals(1)) {
			mapManager.showResultTip(new string[]{"获得钻石"+amounts[day]});
		}
		else if (type[day].Equals(2))
		{
			mapManager.showResultTip(new string[]{"获得体力"+amounts[day]});
		}
	}

	/// <summary>
	/// 关闭窗口
	/// </summary>
	public void closeBtnClick(){
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));	//按钮点击音效
		MapManager.canTouch = true;
		//如果是进入地图时判定领取的，执行回调逻辑
		if (openType.Equals (2)) {
			mapManager.dealMapSceneTip();
		}
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (this.transform);
	}

	/// <summary>
	/// Each SignDayNClick handler claims day index N-1 and shares the clickProtect guard, which
	/// signDay releases.
	/// </summary>
	public void SignDay1Click(){
		if (clickProtect) {
			return;
		}
		clickProtect = true;
		signDay (0);
	}

	public void SignDay2Click(){
		if (clickProtect) {
			return;
		}
		clickProtect = true;
		signDay (1);
	}

	public void SignDay3Click(){
		if (clickProtect) {
			return;
		}
		clickProtect = true;
		signDay (2);
	}

	public void SignDay4Click(){
		if (clickProtect) {
			return;
		}
		clickProtect = true;
		signDay (3);
	}

	public void SignDay5Click(){
		if (clickProtect) {
			return;
		}
		clickProtect = true;
		signDay (4);
	}

	public void SignDay6Click(){
		if (clickProtect) {
			return;
		}
		clickProtect = true;
		signDay (5);
	}

	public void SignDay7Click(){
		if (clickProtect) {
			return;
		}
		clickProtect = true;
		signDay (6);
	}

}
