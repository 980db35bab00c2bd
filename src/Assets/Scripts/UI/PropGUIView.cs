/*
 * Fills a prop slot from a PropInfo. IconPath picks the icon, and Quality picks both the frame and
 * the background sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PropGUIView : UIBehaviour
{
	public Image icon;
	public Image quality;
	public GameObject icon_light;
	public Image iconBg;
	public GameObject tag;

	public void initInfo(PropInfo info)
	{
		this.icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath).sprite;
		this.quality.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + info.Quality).sprite;
		this.iconBg.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_" + info.Quality).sprite;
		// The light and tag show only when SuitId is positive; zero or a negative value hides
		// both.
		if (info.SuitId > 0)
		{
			this.icon_light.SetActive(true);
			this.tag.SetActive(true);
		}
		else
		{
			this.icon_light.SetActive(false);
			this.tag.SetActive(false);
		}
	}
}
