/*
 * Shows a task announcement banner and plays a fixed sequence on it. The panel slides in from the
 * left and holds. Its background part then slides out to the right while the icon swells and
 * panelBg is hidden. The icon shrinks back and moves to local position (-500, 100), and then the
 * object goes back to the spawn pool. initInfo fills the content and starts the sequence, and each
 * call starts a new run of it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TaskTip:MonoBehaviour
{

	public Image icon;

	public Text desc;

	public Image boss;

	public GameObject bgPart;

	public GameObject panelBg;




	public void initInfo(TaskInfo taskInfo,bool isBoss)
	{
		icon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/"+taskInfo.IconPath).sprite;

		if(taskInfo.Type.Equals((int)TaskTipType.CooperateSkill))
		{

			icon.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
		}
		else if (taskInfo.Type.Equals(5))
		{
			icon.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
		}


		desc.text = taskInfo.Desc;


		//boss标志
		boss.gameObject.SetActive(isBoss);

		// The coroutine ends by despawning this object, about 3.8 seconds after this call (0.5 +
		// 0.5 + 1.5 + 0.5 + 0.5 + 0.3).
		StartCoroutine(move());

	}




	IEnumerator move()
	{
		yield return new WaitForSeconds(0.5f);
		float i = 0;
		float time = 0.5f;
		// i advances by deltaTime times rate, so time 0.5 gives rate 2 and each phase lasts 0.5
		// seconds, for example about 30 frames at 60 fps.
		double rate = 1.0 / time;
		while (i < 1)
		{
			i += (float)(Time.deltaTime * rate);
			gameObject.GetComponent<RectTransform>().localPosition = Vector3.Lerp(new Vector3(-1136,0,0), Vector3.zero, Tween.easeOutBack(0,1,i));
			yield return 0;
		}

		// Snaps to the exact end value, because the last step can push i past 1.
		gameObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
		yield return new WaitForSeconds(1.5f);
		i=0;
		while (i < 1)
		{
			i += (float)(Time.deltaTime * rate);
			bgPart.GetComponent<RectTransform>().localPosition = Vector3.Lerp(Vector3.zero, new Vector3(1136,0,0), Tween.easeOutBack(0,1,i));
			icon.GetComponent<RectTransform>().localScale = Vector3.Lerp(new Vector3(1,1,1), new Vector3(1.4f,1.4f,1f), Tween.easeOutBack(0,1,i));
			yield return 0;
		}

		panelBg.SetActive(false);

		icon.GetComponent<RectTransform>().localScale = new Vector3(1.4f,1.4f,1);
		bgPart.GetComponent<RectTransform>().localPosition = new Vector3(1136,0,0);

		i=0;
		while (i < 1)
		{
			i += (float)(Time.deltaTime * rate);
			icon.GetComponent<RectTransform>().localScale = Vector3.Lerp(new Vector3(1.4f,1.4f,1), new Vector3(1,1,1), Tween.easeOutBack(0,1,i));
			yield return 0;
		}

		icon.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		i=0;
		time = 0.3f;
		rate = 1.0 / time;
		Vector3 tempPos = icon.GetComponent<RectTransform>().localPosition;
		while (i < 1)
		{
			i += (float)(Time.deltaTime * rate);
			icon.GetComponent<RectTransform>().localPosition = Vector3.Lerp(tempPos, new Vector3(-500f, 100f, 0f), Tween.easeOutBack(0,1,i));
			yield return 0;
		}

		icon.GetComponent<RectTransform>().localPosition = new Vector3(-500f, 100f, 0f);

		icon.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(transform);
	}

}
