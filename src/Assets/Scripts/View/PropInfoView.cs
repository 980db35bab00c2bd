/*
 * A pooled Unity popup that shows one prop's details and lets the player wear, take off, use or
 * sell it. initPropInfo must run first on each show: it stores the prop, the owning RoleView and
 * the worn flag, and looks up any worn item in the same decoration slot. It then fills the stat
 * lines with comparison arrows, the icons and the digit images for Worth. The left button removes,
 * wears or uses the prop and the right button sells one. Both buttons change backpack counts or
 * worn ids through GamePropManager, refresh RoleView, set MapTopInfo.updateInfo and despawn the
 * view to the pool.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// Public fields are assigned on the prefab. The instance goes back to a spawn pool instead of
/// being destroyed, so any value set here stays until the next initPropInfo overwrites it or
/// clearInfo resets it.
/// </summary>
public class PropInfoView : MonoBehaviour
{
    /// <summary>
    /// Icon sprite from Resources/Prefab/IconPrefab; for Type 0 props the path also gets the
    /// quality number as a suffix.
    /// </summary>
    public Image icon;
    /// <summary>
    /// Frame sprite picked by quality, as "quality_" plus the prop's Quality value.
    /// </summary>
    public Image quality;
    /// <summary>
    /// Background sprite picked by quality, as "bottom_" plus the prop's Quality value.
    /// </summary>
    public Image iconBg;
    /// <summary>
    /// name shows the prop name tinted by ColorUtil.getQualityColor; moneyInfo shows SellMoney, the
    /// amount OnRightBtnClick adds to gold.
    /// </summary>
    public Text name,moneyInfo;
    /// <summary>
    /// The two stat lines. Each non-zero stat is written into info0 if it is still empty, otherwise
    /// into info1.
    /// </summary>
    public Text info0,info1;
    /// <summary>
    /// Difference against the worn item in the same slot, shown beside info0 and info1
    /// respectively.
    /// </summary>
    public Text changeinfo0, changeinfo1;
    /// <summary>
    /// Up or down arrow beside each difference. Only tag1 is shown and hidden here; tag0 keeps
    /// whatever active state the prefab gives it.
    /// </summary>
    public Image tag0, tag1;
    public Text desc;
    /// <summary>
    /// Required level text, written only for Type 1 props.
    /// </summary>
    public Text needLevel;
    public GameObject leftBtn;
    public GameObject rightBtn;
    /// <summary>
    /// Comparison area, hidden while the shown prop is the worn one.
    /// </summary>
    public GameObject changePart;
    /// <summary>
    /// Label image on the left button; it swaps between the take-off, wear and use sprites.
    /// </summary>
    public Image leftBtnDesc;
    /// <summary>
    /// Stat block for Type 1 props, hidden for Type 2.
    /// </summary>
    public GameObject type1Part;
    /// <summary>
    /// Text handed to roleView.showResultTip after a use or a sale.
    /// </summary>
    string resultDesc = string.Empty;
    /// <summary>
    /// The prop passed to the last initPropInfo call, which every button handler acts on.
    /// </summary>
    PropInfo propInfo;
    /// <summary>
    /// Digit sprites indexed by value, so index d must hold the image for digit d and there must be
    /// ten of them.
    /// </summary>
    public Sprite[] numSprites;
    /// <summary>
    /// Digit slots ordered from most significant. Values with six or more digits need at least six
    /// slots.
    /// </summary>
    public Image[] fightNums;

    /// <summary>
    /// Despawns rather than destroys, so the same instance can be spawned again and re-initialised.
    /// </summary>
    public void OnCloseBtnClick()
    {
        MapPrefabPoolManager.Instance.spawnPool.Despawn(transform);
    }

    /// <summary>
    /// Called from OnLeftBtnClick when the prop is not worn. Type 1 props go into the decoration
    /// slots; every other type is consumed for its effect.
    /// </summary>
    private void wearProp()
    {
        // Wearing takes one from the backpack. If the slot already holds an item it is swapped
        // out, otherwise the worn list grows.
        if (propInfo.Type.Equals(1))
        {
            GamePropManager.Instance.MinusBackPackId(propInfo.Id, 1);
            // hasOne and wearOne were set by initPropInfo's search for a worn item with the same
            // DecorationID.
            if (hasOne)
            {
                // The displaced item goes back into the backpack before its id is replaced.
                GamePropManager.Instance.addBackPackId(wearOne.Id, 1);
                // Replaces only the first occurrence of wearOne's id, so the new id takes the same
                // position. For example, worn [a, b, c] with b displaced by n gives [a, n, c].
                int[] wearIds = GamePropManager.Instance.WearDecorationIds;
                for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++)
                {
                    if (wearOne.Id.Equals(GamePropManager.Instance.WearDecorationIds[i]))
                    {
                        wearIds[i] = propInfo.Id;
                        break;
                    }
                }
                // The edited array is assigned back through the property. setSuit and
                // refrashAnglePreprotyInfos follow so they run against the new ids.
                GamePropManager.Instance.WearDecorationIds = wearIds;
                GamePropManager.Instance.setSuit();
                GamePropManager.Instance.refrashAnglePreprotyInfos();
                // The grid update gets the displaced item, since that is the prop that changed in
                // the backpack.
                roleView.angleInfoScript.updateGridView(wearOne, false, true);
            }
            else
            {
                Debug.Log("wear new one");
                // Copies the worn ids into an array one longer and puts the new id last. For
                // example, [a, b] becomes [a, b, n].
                int[] wearIds = new int[GamePropManager.Instance.WearDecorationIds.Length + 1];
                for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++)
                {
                    wearIds[i] = GamePropManager.Instance.WearDecorationIds[i];
                }
                wearIds[GamePropManager.Instance.WearDecorationIds.Length] = propInfo.Id;
                GamePropManager.Instance.WearDecorationIds = wearIds;
                GamePropManager.Instance.setSuit();
                GamePropManager.Instance.refrashAnglePreprotyInfos();
                roleView.angleInfoScript.updateGridView(propInfo, true, true);

            }
            // Null tip content for wearing, unlike the use branch below, which passes a
            // one-element array.
            roleView.showResultTip(null,string.Empty);
        }
        else
        {
            // Any prop that is not Type 1 is consumed here, whatever its id.
            GamePropManager.Instance.MinusBackPackId(propInfo.Id, 1);
            resultDesc = string.Empty;
            // Only these two ids have an effect, raising AngleInfo.Angle.Manual by 1 or by 5. Any
            // other id is still consumed, and the tip gets a single empty string.
            if (propInfo.Id.Equals(320001))
            {
                AngleInfo.Angle.Manual++;
                resultDesc = "体力增加1";
            }
            else if (propInfo.Id.Equals(320002))
            {
                AngleInfo.Angle.Manual += 5;
                resultDesc = "体力增加5";
            }
                
            roleView.showResultTip(new string[]{resultDesc},string.Empty);
            // Stats are refreshed after Manual changes, and then the grid is updated for the
            // consumed prop.
            GamePropManager.Instance.refrashAnglePreprotyInfos();
            roleView.angleInfoScript.updateGridView(propInfo, true, false);
        }
    }

    /// <summary>
    /// Called from OnLeftBtnClick when the prop is worn. It puts one back in the backpack and
    /// rebuilds the worn list without this prop's id.
    /// </summary>
    private void removeProp()
    {
        GamePropManager.Instance.addBackPackId(propInfo.Id, 1);
        // The new array is one shorter, so the copy below fills it exactly when the id appears
        // once in WearDecorationIds. For example, [a, b, c] with b removed gives [a, c], with x
        // ending at 2.
        int[] wearIds = new int[GamePropManager.Instance.WearDecorationIds.Length - 1];
        int x = 0;
        for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++)
        {
            // Every entry that differs from this id is kept in its original order, and x tracks
            // the next free index.
            if (propInfo.Id != GamePropManager.Instance.WearDecorationIds[i])
            {
                wearIds[x++] = GamePropManager.Instance.WearDecorationIds[i];
            }
        }
        GamePropManager.Instance.WearDecorationIds = wearIds;
        // Stats are recomputed from the shortened list before the role info and grid are redrawn
        // from it.
        GamePropManager.Instance.refrashAnglePreprotyInfos();
        Debug.Log("effect=" + AngleInfo.Angle.Effective);
        roleView.angleInfoScript.updateAngelInfo();
        // Unlike the wear path, which updates one grid entry, this re-initialises the whole grid
        // from roleView.
        roleView.gridViewScript.initItemData(roleView);
        roleView.showResultTip(null,string.Empty);
    }

    /// <summary>
    /// Set by the first button press and cleared only by clearInfo, so each initPropInfo allows at
    /// most one action.
    /// </summary>
    private bool onClick = false;
    /// <summary>
    /// True when the prop was opened from the worn items. It picks removeProp over wearProp and
    /// hides the sell button.
    /// </summary>
    private bool isWear;
    /// <summary>
    /// Cleared in clearInfo but set only by the Type 1 slot search, so it stays false for other
    /// types.
    /// </summary>
    private bool hasOne = false;
    /// <summary>
    /// Owner view supplied by initPropInfo, used for result tips and grid and info refreshes.
    /// </summary>
    private RoleView roleView;
    /// <summary>
    /// Starts as an empty PropInfo, so reading it is never a null access. It can keep a previous
    /// show's prop, which is why every read is gated by hasOne.
    /// </summary>
    private PropInfo wearOne = new PropInfo();
    /// <summary>
    /// Left button: take off if worn, otherwise wear or use, then close.
    /// </summary>
    public void OnLeftBtnClick()
    {
        // Ignores further clicks between the first press and despawn, so a double tap does not
        // move two items.
        if (onClick)
        {
            return;
        }

        onClick = true;

        if (isWear)
        {
            removeProp();
        }
        else
        {
            wearProp();
        }

        // Raises the static MapTopInfo.updateInfo flag after the gold, Manual or stat changes.
        MapTopInfo.updateInfo = true;

        MapPrefabPoolManager.Instance.spawnPool.Despawn(transform);
    }

    /// <summary>
    /// Sells one of the prop. The button is active only when the prop is not worn and its
    /// DecorationID is not 7.
    /// </summary>
    public void OnRightBtnClick()
    {
        if (onClick)
        {
            return;
        }

        onClick = true;

        // The count drops and the grid entry refreshes before the gold is added.
        GamePropManager.Instance.MinusBackPackId(propInfo.Id, 1);
        roleView.angleInfoScript.updateGridView(propInfo, true, false);
        // Gold rises by the same SellMoney shown in moneyInfo.
        AngleInfo.Angle.Gold += propInfo.SellMoney;
        resultDesc = "获得金币" + propInfo.SellMoney;
        roleView.showResultTip(new string[]{resultDesc},string.Empty);
        MapTopInfo.updateInfo = true;
        MapPrefabPoolManager.Instance.spawnPool.Despawn(transform);
    }

    /// <summary>
    /// Resets per-show state on the pooled instance. Without it, the second stat line or the click
    /// guard from a previous prop would carry over.
    /// </summary>
    private void clearInfo()
    {
        onClick = false;
        hasOne = false;
        info0.text = string.Empty;
        info1.text = string.Empty;
        changeinfo0.text = string.Empty;
        changeinfo1.text = string.Empty;
        tag1.gameObject.SetActive(false);
    }

    /// <summary>
    /// Must be called after spawning and before any button can act. Its argument order matters
    /// because the last step, the icons and Worth digits, runs for every type.
    /// </summary>
    public void initPropInfo(PropInfo info, RoleView roleView, bool isWear)
    {
        clearInfo();
        propInfo = info;
        this.roleView = roleView;
        this.isWear = isWear;
        // The comparison only makes sense for a prop not yet worn.
        changePart.SetActive(!isWear);
        // DecorationID 7 hides both action buttons; for those props the view is read-only.
        if (info.DecorationID.Equals(7))
        {
            rightBtn.SetActive(false);
            leftBtn.SetActive(false);
        }
        else
        {
            leftBtn.SetActive(true);
            if (isWear)
            {
                rightBtn.SetActive(false);
                // The label is read from the SpriteRenderer on a prefab in Resources. Type 2 props
                // override it again further down.
                leftBtnDesc.sprite = Resources.Load<SpriteRenderer>("Prefab/BtnName/BtnName_Xiexia").sprite;
            }
            else
            {
                rightBtn.SetActive(true);
                leftBtnDesc.sprite = Resources.Load<SpriteRenderer>("Prefab/BtnName/BtnName_ZhuangBei").sprite;
            }

        }
        // Type 1 props get the stat block and the comparison; Type 2 props get the description
        // instead.
        if (info.Type.Equals(1))
        {
            // Finds the first worn item sharing this prop's DecorationID, the one wearProp would
            // swap out. If the prop is itself worn it may match itself, but changePart is hidden
            // in that case.
            for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++)
            {
                if (ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]).DecorationID.Equals(info.DecorationID))
                {
                    wearOne = ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]);
                    hasOne = true;
                    break;
                }
            }

            // The same pattern repeats for Attack, Protect, Health, Crit and Sidestep in that
            // order. Each non-zero stat fills info0 if empty, else info1, so a third non-zero stat
            // writes over info1 again.
            if (info.AttackLevel != 0)
            {
                if (info0.text == string.Empty)
                {
                    info0.text = "攻击:+" + info.AttackLevel;
                    if (hasOne)
                    {
                        // A lower value than the worn item shows in blue with a "-" and a down
                        // arrow. For example, new 12 against worn 20 shows "-8".
                        if (info.AttackLevel < wearOne.AttackLevel)
                        {
                            changeinfo0.color = ColorUtil._blue_1;
                            changeinfo0.text = "-" + (wearOne.AttackLevel - info.AttackLevel);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            // The down arrow is turned 180 degrees, and the other branches reset
                            // the angle to zero, because the same pooled tag keeps its rotation
                            // between shows.
                            tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo0.color = ColorUtil._yellow;
                            // Reached when the value is equal or higher, so worn minus new is zero
                            // or negative and Abs turns it into the gain. For example, new 20
                            // against worn 12 shows "+8", and equal values show "+0".
                            changeinfo0.text = "+" + Mathf.Abs(wearOne.AttackLevel - info.AttackLevel);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        // With nothing worn in the slot, the full stat value counts as the gain.
                        changeinfo0.color = ColorUtil._yellow;
                        changeinfo0.text = "+" + info.AttackLevel;
                        tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
                else
                {
                    info1.text = "攻击:+" + info.AttackLevel;
                    if (hasOne)
                    {
                        if (info.AttackLevel < wearOne.AttackLevel)
                        {
                            changeinfo1.color = ColorUtil._blue_1;
                            changeinfo1.text = "-" + (wearOne.AttackLevel - info.AttackLevel);
                            // tag1 was hidden by clearInfo, so it is shown only when a second stat
                            // line is actually written.
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo1.color = ColorUtil._yellow;
                            changeinfo1.text = "+" + Mathf.Abs(wearOne.AttackLevel - info.AttackLevel);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo1.color = ColorUtil._yellow;
                        changeinfo1.text = "+" + info.AttackLevel;
                        tag1.gameObject.SetActive(true);
                        tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
            }

            // Defence follows the same slot and comparison rules as attack; it lands in info1 when
            // attack already filled info0.
            if (info.ProtectLevel != 0)
            {
                if (info0.text == string.Empty)
                {
                    info0.text = "防御:+" + info.ProtectLevel;
                    if (hasOne)
                    {
                        if (info.ProtectLevel < wearOne.ProtectLevel)
                        {
                            changeinfo0.color = ColorUtil._blue_1;
                            changeinfo0.text = "-" + (wearOne.ProtectLevel - info.ProtectLevel);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo0.color = ColorUtil._yellow;
                            changeinfo0.text = "+" + Mathf.Abs(wearOne.ProtectLevel - info.ProtectLevel);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo0.color = ColorUtil._yellow;
                        changeinfo0.text = "+" + info.ProtectLevel;
                        tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
                else
                {
                    info1.text = "防御:+" + info.ProtectLevel;
                    if (hasOne)
                    {
                        if (info.ProtectLevel < wearOne.ProtectLevel)
                        {
                            changeinfo1.color = ColorUtil._blue_1;
                            changeinfo1.text = "-" + (wearOne.ProtectLevel - info.ProtectLevel);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo1.color = ColorUtil._yellow;
                            changeinfo1.text = "+" + Mathf.Abs(wearOne.ProtectLevel - info.ProtectLevel);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo1.color = ColorUtil._yellow;
                        changeinfo1.text = "+" + info.ProtectLevel;
                        tag1.gameObject.SetActive(true);
                        tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
            }

            // Health follows the same slot and comparison rules as the stats above.
            if (info.Health != 0)
            {
                if (info0.text == string.Empty)
                {
                    info0.text = "生命:+" + info.Health;
                    if (hasOne)
                    {
                        if (info.Health < wearOne.Health)
                        {
                            changeinfo0.color = ColorUtil._blue_1;
                            changeinfo0.text = "-" + (wearOne.Health - info.Health);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo0.color = ColorUtil._yellow;
                            changeinfo0.text = "+" + Mathf.Abs(wearOne.Health - info.Health);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo0.color = ColorUtil._yellow;
                        changeinfo0.text = "+" + info.Health;
                        tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
                else
                {
                    info1.text = "生命:+" + info.Health;
                    if (hasOne)
                    {
                        if (info.Health < wearOne.Health)
                        {
                            changeinfo1.color = ColorUtil._blue_1;
                            changeinfo1.text = "-" + (wearOne.Health - info.Health);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo1.color = ColorUtil._yellow;
                            changeinfo1.text = "+" + Mathf.Abs(wearOne.Health - info.Health);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo1.color = ColorUtil._yellow;
                        changeinfo1.text = "+" + info.Health;
                        tag1.gameObject.SetActive(true);
                        tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
            }

            // Crit follows the same slot and comparison rules as the stats above.
            if (info.Crit != 0)
            {
                if (info0.text == string.Empty)
                {
                    info0.text = "暴击:+" + info.Crit;
                    if (hasOne)
                    {
                        if (info.Crit < wearOne.Crit)
                        {
                            changeinfo0.color = ColorUtil._blue_1;
                            changeinfo0.text = "-" + (wearOne.Crit - info.Crit);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo0.color = ColorUtil._yellow;
                            changeinfo0.text = "+" + Mathf.Abs(wearOne.Crit - info.Crit);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo0.color = ColorUtil._yellow;
                        changeinfo0.text = "+" + info.Crit;
                        tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
                else
                {
                    info1.text = "暴击:+" + info.Crit;
                    if (hasOne)
                    {
                        if (info.Crit < wearOne.Crit)
                        {
                            changeinfo1.color = ColorUtil._blue_1;
                            changeinfo1.text = "-" + (wearOne.Crit - info.Crit);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo1.color = ColorUtil._yellow;
                            changeinfo1.text = "+" + Mathf.Abs(wearOne.Crit - info.Crit);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo1.color = ColorUtil._yellow;
                        changeinfo1.text = "+" + info.Crit;
                        tag1.gameObject.SetActive(true);
                        tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
            }

            // Sidestep is the last stat checked, so if it is non-zero and info0 is already taken,
            // it is what info1 shows.
            if (info.Sidestep != 0)
            {
                if (info0.text == string.Empty)
                {
                    info0.text = "闪避:+" + info.Sidestep;
                    if (hasOne)
                    {
                        if (info.Sidestep < wearOne.Sidestep)
                        {
                            changeinfo0.color = ColorUtil._blue_1;
                            changeinfo0.text = "-" + (wearOne.Sidestep - info.Sidestep);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo0.color = ColorUtil._yellow;
                            changeinfo0.text = "+" + Mathf.Abs(wearOne.Sidestep - info.Sidestep);
                            tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo0.color = ColorUtil._yellow;
                        changeinfo0.text = "+" + info.Sidestep;
                        tag0.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag0.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
                else
                {
                    info1.text = "闪避:+" + info.Sidestep;
                    if (hasOne)
                    {
                        if (info.Sidestep < wearOne.Sidestep)
                        {
                            changeinfo1.color = ColorUtil._blue_1;
                            changeinfo1.text = "-" + (wearOne.Sidestep - info.Sidestep);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouDown").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
                        }
                        else
                        {
                            changeinfo1.color = ColorUtil._yellow;
                            changeinfo1.text = "+" + Mathf.Abs(wearOne.Sidestep - info.Sidestep);
                            tag1.gameObject.SetActive(true);
                            tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                            tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                        }
                    }
                    else
                    {
                        changeinfo1.color = ColorUtil._yellow;
                        changeinfo1.text = "+" + info.Sidestep;
                        tag1.gameObject.SetActive(true);
                        tag1.sprite = Resources.Load<SpriteRenderer>("Prefab/MapPool/Other_JianTouUp").sprite;
                        tag1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    }
                }
            }
            // Level text, stat block visibility and the cleared description are set only here, so
            // Type 1 props never show a description.
            needLevel.text = ("需求等级:" + info.Level + "级");
            type1Part.SetActive(true);
            desc.text = string.Empty;
        }
        else if (info.Type.Equals(2))
        {
            // Type 2 props show their description and switch the left button to the use label.
            // That overrides the label chosen above, and wearProp consumes the prop.
            desc.text = info.Desc;
            leftBtnDesc.sprite = Resources.Load<SpriteRenderer>("Prefab/BtnName/BtnName_ChiYong").sprite;
            type1Part.SetActive(false);
        }

        // Runs for every type, including types other than 1 and 2.
        name.text = info.Name;
        name.color = ColorUtil.getQualityColor(info.Quality);
        moneyInfo.text = info.SellMoney + string.Empty;
        // Only Type 0 icons are looked up per quality, as IconPath_Quality; other types use
        // IconPath alone.
        if (info.Type == 0)
        {
            icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath + "_" + info.Quality).sprite;
        }
        else
        {
            icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath).sprite;
        }
        quality.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + info.Quality).sprite;
        iconBg.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_" + info.Quality).sprite;
        // Worth is shown as digit images rather than text.
        initFightNum(info.Worth);
    }

    /// <summary>
    /// Shows the value with one image per digit and disables the unused slots. Each branch handles
    /// one digit count, up to six.
    /// </summary>
    private void initFightNum(int fight)
    {
        // Single digit: the digit is the value itself, only slot 0 stays active, and all later
        // slots are turned off.
        if (fight < 10)
        {
            fightNums[0].sprite = numSprites[fight];
            for (int i = 0; i < 1; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            for (int i = 1; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
        }
        else if (fight < 100)
        {
            for (int i = 0; i < 2; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            for (int i = 2; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            // Two digits: tens, then units. For example, 47 gives 4 and 7.
            fightNums[0].sprite = numSprites[fight / 10];
            fightNums[1].sprite = numSprites[fight % 10];
        }
        else if (fight < 1000)
        {
            for (int i = 0; i < 3; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            for (int i = 3; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            // Three digits from division and remainders. For example, 305 gives 305/100 = 3, then
            // 5/10 = 0, then 5.
            fightNums[0].sprite = numSprites[fight / 100];
            fightNums[1].sprite = numSprites[(fight % 100) / 10];
            fightNums[2].sprite = numSprites[(fight % 100) % 10];
        }
        else if (fight < 10000)
        {
            for (int i = 0; i < 4; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            for (int i = 4; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            // Four digits. For example, 4372 gives 4, then 372/100 = 3, then 72/10 = 7, then 2.
            fightNums[0].sprite = numSprites[fight / 1000];
            fightNums[1].sprite = numSprites[(fight % 1000) / 100];
            fightNums[2].sprite = numSprites[(fight % 1000 % 100) / 10];
            fightNums[3].sprite = numSprites[(fight % 1000 % 100) % 10];
        }
        else if (fight < 100000)
        {
            for (int i = 0; i < 5; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            for (int i = 5; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            // Five digits, splitting off one power of ten at a time in the same way.
            fightNums[0].sprite = numSprites[fight / 10000];
            fightNums[1].sprite = numSprites[(fight % 10000) / 1000];
            fightNums[2].sprite = numSprites[(fight % 10000 % 1000) / 100];
            fightNums[3].sprite = numSprites[(fight % 10000 % 1000 % 100) / 10];
            fightNums[4].sprite = numSprites[(fight % 10000 % 1000 % 100) % 10];
        }
        else if (fight < 1000000)
        {
            for (int i = 0; i < 6; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            for (int i = 6; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            // Six digits. For example, 120045 gives 1, 2, 0, 0, 4, 5.
            fightNums[0].sprite = numSprites[fight / 100000];
            fightNums[1].sprite = numSprites[(fight % 100000) / 10000];
            fightNums[2].sprite = numSprites[((fight % 100000) % 10000) / 1000];
            fightNums[3].sprite = numSprites[(((fight % 100000) % 10000) % 1000) / 100];
            fightNums[4].sprite = numSprites[((((fight % 100000) % 10000) % 1000) % 100) / 10];
            fightNums[5].sprite = numSprites[((((fight % 100000) % 10000) % 1000) % 100) % 10];
        }
        else
        {
            // Values of 1,000,000 or more are shown as 999999, using six slots all set to the nine
            // sprite.
            for (int i = 0; i < 6; i++)
            {
                fightNums[i].gameObject.SetActive(true);
            }
            for (int i = 6; i < fightNums.Length; i++)
            {
                fightNums[i].gameObject.SetActive(false);
            }
            fightNums[0].sprite = numSprites[9];
            fightNums[1].sprite = numSprites[9];
            fightNums[2].sprite = numSprites[9];
            fightNums[3].sprite = numSprites[9];
            fightNums[4].sprite = numSprites[9];
            fightNums[5].sprite = numSprites[9];
        }
    }
}
