/*
 * Fills the character panel from the saved character record: stat texts, a rank drawn as digit
 * sprites, a right-aligned seven-digit power figure, and seven equipment slots built from the worn
 * decoration ids. initInfo keeps the RoleView, swaps the portrait and waits a frame before the
 * first fill. After that, updateAngelInfo and updateGridView are the public ways to refresh the
 * panel. Each slot refresh rebuilds the static wearDecorations list, and the slot click handlers
 * read it back to pass the chosen decoration to the RoleView.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public class AngelInfoPart : MonoBehaviour
{
    public Text name;
    public Image[] levels;
    public Image[] fightNums;
    public Sprite[] numSprites;

    public Text attackInfo;
    public Text healthInfo;
    public Text protectInfo;
    public Text sidestepInfo;
    public Text critInfo;

    public GameObject angelRoleLayer;

    public Image[] prop_icons;
    public Image[] prop_iconbgs;
    public Image[] prop_qualitys;
    public Button[] btn_props;
    public GameObject[] icon_lights;
    public GameObject[] tags;

    /// <summary>
    /// Static, so every instance shares one list. initDecorationData replaces it as a whole rather
    /// than editing it, and the icon click handlers search it for the decoration in their slot.
    /// </summary>
    public static List<PropInfo> wearDecorations;
    private RoleView roleViewScript;
    public Image roleImg;
    public GameObject btn_wing;
    /// <summary>
    /// Must run before the click handlers or updateGridView, because they call into the stored
    /// RoleView. For the portrait, a saved value of 1 or 3 loads the matching sprite; any other
    /// value keeps the sprite set in the scene.
    /// </summary>
    public void initInfo(RoleView roleViewScript)
    {
        this.roleViewScript = roleViewScript;
        if (PlayerPrefs.GetInt("AngleResourse").Equals(1)) {
            roleImg.sprite = Resources.Load<SpriteRenderer>("Prefab/role_img_1").sprite;
        } else if (PlayerPrefs.GetInt("AngleResourse").Equals(3)) {
            roleImg.sprite =Resources.Load<SpriteRenderer>("Prefab/role_img_3").sprite;
        }
 
        // The coroutine fills stats and slots a frame later, but setWingBuyState runs at once, so
        // when the wing button is hidden the slots are filled twice.
        StartCoroutine(initAngleInfo());
        setWingBuyState();
    }
    /// <summary>
    /// Full refresh of stats and slots, reading the saved record again.
    /// </summary>
    public void updateAngelInfo() {
        initBaseInfo();
        initDecorationData();
    }
    /// <summary>
    /// A positive saved count under payFailPoint_1 shows the wing button. Otherwise the button is
    /// hidden and the slots are rebuilt; a missing key counts as not positive.
    /// </summary>
    public void setWingBuyState() {
        if (PlayerPrefs.HasKey("payFailPoint_1")&&PlayerPrefs.GetInt("payFailPoint_1")>0)
        {
            btn_wing.SetActive(true);
        }
        else {
            btn_wing.SetActive(false);
            initDecorationData();
        }
    }
    /// <summary>
    /// When GamePayImpl.payInAndroid is true, purchase 1 goes straight to the pay manager.
    /// Otherwise a GamePayTip layer is created under this panel's parent, centred at unit scale,
    /// and given 1.
    /// </summary>
    public void OnBtnWingClick() {
        SoundManager.getInstance().Play(SoundInfo.getMusicName((int)MusicName.SFX_ClickButton));
       if (!GamePayImpl.payInAndroid)
        {
            GameObject layer = (GameObject)Instantiate((GameObject)Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity);
            layer.transform.parent = this.transform.parent;
            layer.GetComponent<RectTransform>().localPosition = Vector3.zero;
            layer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            layer.GetComponent<GamePayTip>().initInfo(1);
        }
        else
        {
            GameManager.getPayInstance().pay(1);
        }
    }
    /// <summary>
    /// The first yield defers the fill by a frame and the second waits one more before the guide.
    /// The guide key is deleted before the prefab is created, so the guide appears once each time
    /// the flag is saved as 1.
    /// </summary>
    IEnumerator initAngleInfo()
    {
        yield return 0;
        initBaseInfo();
        initDecorationData();
        yield return 1;
        if (PlayerPrefs.HasKey("guideRoleUp")) {
            if (PlayerPrefs.GetInt("guideRoleUp").Equals(1))
            {
                PlayerPrefs.DeleteKey("guideRoleUp");
                GameObject tip = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/RoleUpClickGuide"), Vector3.zero, Quaternion.identity);
                tip.transform.parent = this.transform.parent.parent;
                tip.transform.localScale = new Vector3(1, 1, 1);
                tip.transform.localPosition = Vector3.zero;
                tip.GetComponent<RoleUpClickGuide>().initInfo(roleViewScript);
            }
        }

    }
    /// <summary>
    /// Every value is read fresh from the saved record, so each call reflects changes made since
    /// the last refresh.
    /// </summary>
    public void initBaseInfo()
    {
        name.text = AngleInfo.Angle.Name;
        attackInfo.text = AngleInfo.Angle.AttackLevel + "";
        healthInfo.text = AngleInfo.Angle.Health + "";
        protectInfo.text = AngleInfo.Angle.ProtectLevel + "";
        sidestepInfo.text = AngleInfo.Angle.Sidestep + "";
        critInfo.text = AngleInfo.Angle.Crit + "";
        // Rank uses two digits below 100 and three from 100 on, with a leading zero for single
        // digits. Rank 7 shows 0 and 7, rank 42 shows 4 and 2, and rank 135 shows 1, 3 and 5 with
        // the third image turned on.
        if (AngleInfo.Angle.Rank < 10)
        {
            levels[0].sprite = numSprites[0];
            levels[1].sprite = numSprites[AngleInfo.Angle.Rank];
            levels[2].gameObject.SetActive(false);
        }
        else if (AngleInfo.Angle.Rank < 100)
        {
            levels[0].sprite = numSprites[AngleInfo.Angle.Rank / 10];
            levels[1].sprite = numSprites[AngleInfo.Angle.Rank % 10];
            levels[2].gameObject.SetActive(false);
        }
        else
        {
            levels[0].sprite = numSprites[AngleInfo.Angle.Rank / 100];
            levels[1].sprite = numSprites[AngleInfo.Angle.Rank % 100 / 10];
            levels[2].sprite = numSprites[AngleInfo.Angle.Rank % 100 % 10];
            levels[2].gameObject.SetActive(true);
        }
        // Power uses seven digit images, with the last digit always at index 6; each branch hides
        // the unused leading images and fills the rest from the highest digit down. For 4735,
        // indexes 0 to 2 are hidden and 3 to 6 show 4735/1000=4, 4735%1000/100=7, %100/10=3 and
        // %10=5. A value of 10,000,000 or more matches no branch and leaves the images as they
        // were.
        int num = AngleInfo.Angle.Effective;
        if (num < 10)
        {
            for (int i = 0; i < 6; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            for (int i = 6; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            fightNums[6].sprite = numSprites[num];
        }
        else if (num < 100)
        {
            for (int i = 0; i < 5; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            for (int i = 5; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            fightNums[5].sprite = numSprites[num / 10];
            fightNums[6].sprite = numSprites[num % 10];
        }
        else if (num < 1000)
        {
            for (int i = 0; i < 4; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            for (int i = 4; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            fightNums[4].sprite = numSprites[num / 100];
            fightNums[5].sprite = numSprites[num % 100 / 10];
            fightNums[6].sprite = numSprites[num % 100 % 10];
        }
        else if (num < 10000)
        {
            for (int i = 0; i < 3; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            for (int i = 3; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            fightNums[3].sprite = numSprites[num / 1000];
            fightNums[4].sprite = numSprites[num % 1000 / 100];
            fightNums[5].sprite = numSprites[num % 1000 % 100 / 10];
            fightNums[6].sprite = numSprites[num % 1000 % 100 % 10];
        }
        else if (num < 100000)
        {
            for (int i = 0; i < 2; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            for (int i = 2; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            fightNums[2].sprite = numSprites[num / 10000];
            fightNums[3].sprite = numSprites[num % 10000 / 1000];
            fightNums[4].sprite = numSprites[num % 10000 % 1000 / 100];
            fightNums[5].sprite = numSprites[num % 10000 % 1000 % 100 / 10];
            fightNums[6].sprite = numSprites[num % 10000 % 1000 % 100 % 10];
        }
        else if (num < 1000000)
        {
            for (int i = 0; i < 1; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            for (int i = 1; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            fightNums[1].sprite = numSprites[num / 100000];
            fightNums[2].sprite = numSprites[num % 100000 / 10000];
            fightNums[3].sprite = numSprites[num % 100000 % 10000 / 1000];
            fightNums[4].sprite = numSprites[num % 100000 % 10000 % 1000 / 100];
            fightNums[5].sprite = numSprites[num % 100000 % 10000 % 1000 % 100 / 10];
            fightNums[6].sprite = numSprites[num % 100000 % 10000 % 1000 % 100 % 10];
        }
        else if (num < 10000000)
        {
            for (int i = 0; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            fightNums[0].sprite = numSprites[num / 1000000];
            fightNums[1].sprite = numSprites[num % 1000000 / 100000];
            fightNums[2].sprite = numSprites[num % 1000000 % 100000 / 10000];
            fightNums[3].sprite = numSprites[num % 1000000 % 100000 % 10000 / 1000];
            fightNums[4].sprite = numSprites[num % 1000000 % 100000 % 10000 % 1000 / 100];
            fightNums[5].sprite = numSprites[num % 1000000 % 100000 % 10000 % 1000 % 100 / 10];
            fightNums[6].sprite = numSprites[num % 1000000 % 100000 % 10000 % 1000 % 100 % 10];
        }
    }
    /// <summary>
    /// Rebuilds the worn list from GamePropManager's current ids, then resets and refills the
    /// slots. The slot index is DecorationID minus one, so ids are 1-based and the seven slots
    /// cover ids 1 to 7.
    /// </summary>
    void initDecorationData() {
        wearDecorations = new List<PropInfo>();
        for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++)
        {
            wearDecorations.Add(ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]));
        }

        // All seven slots are cleared first so a slot emptied since the last refresh does not keep
        // its old icon. Lights and tags are reset only for the first six slots.
        for (int i = 0; i < 7; i++)
        {
            prop_icons[i].gameObject.SetActive(false);
            prop_qualitys[i].gameObject.SetActive(false);
            prop_iconbgs[i].gameObject.SetActive(false);
            btn_props[i].enabled = false;
            if (i < 6) {
                icon_lights[i].SetActive(false);
                tags[i].SetActive(false);
            }
        }
        for (int i = 0; i < wearDecorations.Count; i++)
        {
            // Re-enabling the Button component here is what lets the matching OnIconNButtonClick
            // pass its guard.
            btn_props[wearDecorations[i].DecorationID - 1].enabled = true;
            prop_icons[wearDecorations[i].DecorationID - 1].gameObject.SetActive(true);
            prop_qualitys[wearDecorations[i].DecorationID - 1].gameObject.SetActive(true);
            prop_iconbgs[wearDecorations[i].DecorationID - 1].gameObject.SetActive(true);
            // The icon, quality frame and background are loaded by path. The last two share the
            // Quality number, e.g. quality 3 loads quality_3 and bottom_3.
            prop_icons[wearDecorations[i].DecorationID - 1].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + wearDecorations[i].IconPath).sprite;
            prop_qualitys[wearDecorations[i].DecorationID - 1].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + wearDecorations[i].Quality).sprite;
            prop_iconbgs[wearDecorations[i].DecorationID - 1].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_" + wearDecorations[i].Quality).sprite;
            // A suit id above zero lights the slot.
            if (wearDecorations[i].SuitId > 0) {
                icon_lights[wearDecorations[i].DecorationID - 1].SetActive(true);
            } else if (wearDecorations[i].DecorationID - 1 < 6) { 
                icon_lights[wearDecorations[i].DecorationID - 1].SetActive(false);            
            }
        }
    }
    private void showDecorationInfo(PropInfo wearOne) {
        roleViewScript.showDecorationInfo(wearOne);
    }
    /// <summary>
    /// The slots are always rebuilt before the grid is touched, so they match the current saved
    /// ids. With delete true, the grid cell at the RoleView's clickSequence is removed, and wear
    /// true also plays the wear animation on the target slot. With delete false, that cell is
    /// swapped for propInfo and the animation plays. Stats are redrawn last in every case.
    /// </summary>
    public void updateGridView(PropInfo propInfo, bool delete, bool wear)
    {
        if (delete)
        {
            if (wear)
            {
                initDecorationData();
                GameObject tipObj = Instantiate(Resources.Load<GameObject>("Prefab/AnimPrefab/wearDecorationPre"), new Vector3(0, 0, 0), Quaternion.identity);
                // The animation is parented under the slot button for propInfo's DecorationID, so
                // propInfo must carry a DecorationID from 1 to 7.
                tipObj.transform.parent = btn_props[propInfo.DecorationID - 1].transform;
                tipObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                tipObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                roleViewScript.gridViewScript.removeItem(roleViewScript.clickSequence);
            }
            else {
                initDecorationData();
                roleViewScript.gridViewScript.removeItem(roleViewScript.clickSequence);
            }
        }
        else
        {
            initDecorationData();
            roleViewScript.gridViewScript.changeItem(propInfo, roleViewScript.clickSequence);
            GameObject tipObj = Instantiate(Resources.Load<GameObject>("Prefab/AnimPrefab/wearDecorationPre"), new Vector3(0, 0, 0), Quaternion.identity);
            tipObj.transform.parent = btn_props[propInfo.DecorationID - 1].transform;
            tipObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            tipObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        }
        initBaseInfo();
    }
    /// <summary>
    /// Registers the RoleUpTip pool before spawning from it, then centres the spawned tip under
    /// this panel's parent at unit scale.
    /// </summary>
    public void OnRoleUpClick() {
        Singleton<MapPrefabPoolManager>.Instance.addPool("RoleUpTip");
        GameObject roleUpTip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("RoleUpTip").gameObject;
        roleUpTip.transform.parent = transform.parent;
        roleUpTip.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        roleUpTip.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        roleUpTip.GetComponent<RoleUpTip>().initInfo(roleViewScript);
    }
    /// <summary>
    /// The seven icon handlers differ only in slot index. Each returns at once for an empty slot,
    /// and otherwise passes the first worn decoration in that slot to the RoleView.
    /// </summary>
    public void OnIcon1ButtonClick() {
        if (!btn_props[0].enabled) return;
        for (int i = 0; i < wearDecorations.Count; i++) {
            if (wearDecorations[i].DecorationID - 1 == 0) {
                showDecorationInfo(wearDecorations[i]);
                break;
            }
        }
    }
    public void OnIcon2ButtonClick() {
        if (!btn_props[1].enabled) return;
        for (int i = 0; i < wearDecorations.Count; i++)
        {
            if (wearDecorations[i].DecorationID - 1 == 1)
            {
                showDecorationInfo(wearDecorations[i]);
                break;
            }
        }
    }
    public void OnIcon3ButtonClick() {
        if (!btn_props[2].enabled) return;
        for (int i = 0; i < wearDecorations.Count; i++)
        {
            if (wearDecorations[i].DecorationID - 1 == 2)
            {
                showDecorationInfo(wearDecorations[i]);
                break;
            }
        }
    }
    public void OnIcon4ButtonClick() {
        if (!btn_props[3].enabled) return;
        for (int i = 0; i < wearDecorations.Count; i++)
        {
            if (wearDecorations[i].DecorationID - 1 == 3)
            {
                showDecorationInfo(wearDecorations[i]);
                break;
            }
        }
    }
    public void OnIcon5ButtonClick() {
        if (!btn_props[4].enabled) return;
        for (int i = 0; i < wearDecorations.Count; i++)
        {
            if (wearDecorations[i].DecorationID - 1 == 4)
            {
                showDecorationInfo(wearDecorations[i]);
                break;
            }
        }
    }
    public void OnIcon6ButtonClick() {
        if (!btn_props[5].enabled) return;
        for (int i = 0; i < wearDecorations.Count; i++)
        {
            if (wearDecorations[i].DecorationID - 1 == 5)
            {
                showDecorationInfo(wearDecorations[i]);
                break;
            }
        }
    }
    public void OnIcon7ButtonClick() {
        if (!btn_props[6].enabled) return;
        for (int i = 0; i < wearDecorations.Count; i++)
        {
            if (wearDecorations[i].DecorationID - 1 == 6)
            {
                showDecorationInfo(wearDecorations[i]);
                break;
            }
        }
    }
    /// <summary>
    /// Orders by Quality descending, then Level descending, then Id descending, and returns -1 when
    /// info1 should come first. For two items of equal quality with levels 5 and 3, the level 5
    /// item comes first.
    /// </summary>
    private int SortCompare(PropInfo info1, PropInfo info2)
    {
        int result = 0;
        if (info1.Quality > info2.Quality)
        {
            result = -1;
        }
        else if (info1.Quality < info2.Quality)
        {
            result = 1;
        }
        else if (info1.Level > info2.Level)
        {
            result = -1;
        }
        else if (info1.Level < info2.Level)
        {
            result = 1;
        }
        else if (info1.Id > info2.Id)
        {
            result = -1;
        }
        else if (info1.Id < info2.Id)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

}
