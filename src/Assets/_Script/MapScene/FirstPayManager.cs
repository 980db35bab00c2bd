/*
 * Fills and runs the first-purchase offer popup. Start records alReadyFirstPay and fills six icon
 * and quality slots from ReadConfigureInfo entries for a fixed id list. OnPayClick starts a
 * payment through GameManager, and Update polls the shared GamePayImpl.payState to close the popup
 * after a success. Closing by button also records showFirstPay and raises FunctionButtonManager's
 * refresh flags. Every icon click opens the same PropInfoView from the map prefab pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstPayManager : MonoBehaviour {
    public Image[] icons;
    public Image[] qualitys;

    private PropInfo[] props;

	// Use this for initialization
	void Start () {
        // Start runs only once per object, so a pooled instance that is spawned again keeps these
        // sprites and does not repeat this write.
        PlayerPrefs.SetInt("alReadyFirstPay", 1);

        // icons and qualitys need at least as many slots as there are ids here, filled in the same
        // order.
        int[] showIds = new int[]{315101,315201,315301,325001,325002,352003};
        props = new PropInfo[showIds.Length];
        for (int j = 0; j < props.Length; j++)
        {
            props[j] = ReadConfigureInfo.getPropInfo(showIds[j]);
            // For Type 0 the prefab name is IconPath, an underscore and Quality; other types use
            // IconPath alone. The quality frame always comes from quality_ followed by Quality.
            if (props[j].Type == 0)
            {
                icons[j].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + props[j].IconPath + "_" + props[j].Quality).sprite;
            }
            else
            {
                icons[j].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + props[j].IconPath).sprite;
            }

            qualitys[j].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + props[j].Quality).sprite;
        }

	}
	
	public void OnButtonClose()
    {
        PlayerPrefs.SetInt("showFirstPay",1);
        FunctionButtonManager.updateFunctionBtns = true;
        FunctionButtonManager.showTipEnd = true;
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(transform);
    }

	// Update is called once per frame
    void Update()
    {
        // payState is a shared static. Writing PAY_END consumes the success, so this branch runs
        // once per payment.
        if (GamePayImpl.payState == Pay_State.PAY_SUCCESS)
        {
            GamePayImpl.payState = Pay_State.PAY_END;
            FunctionButtonManager.showTipEnd = true;
            Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(transform);
        }
    }

    public void OnIcon1Click()
    {
        // addPool is called before every Spawn so that the PropInfoView pool is present. Each
        // click handler repeats this same body, and none passes a prop id to the view.
        Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");
        GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        // Assigning parent this way keeps the world transform, so scale and position are then
        // reset to unit scale at the parent's local origin.
        obj.transform.parent = transform.parent;
        obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    public void OnIcon2Click()
    {
        Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");
        GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        obj.transform.parent = transform.parent;
        obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    public void OnIcon3Click()
    {
        Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");
        GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        obj.transform.parent = transform.parent;
        obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    public void OnIcon4Click()
    {
        Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");
        GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        obj.transform.parent = transform.parent;
        obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    public void OnIcon5Click()
    {
        Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");
        GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        obj.transform.parent = transform.parent;
        obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    public void OnIcon6Click()
    {
        Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");
        GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        obj.transform.parent = transform.parent;
        obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    public void OnPayClick()
    {
        GameManager.getPayInstance().pay(3);
    }
}
