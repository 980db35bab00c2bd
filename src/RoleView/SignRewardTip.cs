/*
 * Sets this Image's sprite for a sign-in day. Days 8 and 9 use fixed sprites, and any other day
 * loads the sprite numbered signDay + 1; for example, day 2 loads Other_QianDao_3.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class SignRewardTip : MonoBehaviour
{
    public void initInfo(int signDay)
    {
		if (signDay.Equals (8))
		{
			this.gameObject.GetComponent<Image>().sprite = Resources.Load<SpriteRenderer>("Prefab/signPrefab/Other_QianDao_1TiLi").sprite;
		}
		else if (signDay.Equals(9))
		{
			this.gameObject.GetComponent<Image>().sprite = Resources.Load<SpriteRenderer>("Prefab/signPrefab/Other_QianDao_3").sprite;
		}
		else
		{
			this.gameObject.GetComponent<Image>().sprite = Resources.Load<SpriteRenderer>("Prefab/signPrefab/Other_QianDao_"+(signDay + 1)).sprite;
		}
    }

    private void DestroyEvent()
    {
        Destroy(this.gameObject);
    }
}
