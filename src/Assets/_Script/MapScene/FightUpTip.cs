/*
 * Animates a pooled popup that counts the displayed combat value up to AngleInfo.Angle.Effective
 * and then floats the size of the change above it. After spawning, initInfo raises the static
 * onFightUpTip flag, stores the change, copies Effective into MapManager.fightValue, hides the
 * change group and starts fightNumAnim. That coroutine counts up through initFightValue while
 * bouncing fightTansform, sets MapTopInfo.updateInfo, and picks the mark and sprite set by the
 * sign of the change. It then draws the change with initAddNum, tweens addObj upward for one
 * second, clears onFightUpTip and hands this transform back to the map prefab pool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FightUpTip : MonoBehaviour {

    public RectTransform fightTansform;
    public Image[] fightNums;
    public GameObject upTitle;
    public GameObject upLight;
    public Image mark;

    public Image[] oldNums;
    public Sprite[] markSprites;

    public Sprite[] fightMinSprites; 
    public Sprite[] fightAddSprites;

    public GameObject addObj;

    /// <summary>
    /// Signed change stored by initInfo. Its sign picks the mark, the sprite set and whether the up
    /// title and light show; its absolute value is what gets drawn.
    /// </summary>
    private int changeValue;

    /// <summary>
    /// Static, so every instance shares it; it is true from initInfo until the animation finishes.
    /// </summary>
    public static bool onFightUpTip = false;

    public void initInfo(int changeValue ,int oldValue)
    {
        onFightUpTip = true;

        this.changeValue = changeValue;

        // fightValue gets the final Effective at the start, before any counting is shown.
        MapManager.fightValue = AngleInfo.Angle.Effective;

        // These are hidden first because a pooled instance still has them active from its previous
        // run; nothing else turns them off.
        addObj.SetActive(false);
        upTitle.SetActive(false);
        upLight.SetActive(false);

        StartCoroutine(fightNumAnim());
    }

    /// <summary>
    /// Uses the same digit scheme as initFightValue for up to five digits, drawn into oldNums with
    /// the sprite set passed in. oldNums[0] is never hidden, so at least one digit always shows.
    /// Values of 100000 or more match no branch and leave the images unchanged.
    /// </summary>
    private void initAddNum(int value, Sprite[] fightSprites)
    {
        if (value < 10)
        {
            oldNums[1].gameObject.SetActive(false);
            oldNums[2].gameObject.SetActive(false);
            oldNums[3].gameObject.SetActive(false);
            oldNums[4].gameObject.SetActive(false);

            oldNums[0].sprite = fightSprites[value];
        }
        else if (value < 100)
        {
            oldNums[1].gameObject.SetActive(true);
            oldNums[2].gameObject.SetActive(false);
            oldNums[3].gameObject.SetActive(false);
            oldNums[4].gameObject.SetActive(false);

            oldNums[0].sprite = fightSprites[value / 10];
            oldNums[1].sprite = fightSprites[value % 10];
        }
        else if (value < 1000)
        {
            oldNums[1].gameObject.SetActive(true);
            oldNums[2].gameObject.SetActive(true);
            oldNums[3].gameObject.SetActive(false);
            oldNums[4].gameObject.SetActive(false);


            oldNums[0].sprite = fightSprites[value / 100];
            oldNums[1].sprite = fightSprites[(value % 100) / 10];
            oldNums[2].sprite = fightSprites[(value % 100) % 10];
        }
        else if (value < 10000)
        {
            oldNums[1].gameObject.SetActive(true);
            oldNums[2].gameObject.SetActive(true);
            oldNums[3].gameObject.SetActive(true);
            oldNums[4].gameObject.SetActive(false);


            oldNums[0].sprite = fightSprites[value / 1000];
            oldNums[1].sprite = fightSprites[(value % 1000) / 100];
            oldNums[2].sprite = fightSprites[((value % 1000) % 100) / 10];
            oldNums[3].sprite = fightSprites[((value % 1000) % 100) % 10];
        }
        else if (value < 100000)
        {
            oldNums[1].gameObject.SetActive(true);
            oldNums[2].gameObject.SetActive(true);
            oldNums[3].gameObject.SetActive(true);
            oldNums[4].gameObject.SetActive(true);


            oldNums[0].sprite = fightSprites[value / 10000];
            oldNums[1].sprite = fightSprites[(value % 10000) / 1000];
            oldNums[2].sprite = fightSprites[((value % 10000) % 1000) / 100];
            oldNums[3].sprite = fightSprites[(((value % 10000) % 1000) % 100) / 10];
            oldNums[4].sprite = fightSprites[(((value % 10000) % 1000) % 100) % 10];
        }
    }
	
	/// <summary>
	/// Counting starts at Effective / 15 and adds max(1, Effective / 15) each pass, clamped to
	/// Effective. Example Effective = 300: start 20, then 40, 60 … 300, which is 14 passes of two
	/// 0.03 s waits each. Below 15 the start is 0 and the step is 1. With Effective 0 the loop is
	/// skipped, so fightNums keep their previous sprites.
	/// </summary>
	private IEnumerator fightNumAnim()
    {
        int value = AngleInfo.Angle.Effective/15;

        yield  return new WaitForSeconds(0.03f);

        // This class only ever sets updateInfo to true; it never clears it.
        MapTopInfo.updateInfo = true;

        // Effective is re-read on every pass, so a change during counting moves the target.
        while (value < AngleInfo.Angle.Effective)
        {
            // Each pass shows the new number 5 units lower, then returns to -35, which gives a
            // small bounce per step.
            fightTansform.localPosition = new Vector3(-35, -35, 0);
            yield return new WaitForSeconds(0.03f);
            value += Mathf.Max(1, AngleInfo.Angle.Effective / 15);
            if (value > AngleInfo.Angle.Effective)
            {
                value = AngleInfo.Angle.Effective;
            }
            initFightValue(value,fightAddSprites);
            fightTansform.localPosition = new Vector3(-35, -40, 0);
            yield return new WaitForSeconds(0.03f);
        }

        // A change of 0 goes to the else branch, which uses markSprites[1] and fightMinSprites and
        // keeps the up title and light hidden.
        if (changeValue > 0)
        {
            mark.sprite = markSprites[0];
            upTitle.SetActive(true);
            upLight.SetActive(true);
            addObj.SetActive(true);
        }
        else
        {
            mark.sprite = markSprites[1];
            addObj.SetActive(true);
        }

        initAddNum(Mathf.Abs(changeValue), (changeValue > 0 ? fightAddSprites : fightMinSprites));

        // i grows by deltaTime / time each frame, so the rise lasts about one second at any frame
        // rate. The factor from Tween.easeOutBack moves addObj from y -7.3 to 55.6.
        float i = 0.0f;
        float time = 1.0f;
        double rate = 1.0 / time;
        while (i < 1.0)
        {
            i += (float)(Time.deltaTime * rate);
            addObj.GetComponent<RectTransform>().localPosition = Vector3.Lerp(new Vector3(23, -7.3f, 0), new Vector3(23, 55.6f, 0), Tween.easeOutBack(0, 1, i));
            yield return 0;
        }

        // The last frame can push i past 1, so the end position is set exactly here.
        addObj.GetComponent<RectTransform>().localPosition = new Vector3(23, 55.6f, 0);

        // The flag is cleared before Despawn, so it is already false once the object is back in
        // the pool.
        onFightUpTip = false;
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(transform);

    }

    /// <summary>
    /// fightNums[5] and [6] are hidden up front, so only the six- and seven-digit branches need to
    /// show them. The array needs seven images and sprites needs ten digit sprites. Example 12345:
    /// slots 0 to 4 show 1, 2, 3, 4, 5. A value of 10,000,000 or more only hides slots 5 and 6.
    /// </summary>
    private void initFightValue(int value,Sprite[] sprites)
    {
        fightNums[5].gameObject.SetActive(false);
        fightNums[6].gameObject.SetActive(false);
        if (value < 10)
        {
            fightNums[1].gameObject.SetActive(false);
            fightNums[2].gameObject.SetActive(false);
            fightNums[3].gameObject.SetActive(false);
            fightNums[4].gameObject.SetActive(false);

            fightNums[0].sprite = sprites[value];
        }
        else if (value < 100)
        {
            fightNums[1].gameObject.SetActive(true);
            fightNums[2].gameObject.SetActive(false);
            fightNums[3].gameObject.SetActive(false);
            fightNums[4].gameObject.SetActive(false);

            fightNums[0].sprite = sprites[value / 10];
            fightNums[1].sprite = sprites[value % 10];
        }
        else if (value < 1000)
        {
            fightNums[1].gameObject.SetActive(true);
            fightNums[2].gameObject.SetActive(true);
            fightNums[3].gameObject.SetActive(false);
            fightNums[4].gameObject.SetActive(false);


            fightNums[0].sprite = sprites[value / 100];
            fightNums[1].sprite = sprites[(value % 100) / 10];
            fightNums[2].sprite = sprites[(value % 100) % 10];
        }
        else if (value < 10000)
        {
            fightNums[1].gameObject.SetActive(true);
            fightNums[2].gameObject.SetActive(true);
            fightNums[3].gameObject.SetActive(true);
            fightNums[4].gameObject.SetActive(false);


            fightNums[0].sprite = sprites[value / 1000];
            fightNums[1].sprite = sprites[(value % 1000) / 100];
            fightNums[2].sprite = sprites[((value % 1000) % 100) / 10];
            fightNums[3].sprite = sprites[((value % 1000) % 100) % 10];
        }
        else if (value < 100000)
        {
            fightNums[1].gameObject.SetActive(true);
            fightNums[2].gameObject.SetActive(true);
            fightNums[3].gameObject.SetActive(true);
            fightNums[4].gameObject.SetActive(true);


            fightNums[0].sprite = sprites[value / 10000];
            fightNums[1].sprite = sprites[(value % 10000) / 1000];
            fightNums[2].sprite = sprites[((value % 10000) % 1000) / 100];
            fightNums[3].sprite = sprites[(((value % 10000) % 1000) % 100) / 10];
            fightNums[4].sprite = sprites[(((value % 10000) % 1000) % 100) % 10];
        }
        else if (value < 1000000)
        {
            fightNums[1].gameObject.SetActive(true);
            fightNums[2].gameObject.SetActive(true);
            fightNums[3].gameObject.SetActive(true);
            fightNums[4].gameObject.SetActive(true);
            fightNums[5].gameObject.SetActive(true);

            fightNums[0].sprite = sprites[value / 100000];
            fightNums[1].sprite = sprites[(value % 100000) / 10000];
            fightNums[2].sprite = sprites[((value % 100000) % 10000) / 1000];
            fightNums[3].sprite = sprites[(((value % 100000) % 10000) % 1000) / 100];
            fightNums[4].sprite = sprites[((((value % 100000) % 10000) % 1000) % 100) / 10];
            fightNums[5].sprite = sprites[((((value % 100000) % 10000) % 1000) % 100) % 10];
        }
        else if (value < 10000000)
        {
            fightNums[1].gameObject.SetActive(true);
            fightNums[2].gameObject.SetActive(true);
            fightNums[3].gameObject.SetActive(true);
            fightNums[4].gameObject.SetActive(true);
            fightNums[5].gameObject.SetActive(true);
            fightNums[6].gameObject.SetActive(true);

            fightNums[0].sprite = sprites[value / 1000000];
            fightNums[1].sprite = sprites[(value % 1000000) / 100000];
            fightNums[2].sprite = sprites[((value % 1000000) % 100000) / 10000];
            fightNums[3].sprite = sprites[(((value % 1000000) % 100000) % 10000) / 1000];
            fightNums[4].sprite = sprites[((((value % 1000000) % 100000) % 10000) % 1000) / 100];
            fightNums[5].sprite = sprites[(((((value % 1000000) % 100000) % 10000) % 1000) % 100) / 10];
            fightNums[6].sprite = sprites[(((((value % 1000000) % 100000) % 10000) % 1000) % 100) % 10];
        }
    }


}
