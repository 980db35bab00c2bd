/*
 * Fills one item slot from a PropInfo. Icon, quality frame and background sprites come from
 * SpriteRenderer prefabs under Resources. A highlight and tag show for props with a positive
 * SuitId, and the count text appears only above 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class LotteryItem : MonoBehaviour {
	public Image icon;
	public Image quality;
    public Text count;
    private PropInfo prop;
    public GameObject icon_light;
    public Image iconBg;
    public GameObject tag;
   
	public void initInfo(PropInfo info,int count)
	{
        
		Debug.Log("LotteryItem propId="+info.Id);
        if (info.SuitId > 0)
        {
            icon_light.SetActive(true);
            tag.SetActive(true);
        }
        else
        {
            icon_light.SetActive(false);
            tag.SetActive(false);
        }
        prop=info;
        // Each path must name a prefab holding a SpriteRenderer; the quality number picks both the
        // frame and the background.
        icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/"+info.IconPath).sprite;
		quality.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_"+info.Quality).sprite;
        iconBg.sprite= Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_" + info.Quality).sprite;
        if (count > 1)
        {
            this.count.text = count + "";
            
        }
        else
        {
            this.count.text =  string.Empty;
            
        }
       
	}
}
