/*
 * Shows the hero's gold, diamonds and stamina in the map's top bar, and opens the buy-gold and
 * stamina pop-ups under mapGuiLayer. Start fills the labels once. After that, setting the static
 * updateInfo flag refreshes them on the next frame, and the refresh also raises the updateInfo
 * flags of three other views. Both pop-up buttons share the static onTipState flag, so only one
 * tip opens while it is true; nothing in this class clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapTopInfo : MonoBehaviour
{
    public Text angleGold;                 //主角拥有的金币
    public Text angleDiamonds;           //主角拥有的钻石
    public Text manulText;                //主角拥有体力数量
    public Text manualTime;            //主角的体力恢复时间
    public GameObject mapGuiLayer;     //游戏场景上第2层GUI

    public static bool onTipState = false;     //界面是否有提示界面出现
    public static bool updateInfo = false;   //金钱发生变化的时候需要更新

    private GameObject buyGoldMgr;


    void Start()
    {
        this.angleGold.text = AngleInfo.Angle.Gold + "";
        this.angleDiamonds.text = AngleInfo.Angle.Diamonds + "";
        initManualInfo();
    }

    void Update()
    {
        // The flag is checked every frame and cleared before the refresh, so one set gives one
        // refresh. The same change is passed on to the grid, map hero and buy-gold views through
        // their own flags.
        if (updateInfo == true)
        {
            updateInfo = false;
            GridViewManager.updateInfo = true;
            MapAngelManager.updateInfo = true;
            BuyGoldTip.updateInfo = true;
            angleGold.text = AngleInfo.Angle.Gold + "";
            angleDiamonds.text = AngleInfo.Angle.Diamonds + "";
            initManualInfo();
        }
    }


    /// <summary>
    /// 购买金币按钮点击事件
    /// </summary>
    public void GoldBuyClick()
    {
        // Stop here while a tip is showing. The flag is set before spawning, so repeated clicks
        // cannot stack pop-ups.
        if (onTipState == true)
        {
            return;
        }
        onTipState = true;
        MapPrefabPoolManager.Instance.addPool("BuyGoldTip");
        buyGoldMgr = MapPrefabPoolManager.Instance.spawnPool.Spawn("BuyGoldTip").gameObject;
        // Setting parent keeps the world transform, so scale and local position are reset to place
        // the pop-up at 1:1 in the centre of the GUI layer.
        buyGoldMgr.transform.parent = mapGuiLayer.transform;
        buyGoldMgr.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        buyGoldMgr.GetComponent<RectTransform>().localPosition = Vector3.zero;
        buyGoldMgr.GetComponent<BuyGoldTip>().initInfo(1);
    }

    //购买钻石进入支付界面
    /// <summary>
    /// 购买钻石按钮点击时间
    /// </summary>
    public void DiamondBuyClick()
    {
        GameManager.getPayInstance().pay(7);
    }


    /// <summary>
    /// 提示界面点击事件
    /// </summary>
    public void ManualButtonClick()
    {
        if (onTipState == true)
        {
            return;
        }
        onTipState = true;
        MapPrefabPoolManager.Instance.addPool("ManualTip");
        GameObject manualTip = MapPrefabPoolManager.Instance.spawnPool.Spawn("ManualTip").gameObject;
        manualTip.transform.parent = mapGuiLayer.transform;
        manualTip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        manualTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
        manualTip.GetComponent<ManualTip>().initInfo(1);
    }


    /// <summary>
    /// 刷新体力恢复时间
    /// </summary>
    /// <param name="time"></param>
    public void updateManualTime(int time)
    {
        // Formats seconds as MM:SS after the remaining-time prefix, padding each part below 10
        // with a leading zero: 125 gives 02:05, 615 gives 10:15 and 45 gives 00:45.
        if (time >= 60)
        {
            if (time / 60 < 10)
            {
                if (time % 60 < 10)
                {
                    manualTime.text = "剩余时间 0" + time / 60 + ":0" + time % 60;
                }
                else
                {
                    manualTime.text = "剩余时间 0" + time / 60 + ":" + time % 60;
                }
            }
            else
            {
                if (time % 60 < 10)
                {
                    manualTime.text = "剩余时间 " + time / 60 + ":0" + time % 60;
                }
                else
                {
                    manualTime.text = "剩余时间 " + time / 60 + ":" + time % 60;
                }
            }
        }
        else
        {
            if (time % 60 < 10)
            {
                manualTime.text = "剩余时间 00:0" + time % 60;
            }
            else
            {
                manualTime.text = "剩余时间 00:" + time % 60;
            }
        }
    }

    public void initManualInfo()
    {
        // At 5 or more stamina the bare count is shown and the timer text cleared. Below 5 the
        // label reads like 3/5, and the timer text is left for updateManualTime to fill.
        if (AngleInfo.Angle.Manual >= 5)
        {
            manulText.text = "" + AngleInfo.Angle.Manual;
            manualTime.text = "";
        }
        else
        {
            manulText.text = AngleInfo.Angle.Manual + "/5";
        }
    }
}
