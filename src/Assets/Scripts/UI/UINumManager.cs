/*
 * Draws a non-negative integer of up to five digits as a row of digit images. drawNum shows as
 * many entries of nums as the number has digits and gives each one the sprite for its digit. It
 * then lines them up left to right from nums[0], whose position is left as is. Start draws 12345
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UINumManager: UIBehaviour
{
	public Image[] nums;


	/// <summary>
	/// Indexed by digit value, so entries 0 to 9 must be the sprites for those digits.
	/// </summary>
	public Sprite[] sprites;

	void Start()
	{
		drawNum(12345);

	}

	public void drawNum(int num)
	{
		if (nums == null || nums.Length == 0)
		{
			return;
		}
		// The digit count comes from the decimal string: 305 has length 3, so nums[0] to nums[2]
		// show and the rest hide. nums needs at least as many entries as the digits drawn.
		for (int i = 0; i < nums.Length; i++)
			nums[i].gameObject.SetActive(i < num.ToString().Length);

		// Each branch handles one digit count. A value of 100000 or more matches none, so only
		// image visibility changes.
		if(num<10)
		{
			nums[0].GetComponent<Image>().sprite = sprites[num];

		}
		else if(num<100)
		{
			nums[0].GetComponent<Image>().sprite = sprites[num/10];
			nums[1].GetComponent<Image>().sprite = sprites[num%10];
			// Each digit's x is the previous digit's x plus half of both widths, so neighbours
			// touch edge to edge when pivots are centered. For example, widths 40 and 30 with
			// nums[0] at x 0 put nums[1] at 35. The other axes are kept.
			nums[1].GetComponent<RectTransform>().localPosition = new Vector3((nums[0].GetComponent<RectTransform>().sizeDelta.x+nums[1].GetComponent<RectTransform>().sizeDelta.x)/2+nums[0].GetComponent<RectTransform>().localPosition.x,nums[1].GetComponent<RectTransform>().localPosition.y,nums[1].GetComponent<RectTransform>().localPosition.z);
		}
		else if(num<1000)
		{
			// Digits come from integer division and remainders: 305 gives 305/100 = 3, 305%100/10
			// = 0 and 305%100%10 = 5.
			nums[0].GetComponent<Image>().sprite = sprites[num/100];
			nums[1].GetComponent<Image>().sprite = sprites[num%100/10];
			nums[2].GetComponent<Image>().sprite = sprites[num%100%10];
			nums[1].GetComponent<RectTransform>().localPosition = new Vector3((nums[0].GetComponent<RectTransform>().sizeDelta.x+nums[1].GetComponent<RectTransform>().sizeDelta.x)/2+nums[0].GetComponent<RectTransform>().localPosition.x,nums[1].GetComponent<RectTransform>().localPosition.y,nums[1].GetComponent<RectTransform>().localPosition.z);
			// Positions are set left to right, because each one reads the position just written
			// for the digit before it.
			nums[2].GetComponent<RectTransform>().localPosition = new Vector3((nums[1].GetComponent<RectTransform>().sizeDelta.x+nums[2].GetComponent<RectTransform>().sizeDelta.x)/2+nums[1].GetComponent<RectTransform>().localPosition.x,nums[2].GetComponent<RectTransform>().localPosition.y,nums[2].GetComponent<RectTransform>().localPosition.z);
		}
		else if(num<10000)
		{
			nums[0].GetComponent<Image>().sprite = sprites[num/1000];
			nums[1].GetComponent<Image>().sprite = sprites[num%1000/100];
			nums[2].GetComponent<Image>().sprite = sprites[num%1000%100/10];
			nums[3].GetComponent<Image>().sprite = sprites[num%1000%100%10];
			nums[1].GetComponent<RectTransform>().localPosition = new Vector3((nums[0].GetComponent<RectTransform>().sizeDelta.x+nums[1].GetComponent<RectTransform>().sizeDelta.x)/2+nums[0].GetComponent<RectTransform>().localPosition.x,nums[1].GetComponent<RectTransform>().localPosition.y,nums[1].GetComponent<RectTransform>().localPosition.z);
			nums[2].GetComponent<RectTransform>().localPosition = new Vector3((nums[1].GetComponent<RectTransform>().sizeDelta.x+nums[2].GetComponent<RectTransform>().sizeDelta.x)/2+nums[1].GetComponent<RectTransform>().localPosition.x,nums[2].GetComponent<RectTransform>().localPosition.y,nums[2].GetComponent<RectTransform>().localPosition.z);
			nums[3].GetComponent<RectTransform>().localPosition = new Vector3((nums[2].GetComponent<RectTransform>().sizeDelta.x+nums[3].GetComponent<RectTransform>().sizeDelta.x)/2+nums[2].GetComponent<RectTransform>().localPosition.x,nums[3].GetComponent<RectTransform>().localPosition.y,nums[3].GetComponent<RectTransform>().localPosition.z);
		}
		else if(num<100000)
		{
			// For 12345 this gives sprites 1, 2, 3, 4 and 5 in order.
			nums[0].GetComponent<Image>().sprite = sprites[num/10000];
			nums[1].GetComponent<Image>().sprite = sprites[num%10000/1000];
			nums[2].GetComponent<Image>().sprite = sprites[num%10000%1000/100];
			nums[3].GetComponent<Image>().sprite = sprites[num%10000%1000%100/10];
			nums[4].GetComponent<Image>().sprite = sprites[num%10000%1000%100%10];
			nums[1].GetComponent<RectTransform>().localPosition = new Vector3((nums[0].GetComponent<RectTransform>().sizeDelta.x+nums[1].GetComponent<RectTransform>().sizeDelta.x)/2+nums[0].GetComponent<RectTransform>().localPosition.x,nums[1].GetComponent<RectTransform>().localPosition.y,nums[1].GetComponent<RectTransform>().localPosition.z);
			nums[2].GetComponent<RectTransform>().localPosition = new Vector3((nums[1].GetComponent<RectTransform>().sizeDelta.x+nums[2].GetComponent<RectTransform>().sizeDelta.x)/2+nums[1].GetComponent<RectTransform>().localPosition.x,nums[2].GetComponent<RectTransform>().localPosition.y,nums[2].GetComponent<RectTransform>().localPosition.z);
			nums[3].GetComponent<RectTransform>().localPosition = new Vector3((nums[2].GetComponent<RectTransform>().sizeDelta.x+nums[3].GetComponent<RectTransform>().sizeDelta.x)/2+nums[2].GetComponent<RectTransform>().localPosition.x,nums[3].GetComponent<RectTransform>().localPosition.y,nums[3].GetComponent<RectTransform>().localPosition.z);
			nums[4].GetComponent<RectTransform>().localPosition = new Vector3((nums[3].GetComponent<RectTransform>().sizeDelta.x+nums[4].GetComponent<RectTransform>().sizeDelta.x)/2+nums[3].GetComponent<RectTransform>().localPosition.x,nums[4].GetComponent<RectTransform>().localPosition.y,nums[4].GetComponent<RectTransform>().localPosition.z);
		}
	}

}
