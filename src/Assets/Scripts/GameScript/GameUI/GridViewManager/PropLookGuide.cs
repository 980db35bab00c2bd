/*
 * Displays one prop's icon and quality sprites, each loaded from a SpriteRenderer prefab; a click
 * tells the grid manager, then destroys this view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropLookGuide : MonoBehaviour
{
	public Image icon;
	public Image quality;
	public Image iconBg;

	private GridViewManager gridViewMgr;

	public void initInfo (GridViewManager gridViewMgr, PropInfo info)
	{
		this.gridViewMgr = gridViewMgr;
		icon.sprite = Resources.Load<SpriteRenderer> ("Prefab/IconPrefab/" + info.IconPath).sprite;
		// Quality picks both prefabs: quality 3 loads quality_3 and bottom_3.
		quality.sprite = Resources.Load<SpriteRenderer> ("Prefab/IconPrefab/" + "quality_" + info.Quality).sprite;
		iconBg.sprite = Resources.Load<SpriteRenderer> ("Prefab/IconPrefab/" + "bottom_" + info.Quality).sprite;
	}

	public void onItemClick ()
	{
		gridViewMgr.doItemClick ();
		Destroy (gameObject);
	}
}
