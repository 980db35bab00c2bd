/*
 * Shows a level reward amount as digit sprites and pays it out when the button is pressed.
 * initInfo must run first, because it stores the MapManager and the amount that OnButtonClick
 * later uses. OnButtonClick adds the gold, shows a result tip, flags the top bar for refresh,
 * re-enables map touch and passes on to the pay tip before destroying the popup.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelRewardTip : MonoBehaviour
{
    public Image[] nums;
    public Sprite[] numSprites;
 
    private int money;
    private MapManager mapManager;
    
    public void OnButtonClick()
    {
        AngleInfo.Angle.Gold += money;
        mapManager.showResultTip(new string[] {"获得金币"+money});
         MapTopInfo.updateInfo=true;
        MapManager.canTouch = true;
        mapManager.dealPayTip();
        Destroy(gameObject);
    }
    public void initInfo(MapManager mapManager,int money)
    {
        this.mapManager = mapManager;
        this.money = money;
        // Each branch writes one sprite per decimal digit into a run of the six slots and hides
        // the rest, indexing numSprites by the digit value 0 to 9. Amounts under 1000 use slots 1
        // to 3 with zero padding, so 45 shows 0, 4, 5. For 2350, slots 1 to 4 get 2, 3, 5, 0 and
        // slots 0 and 5 are hidden.
        if (money < 1000)
        {
            nums[1].sprite = numSprites[money/100];
            nums[2].sprite = numSprites[money % 100 / 10];
            nums[3].sprite = numSprites[money%100%10];
            nums[0].gameObject.SetActive(false);
            nums[4].gameObject.SetActive(false);
            nums[5].gameObject.SetActive(false);
        }
        else if (money < 10000)
        {
            nums[1].sprite = numSprites[money / 1000];
            nums[2].sprite = numSprites[money % 1000 / 100];
            nums[3].sprite = numSprites[money %1000% 100 / 10];
            nums[4].sprite = numSprites[money % 1000 % 100 % 10];
            nums[0].gameObject.SetActive(false);
            nums[5].gameObject.SetActive(false);
        }
        else if (money < 100000)
        {
            nums[1].sprite = numSprites[money / 10000];
            nums[2].sprite = numSprites[money % 10000 / 1000];
            nums[3].sprite = numSprites[money % 10000 % 1000 / 100];
            nums[4].sprite = numSprites[money % 10000 % 1000 % 100 / 10];
            nums[5].sprite = numSprites[money % 10000 % 1000 % 100 % 10];
            nums[0].gameObject.SetActive(false);
        }
        else if (money < 1000000)
        {
            // Six-digit amounts fill every slot and hide none.
            nums[0].sprite = numSprites[money / 100000];
            nums[1].sprite = numSprites[money % 100000 / 10000];
            nums[2].sprite = numSprites[money % 100000 % 10000 / 1000];
            nums[3].sprite = numSprites[money % 100000 % 10000 % 1000 / 100];
            nums[4].sprite = numSprites[money % 100000 % 10000 % 1000 % 100 / 10];
            nums[5].sprite = numSprites[money % 100000 % 10000 % 1000 % 100 % 10];
        }
    }
}
