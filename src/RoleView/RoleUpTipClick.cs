/*
 * A guide prompt over RoleUpTip: one click triggers that panel's upgrade, then destroys the
 * prompt.
 */
using UnityEngine;

public class RoleUpTipClick : MonoBehaviour
{

    //创建角色等级提升说明的引用
    private RoleUpTip upTip;

    //初始化信息
    public void initInfo(RoleUpTip upTip)
    {
        this.upTip = upTip;
    }

    public void OnButtonClick()
    {
        upTip.OnUpBtnClick();

        Destroy(this.gameObject);
    }
}
