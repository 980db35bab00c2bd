/*
 * Opens the result screen: stops audio and spawns a win or fail tip from the map pool under the
 * GUI layer, chosen by the static resultInfo. The Home key triggers a quit request.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour
{
	public static bool isGoldLevel = false;
	public GameObject GUILayer;
	/// <summary>
	/// Must be assigned before this component's Start runs, since Start reads IsWin from it.
	/// </summary>
	public static ResultInfo resultInfo = null;

	public void Start ()
	{
	    AudioManager.getInstance ().Stop ();
		if (resultInfo.IsWin) {
			Singleton<MapPrefabPoolManager>.Instance.addPool ("WinTip");
			GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("WinTip").gameObject;
			obj.transform.parent = GUILayer.transform;
			// Unit scale and zero local position centre the tip in the GUI layer.
			obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			obj.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			obj.GetComponent<WinTip> ().initView ();
		} else {
			Singleton<MapPrefabPoolManager>.Instance.addPool ("FailTip");
			GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("FailTip").gameObject;
			obj.transform.parent = GUILayer.transform;
			obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			obj.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			obj.GetComponent<FailTip> ().initView ();
		}
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Home)) {
			GamePayImpl.quitRequest ();
		}
	}
}
