/*
 * Shows the animated button that follows a new-feature or new-skill announcement. initInfo picks
 * an icon and a line of text by type, then starts doMove, which pops the button in, lifts it, and
 * flies it to an end slot. The end slot depends on type and on the PlayerPrefs key payFailPoint_2.
 * Types other than 0 and 1 get the default slot. At the end of the flight it shows the guide
 * visuals. Type 1 and types of 2 or more then close themselves after 3.5 s through DestroyEvent.
 * Type 0 stays until OnButtonClick, which calls back into the shared OpenFunctionTip.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class OpenBtnPrefab : MonoBehaviour
{
	public Image btnIcon;
	public GameObject btnLight;
	public GameObject arrow;
	public GameObject tag;
	private int type;
	private OpenFunctionTip functionTip;
	public GameObject guideTip;
	public Text showTest;

	/// <summary>
	/// OpenFunctionTip.moveOpenBtn calls this once, right after it creates the button at zero
	/// scale. Types 0 and 1 use fixed icons. Any other value loads "Prefab/taskPrefab/skill" plus
	/// the number, so type 3 loads skill3.
	/// </summary>
	public void initInfo(int type, OpenFunctionTip functionTip)
	{
		this.functionTip = functionTip;
		this.type = type;
		if (type.Equals(0))
		{
			this.btnIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/btn_lottery").sprite;
			this.showTest.text = "大侠,祈福获得更强力的装备吧!";
		}
		else if (type.Equals(1))
		{
			this.btnIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/btn_gold_level").sprite;
			this.showTest.text = "开通金币关卡，可以击打boss获得大量金币!";
		}
		else
		{
			this.btnIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/skill" + type).sprite;
			this.showTest.text = "恭喜大侠学会新技能，新技能可以右下角技能面板查看哦!";
		}
		base.StartCoroutine(this.doMove());
	}

	private void Update()
	{
	}

	private IEnumerator doMove()
	{
		// Waits one frame before the first phase starts.
		yield return 0;
		float i = 0f;
		float time = 0.2f;
		// With time 0.2, rate is 5, so i reaches 1 after about 0.2 s. At 60 fps each frame adds
		// about 0.083, which is roughly 12 frames.
		double rate = 1.0 / time;
		// This default slot is kept for type 2 or more and for any negative type.
		Vector3 endPos = new Vector3(358.6f, -246f, 0f);
		if (this.type.Equals(0))
		{
			// A positive payFailPoint_2 moves both feature slots left: from 261 to 151 for type 0,
			// and from 360 to 261 for type 1.
			if (PlayerPrefs.HasKey("payFailPoint_2") && PlayerPrefs.GetInt("payFailPoint_2") > 0)
			{
				endPos = new Vector3(151f, 203.5f, 0f);
			}
			else
			{
				endPos = new Vector3(261f, 203.5f, 0f);
			}
		}
		else if (this.type.Equals(1))
		{
			if (PlayerPrefs.HasKey("payFailPoint_2") && PlayerPrefs.GetInt("payFailPoint_2") > 0)
			{
				endPos = new Vector3(261f, 203.5f, 0f);
			}
			else
			{
				endPos = new Vector3(360f, 203.5f, 0f);
			}
		}
		// i can pass 1 on the last frame, so the line after the loop snaps the scale to exactly 1.
		while (i < 1.0)
		{
			i += (float)(Time.deltaTime * rate);
			this.gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp(Vector3.zero, new Vector3(1f, 1f, 1f), Tween.easeOutBack(0f, 1f, i));
			yield return 0;
		}
		this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		yield return new WaitForSeconds(0.8f);
		i = 0f;
		time = 0.5f;
		rate = 1.0 / time;
		// Second phase lasts 0.5 s (rate 2). It grows the button to 1.2 and lifts it from (-3,-3),
		// where OpenFunctionTip placed it, to (-3,100).
		while (i < 1.0)
		{
			i += (float)(Time.deltaTime * rate);
			this.gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(1.2f, 1.2f, 1f), Tween.easeOutBack(0f, 1f, i));
			this.gameObject.GetComponent<RectTransform>().localPosition = Vector3.Lerp(new Vector3(-3f, -3f, 0f), new Vector3(-3f, 100f, 0f), Tween.easeOutBack(0f, 1f, i));
			yield return 0;
		}
		this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1f);
		this.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(-3f, 100f, 0f);
		i = 0f;
		time = 0.5f;
		rate = 1.0 / time;
		// Third phase lasts 0.5 s. It shrinks the button back to 1 while it flies from (-3,100) to
		// endPos.
		while (i < 1.0)
		{
			i += (float)(Time.deltaTime * rate);
			this.gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp(new Vector3(1.2f, 1.2f, 1f), new Vector3(1f, 1f, 1f), Tween.easeOutBack(0f, 1f, i));
			this.gameObject.GetComponent<RectTransform>().localPosition = Vector3.Lerp(new Vector3(-3f, 100f, 0f), endPos, Tween.easeOutBack(0f, 1f, i));
			yield return 0;
		}
		this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		this.gameObject.GetComponent<RectTransform>().localPosition = endPos;
		this.guideTip.SetActive(true);
		// The guide tip is set at the negation of endPos, which offsets it against the move just
		// made.
		this.guideTip.GetComponent<RectTransform>().localPosition = new Vector3(-endPos.x, -endPos.y, 0f);
		this.arrow.SetActive(true);
		this.btnLight.SetActive(true);
		this.tag.SetActive(true);
		// Skill types swap to a generic skill icon and reset the arrow before they close
		// themselves. Type 1 only closes itself.
		if (this.type >= 2)
		{
			this.btnIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/btn_skill").sprite;
			this.arrow.GetComponent<RectTransform>().localPosition = new Vector3(0f, 120f, 0f);
			this.arrow.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
			base.StartCoroutine(this.DestroyEvent());
		}
		else if (this.type.Equals(1))
		{
			base.StartCoroutine(this.DestroyEvent());
		}
	}

	/// <summary>
	/// Runs 3.5 s after the flight ends. It unlocks map touches and calls DestroyTip, which
	/// destroys the tip object that this button was parented under.
	/// </summary>
	private IEnumerator DestroyEvent()
	{
		yield return new WaitForSeconds(3.5f);
		this.gameObject.SetActive(false);
		MapManager.canTouch = true;
		this.functionTip.DestroyTip();
	}

	/// <summary>
	/// Lets OpenFunctionTip act on the chosen type first, then hides the button and tears down the
	/// tip.
	/// </summary>
	public void OnButtonClick()
	{
		this.functionTip.OnButtonClick();
		this.gameObject.SetActive(false);
		this.functionTip.DestroyTip();
	}
}
