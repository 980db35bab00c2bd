/*
 * Runs a five-item prize draw panel paid with gold or diamonds. initInfo locks map touch and
 * starts initLotteryInfo, which loads the current level's draw and drop tables, lays out preview
 * items and, on the first ever open, adds a guide arrow and button highlight. A click charges the
 * currency or opens a purchase path; lotteryTimes then rolls item ids, animates pooled items into
 * a row, pops descriptions and calls showLotteryTenText to sort the prizes. canLotteryAngin is
 * false while a draw animates and gates the repeat button and item cleanup on back, and itemObjs
 * is reused across draws until cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class Lotterydiamond : MonoBehaviour
{
    private LotteryInfo goldLottery;
    private LotteryInfo diamondLottery;
    public GameObject showLotteryPart;
    /// <summary>
    /// One description per drawn item; its length matches times.
    /// </summary>
    private string[] descTexts = new string[5];
    private string showDesc;
    /// <summary>
    /// itemObjs, itemTransforms and itemScripts are parallel arrays of length times. They are built
    /// on the first draw and reused by later draws until a close or back action despawns the items
    /// and sets itemObjs to null.
    /// </summary>
    private GameObject[] itemObjs;
    private RectTransform[] itemTransforms;
    private LotteryItem[] itemScripts;
    /// <summary>
    /// 0 for gold and 1 for diamond. The click handlers set it, and it is kept so the repeat button
    /// and initAgainInfo follow the last draw's type.
    /// </summary>
    private int lottery_type;
    /// <summary>
    /// Items per draw; diamond draws fill the last of them from the special table.
    /// </summary>
    private int times =5;
    /// <summary>
    /// True while results are on screen; it decides whether BtnCloseClick only hides the results or
    /// closes the whole panel.
    /// </summary>
    private bool showResult;
    private GameObject arrow;
    private GameObject btn_light;
    private MapManager mapManager;
    /// <summary>
    /// False from the start of a draw's animation until showLotteryTenText finishes; it is also set
    /// true when a click could not pay.
    /// </summary>
    private bool canLotteryAngin;
    private PropInfo[] lotteryProps;
    /// <summary>
    /// Worth of the worn decoration for DecorationID 1 to 6, stored at index ID minus 1 and filled
    /// in showLotteryTenText.
    /// </summary>
    private int[] wearWorths=new int[6];
    public Text goldNum,diamondNum;
    public Image againIcon;
    public Text againNum;
    public GameObject showProplayer;
    private GameObject openBox, openLight;
    private DropPropInfo diamondDropInfos;
    private DropPropInfo goldDropInfos;
    private DropPropInfo spcailDrops;
    private List<PropInfo> showProps;
    /// <summary>
    /// Scaling the result part to zero hides it without deactivating it. Map touch stays locked
    /// until BtnCloseClick closes the panel.
    /// </summary>
    public void initInfo(MapManager mapManager)
    {
        MapManager.canTouch = false;
      
        this.mapManager = mapManager;

        showLotteryPart.GetComponent<RectTransform>().localScale = Vector3.zero;
        StartCoroutine(initLotteryInfo());
    }
    /// <summary>
    /// Shows the cost of a repeat draw for the last type: 50 diamonds when lottery_type is
    /// positive, otherwise 20000 gold, matching the charges in the click handlers.
    /// </summary>
    private void initAgainInfo()
    {
        if (lottery_type > 0)
        {
            againNum.text = 50 + "";
            againIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/diamond_icon").sprite;
        }
        else
        {
            againNum.text = 20000 + "";
            againIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/gold_icon").sprite;
        }
    }

    /// <summary>
    /// Loads both draw tables for the level stored under OpenLevelId. Type 2 is the diamond table,
    /// which also names a special drop table for its last slot; type 1 is gold.
    /// </summary>
    private void readLotteryInfo()
    {
        diamondLottery = ReadConfigureInfo.ReadLotteryInfo(PlayerPrefs.GetInt("OpenLevelId"), 2);
        diamondDropInfos = ReadConfigureInfo.ReadDropInfo(diamondLottery.DropId);
        spcailDrops = ReadConfigureInfo.ReadDropInfo(diamondLottery.SpcailId);
        goldLottery = ReadConfigureInfo.ReadLotteryInfo(PlayerPrefs.GetInt("OpenLevelId"), 1);
        goldDropInfos = ReadConfigureInfo.ReadDropInfo(goldLottery.DropId);
        
    }
    /// <summary>
    /// Waits one frame before reading the configuration and another before spawning the preview
    /// items.
    /// </summary>
    private IEnumerator initLotteryInfo()
    {
        yield return 0;
         readLotteryInfo();
        goldNum.text = "20000";
        diamondNum.text = "50";
        yield return 0;
       
       
        Debug.Log("initLotteryInfo");
        
        MapPrefabPoolManager.Instance.addPool("LotteryItem");
        // Preview items run along y -254 in 110-unit steps from x -268, so item 0 sits at -268 and
        // item 2 at -48.
        for (int i = 0; i < goldLottery.ShowIds.Length; i++)
        {
            GameObject itemObj = MapPrefabPoolManager.Instance.spawnPool.Spawn("LotteryItem").gameObject;
            itemObj.transform.parent = showProplayer.transform;
           
            itemObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            
            itemObj.GetComponent<RectTransform>().localPosition = new Vector3(-268+i*110, -254, 0);
             
            itemObj.GetComponent<LotteryItem>().initInfo(ReadConfigureInfo.getPropInfo(goldLottery.ShowIds[i]), 1);
        }
        // The guide appears only when FirstOpenLottery has never been set. Setting it to 1 here
        // lets lotteryTimes remove the guide and advance the key to 2 on the first draw.
        if (!PlayerPrefs.HasKey("FirstOpenLottery"))
        {
            yield return 0;
            mapManager.buttonManager.initInfo(mapManager);
            PlayerPrefs.SetInt("FirstOpenLottery",1);
            MapPrefabPoolManager.Instance.addPool("guide_arrow");
            arrow = MapPrefabPoolManager.Instance.spawnPool.Spawn("guide_arrow").gameObject;
            arrow.transform.parent = this.transform;
            arrow.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
           
            arrow.GetComponent<RectTransform>().localPosition = new Vector3(-218, 254, 0);

            // The button highlight is instantiated rather than pooled, and it is placed under the
            // gold count's parent.
            btn_light = Instantiate(Resources.Load<GameObject>("Prefab/Pool/guide_button"), Vector3.zero, Quaternion.identity);
            btn_light.transform.parent = goldNum.transform.parent;
            btn_light.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            btn_light.GetComponent<RectTransform>().localPosition = new Vector3(0, -117, 0);
        }
    }
    /// <summary>
    /// The type is set before the balance check, so a repeat or a purchase follows gold. With 20000
    /// or more gold the method charges, flags the top bar for refresh and starts the draw;
    /// otherwise it opens the gold purchase tip and leaves canLotteryAngin true.
    /// </summary>
    public void goldLotteryClick()
    {
        
        lottery_type = 0;
        
        if (AngleInfo.Angle.Gold >= 20000)
        {
            AngleInfo.Angle.Gold -= 20000;
            MapTopInfo.updateInfo=true;
            StartCoroutine(lotteryTimes());
        }
        else
        {
            GoldPay();
            canLotteryAngin = true;
        }
        
    }
   
    /// <summary>
    /// Same flow as goldLotteryClick for a diamond draw costing 50; when the balance is short it
    /// hands off to the pay instance.
    /// </summary>
    public void diamondLotteryClick()
    {
        lottery_type = 1;
        
        if (AngleInfo.Angle.Diamonds >= 50)
        {
            AngleInfo.Angle.Diamonds -= 50;
            MapTopInfo.updateInfo = true;
            StartCoroutine(lotteryTimes());
        }
        else { 
            DimaondPay();
             canLotteryAngin = true;
        }
    }

    /// <summary>
    /// The canLotteryAngin guard keeps a second draw from starting while one is animating. The
    /// current items are hidden rather than despawned because lotteryTimes reactivates and refills
    /// them, and the last lottery_type decides which draw repeats.
    /// </summary>
    public void lotteryAnginTenClick()
    {
        if(!canLotteryAngin){
            return;
        }
        canLotteryAngin = false;
        for (int i = 0; i < itemObjs.Length; i++)
        {
            itemObjs[i].SetActive(false);
        }
        if (lottery_type > 0)
        {
            diamondLotteryClick();
        }
        else
        {
            goldLotteryClick();
        }
    }

    /// <summary>
    /// Decides where each drawn prop goes by comparing it with what the player wears in the same
    /// decoration slot.
    /// </summary>
    private void showLotteryTenText()
    {
        showProps = new List<PropInfo>();
        // DecorationID 7 is left out because the worth table has six entries.
        for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++)
        {
            PropInfo wearOne=ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]);
            if (wearOne.DecorationID != 7)
            {
                wearWorths[wearOne.DecorationID - 1] = wearOne.Worth;
            }
        }
        Debug.Log("showLotteryTenText 2");
        // A prop no better than the worn one goes straight to the backpack: worth 250 against a
        // worn 300 is stored, while worth 400 is kept for display. Entries never written hold 0,
        // so any prop with positive worth in such a slot is shown.
        for (int i = 0; i < lotteryProps.Length; i++)
        {
            if (lotteryProps[i].Worth <= wearWorths[lotteryProps[i].DecorationID-1])
            {
                GamePropManager.Instance.addBackPackId(lotteryProps[i].Id, 1);
            }
            else { 
                showProps.Add(lotteryProps[i]);
            }
        }
        Debug.Log("showLotteryTenText 3");
        // Props kept for display are passed to RewardTipManager instead of being added here; when
        // none remain, no tip is spawned.
        if (showProps.Count > 0)
        {
            MapPrefabPoolManager.Instance.addPool("RewardTipManager");
            GameObject showPropObj = MapPrefabPoolManager.Instance.spawnPool.Spawn("RewardTipManager").gameObject;
            showPropObj.transform.parent = this.transform;
            showPropObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
            showPropObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            showPropObj.GetComponent<RewardTipManager>().initInfo(showProps.ToArray());
        }
        
        // The repeat button and item cleanup reopen only now, after every prize has been sorted.
        canLotteryAngin = true;
    }
    /// <summary>
    /// Runs one paid draw. It removes the first-open guide and any box and light left from a
    /// previous draw, rolls the ids, then animates the results over several frames before handing
    /// off to showLotteryTenText.
    /// </summary>
    private IEnumerator lotteryTimes()
    {
        if (PlayerPrefs.GetInt("FirstOpenLottery").Equals(1) && arrow != null)
        {
            PlayerPrefs.SetInt("FirstOpenLottery", 2);
            MapPrefabPoolManager.Instance.spawnPool.Despawn(arrow.transform);
            btn_light.SetActive(false);
        }
        // Box and light left from a previous draw go back to the pool before new ones spawn.
        if (openBox != null)
        {
            MapPrefabPoolManager.Instance.spawnPool.Despawn(openBox.transform);
        }
        if (openLight != null)
        {
            MapPrefabPoolManager.Instance.spawnPool.Despawn(openLight.transform);
        }
        int[] propIds = new int[times];
        int roll = UnityEngine.Random.Range(0, 10000);
        int weight = 0;
        Debug.Log("lottery_type=" + lottery_type);
        // Each slot tries the drop table's mutex groups in order, with a fresh roll from 0 to 9999
        // per group, adding DropProbability values until the running total exceeds the roll. With
        // probabilities 3000 and 5000, a roll of 6500 picks the second prop, while 9000 reaches
        // only 8000 and moves on to the next group. Resetting weight to 0 on a hit ends the group
        // loop, and an empty group also leaves 0 and ends it. A slot with no hit stays 0.
        if (lottery_type > 0)
        {
            Debug.Log("drop Id=" + diamondDropInfos.Id);
            // Diamond draws fill slots 0 to times-2 from the regular table; with times at 5 that
            // is slots 0 to 3.
            for (int i = 0; i < times-1; i++)
            {
                
                for (int j = 0; j < diamondDropInfos.MutexPorps.Count; j++)
                {
                   
                    roll = UnityEngine.Random.Range(0, 10000);
                  
                    weight = 0;
                    for (int k = 0; k < diamondDropInfos.MutexPorps[j].Length; k++)
                    {
                        weight += diamondDropInfos.MutexPorps[j][k].DropProbability;
                       
                        if (roll < weight)
                        {
                            weight = 0;
                            propIds[i] = diamondDropInfos.MutexPorps[j][k].Id;
                            Debug.Log("drop propIds " + i + "=" + propIds[i]);
                            break;
                        }
                    }
                    if (weight.Equals(0))
                    {
                        break;
                    }
                }
            }
            
            
                
                // The last slot comes from the special table, and here the group loop stops once
                // that slot holds a positive id rather than testing weight.
                for (int j = 0; j < spcailDrops.MutexPorps.Count; j++)
                {

                    roll = UnityEngine.Random.Range(0, 10000);

                    weight = 0;
                    for (int k = 0; k < spcailDrops.MutexPorps[j].Length; k++)
                    {
                        weight += spcailDrops.MutexPorps[j][k].DropProbability;
                        if (roll < weight)
                        {
                            propIds[times-1] = spcailDrops.MutexPorps[j][k].Id;
                            Debug.Log("drop propIds " + (times-1) + "=" + propIds[times-1]);
                            break;
                        }
                    }
                    if (propIds[times - 1] > 0)
                    {
                        break;
                    }
                }
            
            
        }
        else
        {
            Debug.Log("drop Id=" + goldDropInfos.Id);
            // Gold draws fill every slot from the gold table using the same rolling.
            for (int i = 0; i < times; i++)
            {
                for (int j = 0; j < goldDropInfos.MutexPorps.Count; j++)
                {
                    roll = UnityEngine.Random.Range(0, 10000);
                    weight = 0;
                    for (int k = 0; k < goldDropInfos.MutexPorps[j].Length; k++)
                    {
                        weight += goldDropInfos.MutexPorps[j][k].DropProbability;
                        if (roll < weight)
                        {
                            weight = 0;
                            propIds[i] = goldDropInfos.MutexPorps[j][k].Id;
                            Debug.Log("gold drop propIds " + i + "=" + propIds[i]);
                            break;
                        }
                    }
                    if (weight.Equals(0))
                    {
                        break;
                    }
                }
            }

        }
       
        initAgainInfo();
        lotteryProps = new PropInfo[times];
        
        // The results become visible, and canLotteryAngin stays false until showLotteryTenText
        // runs, so repeats and back cleanup wait for the animation.
        showLotteryPart.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        canLotteryAngin = false;
        showResult = true;
        SoundManager.getInstance().Play(SoundInfo.getMusicName(6));
        MapPrefabPoolManager.Instance.addPool("open_box");
        MapPrefabPoolManager.Instance.addPool("open_light");
        openBox = MapPrefabPoolManager.Instance.spawnPool.Spawn("open_box").gameObject;
        openBox.transform.parent = this.transform;
        openBox.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        openBox.GetComponent<RectTransform>().localPosition = new Vector3(0, 300, 0);
        // The light appears half a second after the box.
        yield return new WaitForSeconds(0.5f);
        openLight = MapPrefabPoolManager.Instance.spawnPool.Spawn("open_light").gameObject;
        openLight.transform.parent = this.transform;
        openLight.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        openLight.GetComponent<RectTransform>().localPosition = new Vector3(-9, 57, 0);
        // A repeat draw reactivates and refills the items from the previous draw. The first draw
        // spawns them from the pool and caches their transforms and scripts.
        if (itemObjs != null)
        {
            for (int i = 0; i < times; i++)
            {
                itemObjs[i].SetActive(true);
                lotteryProps[i] = (ReadConfigureInfo.getPropInfo(propIds[i]));
                   itemTransforms[i].localScale=new Vector3(0,0,1);
                    itemTransforms[i].localPosition =Vector3.zero;
                    itemScripts[i].initInfo(lotteryProps[i],1);
                    descTexts[i] = "获得道具" + lotteryProps[i].Name;
                   
                itemTransforms[i].localScale=new Vector3(1,1,1);
                // rate makes t reach 1 in about 0.3 seconds. easeOutBack can carry an item past
                // its slot before the final assignment snaps it to x = -240 + i*120, so item 0
                // lands at -240 and item 4 at 240. Items move one after another because each loop
                // yields once per frame.
                float rate = 1 / 0.3f;
                float t = 0;
                while (t < 1)
                {
                    t = t + Time.deltaTime * rate;
                    itemTransforms[i].localPosition = Vector3.Lerp(Vector3.zero, new Vector3(-240 + i * 120, 40, 0), Tween.easeOutBack(0, 1, t));
                    yield return 0;
                }
                itemTransforms[i].localPosition = new Vector3(-240 + i * 120, 40, 0);
            }
        }
        else
        {
            itemObjs = new GameObject[times];
            itemTransforms = new RectTransform[times];
            itemScripts = new LotteryItem[times];
            for (int i = 0; i < times; i++)
            {
                lotteryProps[i] = (ReadConfigureInfo.getPropInfo(propIds[i]));
                itemObjs[i] = MapPrefabPoolManager.Instance.spawnPool.Spawn("LotteryItem").gameObject;
               
                itemObjs[i].transform.parent = this.transform;
                itemTransforms[i] = itemObjs[i].GetComponent<RectTransform>();
                itemScripts[i] = itemObjs[i].GetComponent<LotteryItem>();
                itemTransforms[i].localScale = new Vector3(0, 0, 1);
                itemTransforms[i].localPosition = Vector3.zero;
                itemScripts[i].initInfo(lotteryProps[i], 1);
                    descTexts[i] = "获得道具" + lotteryProps[i].Name;
                itemTransforms[i].localScale = new Vector3(1, 1, 1);
                // Same 0.3-second eased move as the reuse branch.
                float rate = 1 / 0.3f;
                float t = 0;
                while (t < 1)
                {
                    t = t + Time.deltaTime * rate;
                    itemTransforms[i].localPosition = Vector3.Lerp(Vector3.zero, new Vector3(-240 + i * 120, 40, 0), Tween.easeOutBack(0, 1, t));
                    yield return 0;
                }
                itemTransforms[i].localPosition = new Vector3(-240 + i * 120, 40, 0);
            }
        }
        // Spawns one description popup per item, 0.3 seconds apart, then pauses 0.6 seconds before
        // the prizes are sorted.
        for (int i = 0; i < times; i++)
        {
            GameObject desc=MapPrefabPoolManager.Instance.spawnPool.Spawn("GetDropDesc").gameObject;
            desc.transform.parent=gameObject.transform;
            desc.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            desc.GetComponent<RectTransform>().localPosition = new Vector3(0, 0);
            desc.GetComponent<GetDropDesc>().initInfo(descTexts[i]);
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(0.6f);
        showLotteryTenText();
    }
    /// <summary>
    /// Works in two steps. While results are showing, a press only clears the box, light and items
    /// and hides the result part. The next press restores map touch, notifies the MapManager,
    /// despawns the items and returns this panel to the pool.
    /// </summary>
    public void BtnCloseClick()
    {
        MapManager.canTouch = false;
        SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
        if (showResult)
        {
            if (openBox != null)
            {
                MapPrefabPoolManager.Instance.spawnPool.Despawn(openBox.transform);
            }
            if (openLight != null)
            {
                MapPrefabPoolManager.Instance.spawnPool.Despawn(openLight.transform);
            }
            if (itemObjs != null)
            {
                Debug.Log("itemObjs!=null");
                for (int i = 0; i < itemObjs.Length; i++)
                {
                    itemObjs[i].SetActive(false);
                }
            }
            showResult = false;
            showLotteryPart.GetComponent<RectTransform>().localScale = Vector3.zero;
           
        }
        else
        {
            
            
                MapManager.canTouch = true;
                mapManager.chargeFightChange();
                mapManager.dealPayTip();
             
                if (itemObjs != null)
                {
                    for (int i = 0; i < itemObjs.Length; i++)
                    {
                        Debug.Log("Despawn itemObjs");
                        MapPrefabPoolManager.Instance.spawnPool.Despawn(itemObjs[i].transform);
                    }
                    // Clearing the reference makes a later draw on this pooled panel spawn fresh
                    // items.
                    itemObjs = null;
                }
                MapPrefabPoolManager.Instance.spawnPool.Despawn(this.transform);
            
           
        }
    }
    /// <summary>
    /// Hides the results but never closes the panel.
    /// </summary>
    public void BtnBackClick()
    {
   

        if (openBox != null)
        {
            MapPrefabPoolManager.Instance.spawnPool.Despawn(openBox.transform);
        }
        if (openLight != null)
        {
            MapPrefabPoolManager.Instance.spawnPool.Despawn(openLight.transform);
        }
        MapManager.canTouch = false;
        SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
        
        for (int i = 0; canLotteryAngin && itemObjs != null && i < itemObjs.Length; i++)
        {
            MapPrefabPoolManager.Instance.spawnPool.Despawn(itemObjs[i].transform);

        }
        if (canLotteryAngin)    //抽奖还没结束时道具留给抽奖协程, 抽完照常发放
            itemObjs = null;

        // Clearing showResult means the next BtnCloseClick goes straight to closing the panel.
        showResult = false;
        
         showLotteryPart.GetComponent<RectTransform>().localScale = Vector3.zero;
    }


    public void DimaondPay()
    {
        GameManager.getPayInstance().pay(7);
    }
    /// <summary>
    /// Spawns the gold purchase tip under this panel's parent rather than under the panel itself.
    /// </summary>
    public void GoldPay()
    {
        MapPrefabPoolManager.Instance.addPool("BuyGoldTip");
        GameObject gold = MapPrefabPoolManager.Instance.spawnPool.Spawn("BuyGoldTip").gameObject;
        gold.transform.parent = this.transform.parent;
        gold.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        gold.GetComponent<RectTransform>().localPosition = Vector3.zero;
            gold.GetComponent<BuyGoldTip>().initInfo(2);
    }
}
