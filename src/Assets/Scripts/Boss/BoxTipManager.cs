/*
 * Shows the prop won from a gift box. Start loads the icon and quality frame for the prop id saved
 * under showOpenTipId. A click swaps the box for the prop, and ResultScene loads one second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 开宝箱礼包
/// </summary>
public class BoxTipManager : MonoBehaviour {
	public GameObject boxObj;
	public GameObject propObj;
	public Image icon;
	public Image quality;

	public void OnButtonClick(){
		boxObj.SetActive (false);
		propObj.SetActive (true);
		StartCoroutine (wait ());
	}

	IEnumerator wait(){
		yield return new WaitForSeconds (1f);
		propObj.SetActive (false);
		Application.LoadLevel ("ResultScene");
	}

	void Start(){
		PropInfo info = ReadConfigureInfo.getPropInfo (PlayerPrefs.GetInt ("showOpenTipId"));
		// Type 0 icons have a variant per quality, so the quality number is appended to their
		// path.
		if (info.Type == 0) {
			icon.sprite = Resources.Load <SpriteRenderer> ("Prefab/IconPrefab/" + info.IconPath + "_" + info.Quality).sprite;
		} else {
			icon.sprite = Resources.Load <SpriteRenderer> ("Prefab/IconPrefab/" + info.IconPath).sprite;
		}
		quality.sprite = Resources.Load <SpriteRenderer> ("Prefab/IconPrefab/quality_" + info.Quality).sprite;
	}
}
