using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石商店：计费点6~11的钻石礼包
/// </summary>
public class DiamondsShopView : MonoBehaviour
{
    public Text[] diamondNums;      //各档钻石数量

    private int openStyle;          //打开方式 1地图顶部 2签到界面 3角色界面
    private int[] payPoints = { 6, 7, 8, 9, 10, 11 };       //计费点
    private int[] amounts = { 100, 170, 30, 65, 135, 5 };   //对应获得的钻石数量

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="openStyle">Open style.</param>
    public void initInfo(int openStyle)
    {
        this.openStyle = openStyle;
        if (openStyle.Equals(1))
        {
            MapTopInfo.onTipState = true;
        }
        for (int i = 0; i < amounts.Length && i < diamondNums.Length; i++)
        {
            diamondNums[i].text = amounts[i] + "";
        }
    }

    //购买某一档钻石
    private void buyDiamonds(int index)
    {
        SoundManager.getInstance().Play(SoundInfo.getMusicName(4));
        GameManager.getPayInstance().pay(payPoints[index]);
    }

    public void Buy1Click()
    {
        buyDiamonds(0);
    }

    public void Buy2Click()
    {
        buyDiamonds(1);
    }

    public void Buy3Click()
    {
        buyDiamonds(2);
    }

    public void Buy4Click()
    {
        buyDiamonds(3);
    }

    public void Buy5Click()
    {
        buyDiamonds(4);
    }

    public void Buy6Click()
    {
        buyDiamonds(5);
    }

    /// <summary>
    /// 关闭当前窗口
    /// </summary>
    public void OnBtnCloseClick()
    {
        if (openStyle.Equals(1))
        {
            MapTopInfo.onTipState = false;
        }
        SoundManager.getInstance().Play(SoundInfo.getMusicName(4));
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
    }
}
