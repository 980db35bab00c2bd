/*
 * Name-selection scene. On start a random preset name fills the input field and is saved under
 * AngleName, and typed text is saved the same way. The game button records this scene as LastScene
 * before loading MapScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleManager : MonoBehaviour
{
	public GameObject inputFile;
	string[] nameStrings = new string[]{
		"__寂寞、",
		"逃兵ゞ",
		"好朋友?",
		"╃為伱變壞メ",
		"╃為伱變帥メ",
		"没有选择、",
		"丶演绎爱情丶",
		"丶爱情演绎丶",
		"本秂侑毒",
		"本秂解毒",
		"゛对妳偏愛",
		"く情丶→为谁",
		"。空白。",
		"゛流光溢彩く",
		"ˉ尾页。",
		"半邊陽光",
		"半邊陰雲",
		"忘你、不难",
		"凉薄少年",
		"劇終人散",
		"焚心劫",
		"隐匿者",
		"暗语。",
		"传统的长相°",
		"男式、香水",
		"Hey丶小姐",
		"Hey丶小哥",
		"q1n9丶悲戚",
		"目瞪ロ槑゛",
		"欠操的青春",
		"陌念别离开",
		"空有想法在身",
		"夜梦彻醉沉思",
		"玩消$∵",
		"-凉城残像",
		"笑看、人世间",
		"轻叹离别'",
		"X惟夜",
		"消失的回憶",
		"心·明白し",
		"无敌小米乐つ",
		"虚伪嘚煽情丶",
		"稻穗繁華至今",
		"王者feel",
		"つ莫紫萱",
		"我想我是疯了",
		"我想你真疯了",
		"散了就散了吧",
		"往事不堪回首",
		"男优",
		"等待苍老了谁",
		"qiang颜欢笑",
		"风流小青年&",
	};

	void Start ()
	{
		btnChoiceNameTouch ();
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {
			GamePayImpl.quitRequest ();
		}
	}

	public void btnGameTouch ()
	{
		PlayerPrefs.SetString ("LastScene", "RoleScene");
		Application.LoadLevel ("MapScene");
	}

	public void btnChoiceNameTouch ()
	{
		getRandomName ();
	}

	public void checkInputText ()
	{
		string nameString = inputFile.GetComponent<InputField> ().text;
		Debug.Log ("name=" + nameString);
		PlayerPrefs.SetString ("AngleName", nameString);
	}

	void getRandomName ()
	{
		// Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1 can
		// be picked.
		int nameNum = Random.Range (0, nameStrings.Length);
		inputFile.GetComponent<InputField> ().text = nameStrings [nameNum];
		// The name is saved at once, so leaving without editing keeps the random name.
		PlayerPrefs.SetString ("AngleName", nameStrings [nameNum]);
	}
}
