/*
 * Shows the character's name, head image, level and fight value on the map screen, drawing each
 * number as one sprite per digit. initAngleInfo must run first: it stores the MapManager that
 * angelIconClick later passes to the role view, and it does the first fill. After that, setting
 * the static updateInfo flag anywhere makes Update redraw the level and fight value from
 * AngleInfo.Angle on the next frame. Digit images are switched on or off so that only as many are
 * visible as the number needs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapAngelManager : MonoBehaviour {
	public Text angleName;
	/// <summary>
	/// Slot 0 holds the leading digit, so a value with n digits shows slots 0 to n-1.
	/// </summary>
	public Image[] fightNums;      //战斗力显示的位数，规定为7位整数
	/// <summary>
	/// Indexed directly by digit value, so entries 0 to 9 must be the sprites for those digits.
	/// </summary>
	public Sprite[] fightNumSprites;   //战力数字图片
	/// <summary>
	/// setAngleLevel uses five slots: slot 1 alone for one digit, slots 3 and 4 for two digits, and
	/// slots 0 to 2 for three.
	/// </summary>
	public Image[] angleLevels;    //角色等级显示,规定为3位整数
	public Sprite[] levelNumSprites;  //等级数字图片  
	public Image angelHead;
	private MapManager mapManager;


	//==================== Update 函数相关 ====================//
	public static bool updateInfo = false;
	
	void Update() 
	{
		// Polled every frame, and reset before redrawing, so each request causes one refresh.
		if(updateInfo)
		{
			updateInfo = false;
			setAngleLevel(AngleInfo.Angle.Rank);
			initFightValue();
		}
	}

	/// <summary>
	/// 设置等级显示
	/// </summary>
	/// <param name="level">Level.</param>
	public void setAngleLevel(int level)
	{
		// Example: level 7 shows only slot 1. Level 57 hides slots 0 to 2 and shows 5 in slot 3
		// and 7 in slot 4. Level 123 shows 1, 2 and 3 in slots 0 to 2.
		if(level < 10)
		{
			angleLevels[0].gameObject.SetActive(false);
			angleLevels[1].gameObject.SetActive(true);
			angleLevels[2].gameObject.SetActive(false);
			angleLevels[3].gameObject.SetActive(false);
			angleLevels[4].gameObject.SetActive(false);
			
			angleLevels[1].sprite = levelNumSprites[level];
		}
		else if(level < 100)
		{
			angleLevels[0].gameObject.SetActive(false);
			angleLevels[1].gameObject.SetActive(false);
			angleLevels[2].gameObject.SetActive(false);
			angleLevels[3].gameObject.SetActive(true);
			angleLevels[4].gameObject.SetActive(true);
			
			angleLevels[3].sprite = levelNumSprites[level/10];
			angleLevels[4].sprite = levelNumSprites[level%10];
		}
		else if(level < 1000)
		{
			angleLevels[0].gameObject.SetActive(true);
			angleLevels[1].gameObject.SetActive(true);
			angleLevels[2].gameObject.SetActive(true);
			angleLevels[3].gameObject.SetActive(false);
			angleLevels[4].gameObject.SetActive(false);
			
			angleLevels[0].sprite = levelNumSprites[level/100];
			angleLevels[1].sprite = levelNumSprites[level%100/10];
			angleLevels[2].sprite = levelNumSprites[level%100%10];
		}
		else
		{
			// Levels of 1000 or more are shown as 999.
			angleLevels[0].gameObject.SetActive(true);
			angleLevels[1].gameObject.SetActive(true);
			angleLevels[2].gameObject.SetActive(true);
			angleLevels[3].gameObject.SetActive(false);
			angleLevels[4].gameObject.SetActive(false);
			
			angleLevels[0].sprite = levelNumSprites[9];
			angleLevels[1].sprite = levelNumSprites[9];
			angleLevels[2].sprite = levelNumSprites[9];
		}
	}

	/// <summary>
	/// 初始化角色信息
	/// </summary>
	public void initAngleInfo(MapManager mapManager) 
	{
		// Kept only for angelIconClick, which hands it to the role view.
		this.mapManager = mapManager;
		angleName.text = AngleInfo.Angle.Name;
		initFightValue();
		setAngleLevel(AngleInfo.Angle.Rank);
		// Loads a SpriteRenderer prefab whose name ends in the stored AngleResourse number (2
		// loads MainUI_Hero02) and copies only its sprite to the head image.
		angelHead.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/MainUI_Hero0"+ PlayerPrefs.GetInt("AngleResourse")).sprite;

	}
	/// <summary>
	/// 角色头像点击
	/// </summary>
	public void angelIconClick() 
	{
		// Plays sound 3, then spawns the role view from the shared pool, parents it to this
		// object's grandparent, and centres it at unit scale.
		SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
		Singleton<MapPrefabPoolManager>.Instance.addPool("RoleView");
		GameObject roleInfo =Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("RoleView").gameObject;
		roleInfo.transform.parent = transform.parent.parent;
		roleInfo.GetComponent<RectTransform>().localPosition = Vector3.zero;
		roleInfo.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		// Passes the MapManager stored by initAngleInfo, so the click relies on initAngleInfo
		// having run.
		roleInfo.GetComponent<RoleView>().initInfo(mapManager);
	}

	/// <summary>
	/// 设置战力显示
	/// </summary>
	private void initFightValue()
	{
		// Each branch picks the digit count from the value's size, shows that many slots and fills
		// them from the left. For example, 4207 becomes 4, 2, 0, 7 from 4207/1000, 4207%1000/100,
		// 4207%1000%100/10 and 4207%1000%100%10.
		int fp = AngleInfo.Angle.Effective;
		if(fp < 10)
		{
			fightNums[0].gameObject.SetActive(true);
			fightNums[1].gameObject.SetActive(false);
			fightNums[2].gameObject.SetActive(false);
			fightNums[3].gameObject.SetActive(false);
			fightNums[4].gameObject.SetActive(false);
			fightNums[5].gameObject.SetActive(false);
			fightNums[6].gameObject.SetActive(false);
			
			fightNums[0].sprite = fightNumSprites[fp];
		}
		else if(fp < 100)
		{
			fightNums[0].gameObject.SetActive(true);
			fightNums[1].gameObject.SetActive(true);
			fightNums[2].gameObject.SetActive(false);
			fightNums[3].gameObject.SetActive(false);
			fightNums[4].gameObject.SetActive(false);
			fightNums[5].gameObject.SetActive(false);
			fightNums[6].gameObject.SetActive(false);
			
			fightNums[0].sprite = fightNumSprites[fp/10];
			fightNums[1].sprite = fightNumSprites[fp%10];
		}
		else if(fp < 1000)
		{
			fightNums[0].gameObject.SetActive(true);
			fightNums[1].gameObject.SetActive(true);
			fightNums[2].gameObject.SetActive(true);
			fightNums[3].gameObject.SetActive(false);
			fightNums[4].gameObject.SetActive(false);
			fightNums[5].gameObject.SetActive(false);
			fightNums[6].gameObject.SetActive(false);
			
			fightNums[0].sprite = fightNumSprites[fp/100];
			fightNums[1].sprite = fightNumSprites[fp%100/10];
			fightNums[2].sprite = fightNumSprites[fp%100%10];
		}
		else if(fp < 10000)
		{
			fightNums[0].gameObject.SetActive(true);
			fightNums[1].gameObject.SetActive(true);
			fightNums[2].gameObject.SetActive(true);
			fightNums[3].gameObject.SetActive(true);
			fightNums[4].gameObject.SetActive(false);
			fightNums[5].gameObject.SetActive(false);
			fightNums[6].gameObject.SetActive(false);
			
			fightNums[0].sprite = fightNumSprites[fp/1000];
			fightNums[1].sprite = fightNumSprites[fp%1000/100];
			fightNums[2].sprite = fightNumSprites[fp%1000%100/10];
			fightNums[3].sprite = fightNumSprites[fp%1000%100%10];
		}
		else if(fp < 100000)
		{
			fightNums[0].gameObject.SetActive(true);
			fightNums[1].gameObject.SetActive(true);
			fightNums[2].gameObject.SetActive(true);
			fightNums[3].gameObject.SetActive(true);
			fightNums[4].gameObject.SetActive(true);
			fightNums[5].gameObject.SetActive(false);
			fightNums[6].gameObject.SetActive(false);
			
			fightNums[0].sprite = fightNumSprites[fp/10000];
			fightNums[1].sprite = fightNumSprites[fp%10000/1000];
			fightNums[2].sprite = fightNumSprites[fp%10000%1000/100];
			fightNums[3].sprite = fightNumSprites[fp%10000%1000%100/10];
			fightNums[4].sprite = fightNumSprites[fp%10000%1000%100%10];
		}
		else if(fp < 1000000)
		{
			fightNums[0].gameObject.SetActive(true);
			fightNums[1].gameObject.SetActive(true);
			fightNums[2].gameObject.SetActive(true);
			fightNums[3].gameObject.SetActive(true);
			fightNums[4].gameObject.SetActive(true);
			fightNums[5].gameObject.SetActive(true);
			fightNums[6].gameObject.SetActive(false);
			
			fightNums[0].sprite = fightNumSprites[fp/100000];
			fightNums[1].sprite = fightNumSprites[fp%100000/10000];
			fightNums[2].sprite = fightNumSprites[fp%100000%10000/1000];
			fightNums[3].sprite = fightNumSprites[fp%100000%10000%1000/100];
			fightNums[4].sprite = fightNumSprites[fp%100000%10000%1000%100/10];
			fightNums[5].sprite = fightNumSprites[fp%100000%10000%1000%10%10];
		}
		else if(fp < 10000000)
		{
			// Seven digits is the most this display handles; values of 10,000,000 or more match no
			// branch and leave the previous digits on screen.
			fightNums[0].gameObject.SetActive(true);
			fightNums[1].gameObject.SetActive(true);
			fightNums[2].gameObject.SetActive(true);
			fightNums[3].gameObject.SetActive(true);
			fightNums[4].gameObject.SetActive(true);
			fightNums[5].gameObject.SetActive(true);
			fightNums[6].gameObject.SetActive(true);
			
			fightNums[0].sprite = fightNumSprites[fp/1000000];
			fightNums[1].sprite = fightNumSprites[fp%1000000/100000];
			fightNums[2].sprite = fightNumSprites[fp%1000000%100000/10000];
			fightNums[3].sprite = fightNumSprites[fp%1000000%100000%10000/1000];
			fightNums[4].sprite = fightNumSprites[fp%1000000%100000%10000%1000/100];
			fightNums[5].sprite = fightNumSprites[fp%1000000%100000%10000%100%100/10];
			fightNums[6].sprite = fightNumSprites[fp%1000000%100000%10000%100%100%10];
		}
	}
}
