/*
 * Drives the monthly-card purchase panel. On Start it records that the panel was shown and fills
 * six icon and quality frames from prop configuration. Its buttons close the panel, open a prop
 * detail view or start payment. Closing and a successful payment both set
 * FunctionButtonManager.showTipEnd and return the panel to MapPrefabPoolManager's pool. Payment
 * success does not arrive by callback; Update polls GamePayImpl.payState each frame.
 */
using UnityEngine;
using UnityEngine.UI; 

public class MonthPayManager : MonoBehaviour {

    public Image[] icons;
    public Image[] qualitys;

    private PropInfo[] props;

    
    void Start()
    {
        // This is written every time the panel starts, before any purchase, so the key is set by
        // display alone.
        PlayerPrefs.SetInt("alReadyMonthPay", 1);
        // The loop indexes icons and qualitys with the same i, so both arrays need at least as
        // many entries as this list has ids (six).
        int[] ids = { 315401, 315501, 315601, 
                        325001, 325003, 352003 };
        props = new PropInfo[ids.Length];
        for (int i = 0; i < props.Length; i++)
        {
            props[i] = ReadConfigureInfo.getPropInfo(ids[i]);
            // Type 0 props have one icon per quality, loaded as IconPath_Quality (IconPath with
            // quality 3 gives IconPath_3); other types use IconPath alone. Each sprite is read
            // from a SpriteRenderer prefab under Resources.
            if (props[i].Type == 0)
            {
                icons[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + props[i].IconPath + "_" + props[i].Quality).sprite;
            }
            else
            {
                icons[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + props[i].IconPath).sprite;
            }
            qualitys[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + props[i].Quality).sprite;
        }
    }

    /// <summary>
    /// 购买界面关闭
    /// </summary>
    public void OnButtonClose()
    {
        // Marks the panel as dismissed and flags FunctionButtonManager to rebuild its buttons
        // before the panel despawns itself.
        PlayerPrefs.SetInt("showMonthPay", 1);
        FunctionButtonManager.updateFunctionBtns = true;
        FunctionButtonManager.showTipEnd = true;
        MapPrefabPoolManager.Instance.spawnPool.Despawn(this.transform);
    }

    void Update()
    {
        // Resetting the state to PAY_END consumes the success so it is handled once. Because
        // payState is a shared static, this check does not tell which pay call succeeded.
        if (GamePayImpl.payState == Pay_State.PAY_SUCCESS)
        {
            GamePayImpl.payState = Pay_State.PAY_END;
            FunctionButtonManager.showTipEnd = true;
            MapPrefabPoolManager.Instance.spawnPool.Despawn(this.transform);
        }
    }

    /// <summary>
    /// 第一件物品的点击事件，用于显示道具的具体信息
    /// </summary>
    public void OnIcon1Click()
    {
        // All six icon handlers share this body. The detail view is spawned beside the panel under
        // the same parent, then scaled to 1 and centred because reparenting keeps the world
        // transform.
        MapPrefabPoolManager.Instance.addPool("PropInfoView");
        GameObject propInfoView = MapPrefabPoolManager.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        propInfoView.transform.parent = this.transform.parent;
        propInfoView.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        propInfoView.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// 第二件物品的点击事件，用于显示道具的具体信息
    /// </summary>
    public void OnIcon2Click()
    {
        MapPrefabPoolManager.Instance.addPool("PropInfoView");
        GameObject propInfoView = MapPrefabPoolManager.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        propInfoView.transform.parent = this.transform.parent;
        propInfoView.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        propInfoView.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// 第三件物品的点击事件，用于显示道具的具体信息
    /// </summary>
    public void OnIcon3Click()
    {
        MapPrefabPoolManager.Instance.addPool("PropInfoView");
        GameObject propInfoView = MapPrefabPoolManager.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        propInfoView.transform.parent = this.transform.parent;
        propInfoView.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        propInfoView.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// 第四件物品的点击事件，用于显示道具的具体信息
    /// </summary>
    public void OnIcon4Click()
    {
        MapPrefabPoolManager.Instance.addPool("PropInfoView");
        GameObject propInfoView = MapPrefabPoolManager.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        propInfoView.transform.parent = this.transform.parent;
        propInfoView.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        propInfoView.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// 第五件物品的点击事件，用于显示道具的具体信息
    /// </summary>
    public void OnIcon5Click()
    {
        MapPrefabPoolManager.Instance.addPool("PropInfoView");
        GameObject propInfoView = MapPrefabPoolManager.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        propInfoView.transform.parent = this.transform.parent;
        propInfoView.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        propInfoView.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// 第六件物品的点击事件，用于显示道具的具体信息
    /// </summary>
    public void OnIcon6Click()
    {
        MapPrefabPoolManager.Instance.addPool("PropInfoView");
        GameObject propInfoView = MapPrefabPoolManager.Instance.spawnPool.Spawn("PropInfoView").gameObject;
        propInfoView.transform.parent = this.transform.parent;
        propInfoView.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        propInfoView.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// 月卡界面的购买按钮点击事件
    /// </summary>
    public void OnPayClick()
    {
        // Only requests payment; Update picks up the outcome later.
        GameManager.getPayInstance().pay(2);
    }
}
