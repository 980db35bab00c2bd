/*
 * Character screen opened from the map. initInfo blocks map touches and starts loadResource, which
 * first spawns the attribute part and the bag part into infoLayer; on a repeat init of the same
 * instance it only refreshes them. Clicking an item opens a suit view or a plain item view
 * depending on SuitId. showResultTip plays a timed series of pooled popups: an optional
 * suit-activation tip, each gain message, then a power-change tip. closeView restores map touch
 * and returns the screen to the pool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoleView : MonoBehaviour
{
    public GameObject infoLayer;
    /// <summary>
    /// Static, so any code can set it to ask for a wing-button refresh; the next Update of a live
    /// RoleView clears it and calls setWingBuyState.
    /// </summary>
    public static bool showWingBtn = false;
    //角色管理脚本的引用
    private RoleView roleViewScript;
    //地图管理脚本的引用
    private MapManager mapManager;

    //数据加载完成
    private bool loadEnd = false;

    //背包界面
    private GameObject gridView;

    //格子数据管理器的引用
    [HideInInspector]
    public GridViewManager gridViewScript;

    //角色属性数据
    private GameObject angelPart;

    //角色属性界面
    [HideInInspector]
    public AngelInfoPart angleInfoScript;

    //点击的编号
    public int clickSequence;

    //初始化信息
    public void initInfo(MapManager mapManager)
    {
        //禁止触摸事件
        MapManager.canTouch = false;
        this.mapManager = mapManager;
        StartCoroutine(loadResource());
    }

    //关闭角色界面
    public void closeView()
    {
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		mapManager.dealPayTip();
        MapManager.canTouch = true;
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
    }

    void Update()
    {
        if (showWingBtn)
        {
            showWingBtn = false;
            angleInfoScript.setWingBuyState();
        }
    }

    //数据加载完成
    IEnumerator loadResource()
    {
        // Waits one frame after initInfo before touching layout.
        yield return 0;

        if (loadEnd == false)
        {
            // infoLayer stays at scale zero, hiding it while the parts spawn; it is restored once
            // loading ends.
            infoLayer.GetComponent<RectTransform>().localScale = Vector3.zero;
            yield return new WaitForSeconds(0.2f);

            // This is this component itself; initGridData and the item views depend on it, so they
            // need this coroutine to have run.
            roleViewScript = this.gameObject.GetComponent<RoleView>();

            //首先加载angelInfoPart
            Singleton<MapPrefabPoolManager>.Instance.addPool("AngelInfoPart");

            //生成角色属性界面
            angelPart = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("AngelInfoPart").gameObject;
            angelPart.transform.parent = infoLayer.transform;
            angelPart.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // The attribute part sits on the left (-216) and the bag on the right (256) of
            // infoLayer.
            angelPart.GetComponent<RectTransform>().localPosition = new Vector3(-216, -2, 0);

            angleInfoScript = angelPart.GetComponent<AngelInfoPart>();
            angleInfoScript.initInfo(roleViewScript);

            // The waits spread the spawning of the two parts across frames.
            yield return new WaitForSeconds(0.3f);

            Singleton<MapPrefabPoolManager>.Instance.addPool("RoleBackPart");

            //生成背包界面
            gridView = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("RoleBackPart").gameObject;
            gridView.transform.parent = infoLayer.transform;
            gridView.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            gridView.GetComponent<RectTransform>().localPosition = new Vector3(256, -2, 0);

            gridViewScript = gridView.GetComponent<GridViewManager>();

            yield return 0;


            //初始化物品显示
            initGridData();

            yield return 0;

            loadEnd = true;

            infoLayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // loadEnd stays true on this instance, so a repeat initInfo only re-initialises the
            // existing parts instead of spawning new ones.
            angleInfoScript.initInfo(roleViewScript);

            initGridData();
        }

        // Runs in both branches so the wing button state is always refreshed after loading.
        angleInfoScript.setWingBuyState();
    }

    //初始化格子数据
    public void initGridData()
    {

        //添加图片对象
        Singleton<MapPrefabPoolManager>.Instance.addPool("BackpackItem");

        // Relies on gridViewScript and roleViewScript, which loadResource sets before calling
        // this.
        gridViewScript.initItemData(roleViewScript);
    }

    //背包物品的点击事件
    public void OnItemClick(PropInfo prop, int seq)
    {
        // Stores the clicked bag slot in the public field before the detail view opens.
        clickSequence = seq;

        // A non-zero SuitId opens the suit view, otherwise the plain item view. The last argument
        // false marks a bag item.
        if (prop.SuitId != 0)
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool("SuitInfoView");

            GameObject viewObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SuitInfoView").gameObject;
            viewObj.transform.parent = this.transform.parent;
            viewObj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            viewObj.GetComponent<RectTransform>().localPosition = new Vector3(0, -2f, 0);

            viewObj.GetComponent<SuitInfoView>().initPropInfo(prop, roleViewScript, false);
        }
        else
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");

            GameObject viewObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
            viewObj.transform.parent = this.transform.parent;
            viewObj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            viewObj.GetComponent<RectTransform>().localPosition = new Vector3(0, -2f, 0);

            viewObj.GetComponent<PropInfoView>().initPropInfo(prop, roleViewScript, false);
        }
    }

    //格子上的物品点击事件
    public void showDecorationInfo(PropInfo wearOne)
    {
        // Same routing as OnItemClick, but it passes true as the last argument and leaves
        // clickSequence unchanged.
        if (wearOne.SuitId != 0)
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool("SuitInfoView");

            GameObject viewObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SuitInfoView").gameObject;
            viewObj.transform.parent = this.transform.parent;
            viewObj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            viewObj.GetComponent<RectTransform>().localPosition = new Vector3(0, -2f, 0);

            viewObj.GetComponent<SuitInfoView>().initPropInfo(wearOne, roleViewScript, true);

        }
        else
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool("PropInfoView");

            GameObject viewObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("PropInfoView").gameObject;
            viewObj.transform.parent = this.transform.parent;
            viewObj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            viewObj.GetComponent<RectTransform>().localPosition = new Vector3(0, -2f, 0);

            viewObj.GetComponent<PropInfoView>().initPropInfo(wearOne, roleViewScript, true);
        }
    }

    //结果提示信息
    private string[] tips;
    /// <summary>
    /// Callers pass string.Empty for "no suit tip", because the coroutine compares against
    /// string.Empty.
    /// </summary>
    private string suitDesc;
    //显示结果信息
    public void showResultTip(string[] tips , string suitDesc)
    {
        this.tips = tips;
        this.suitDesc = suitDesc;
        StartCoroutine(showResultTips());
    }

    IEnumerator showResultTips()
    {
        string[] tips = this.tips;//这次请求的提示语: 连着两次请求时两个协程各用各的
        Singleton<MapPrefabPoolManager>.Instance.addPool("GetDropDesc");

        if(suitDesc != string.Empty)
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool("SuitActiveTip");
            
            GameObject suitObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SuitActiveTip").gameObject;
            suitObj.transform.parent = this.transform.parent;
            suitObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
            suitObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            
            suitObj.GetComponent<SuitActiveTip>().initInfo(suitDesc);
            
            yield return new WaitForSeconds(0.3f);
        }
        suitDesc = string.Empty;

        // Messages spawn 0.8 s apart, so the three upgrade messages from RoleUpTip take about 2.4
        // s.
        if (tips != null && tips.Length > 0)
        {
            for (int i = 0; i < tips.Length ;i++ )
            {
                GameObject descObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("GetDropDesc").gameObject;
                descObj.transform.parent = this.transform.parent;
                descObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                descObj.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
                descObj.GetComponent<GetDropDesc>().initInfo(tips[i]);
                yield return new WaitForSeconds(0.8f);
            }
            tips = null;
        }
        //战力变化提示
        if (MapManager.fightValue != AngleInfo.Angle.Effective)
        {
            // Shows only when the stored map fight value differs from the current Effective. It
            // passes the difference and the old value; for example, 1200 then 1350 gives 150 and
            // 1200.
            Singleton<MapPrefabPoolManager>.Instance.addPool("FightUpTip");

            GameObject fightUpTip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("FightUpTip").gameObject;
            fightUpTip.transform.parent = this.transform.parent;
            fightUpTip.transform.localScale = new Vector3(1, 1, 1);
            fightUpTip.transform.localPosition = Vector3.zero;
            fightUpTip.GetComponent<FightUpTip>().initInfo(AngleInfo.Angle.Effective - MapManager.fightValue, MapManager.fightValue);
            yield return new WaitForSeconds(2.0f);
        }
    }

    //钻石付款
    public void DimaondPay()
    {
        // DimaondPay, GoldPay and ManulPay each open a pooled purchase popup beside this screen
        // and pass 3 to its initInfo; RoleUpTip passes 2 to BuyGoldTip.
        Singleton<MapPrefabPoolManager>.Instance.addPool("DiamondsShopView");
        GameObject shopView = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("DiamondsShopView").gameObject;
        shopView.transform.parent = this.transform.parent;
        shopView.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        shopView.GetComponent<RectTransform>().localPosition = Vector3.zero;
        shopView.GetComponent<DiamondsShopView>().initInfo(3);
    }

    //花费天命值购买
    public void GoldPay()
    {
        //添加铜钱商店
        Singleton<MapPrefabPoolManager>.Instance.addPool("BuyGoldTip");
        GameObject buyGoldCheck = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("BuyGoldTip").gameObject;
        buyGoldCheck.transform.parent = this.transform.parent;
        buyGoldCheck.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        buyGoldCheck.GetComponent<RectTransform>().localPosition = Vector3.zero;
        buyGoldCheck.GetComponent<BuyGoldTip>().initInfo(3);
    }

    //三口书购买
    public void ManulPay()
    {
        Singleton<MapPrefabPoolManager>.Instance.addPool("ManualTip");
        GameObject shopWindow = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("ManualTip").gameObject;
        shopWindow.transform.parent = this.transform.parent;
        shopWindow.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        shopWindow.GetComponent<RectTransform>().localPosition = Vector3.zero;
        shopWindow.GetComponent<ManualTip>().initInfo(3);
    }
}
