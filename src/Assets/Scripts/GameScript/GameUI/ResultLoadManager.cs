/*
 * Shows a loading layer while the result screen is built. The info layer is hidden at zero scale
 * and, after 0.3 s, the result prefab is instantiated under it. One frame later the info layer is
 * shown and the loading layer hidden.
 */
using UnityEngine;
using System.Collections;

public class ResultLoadManager : MonoBehaviour
{
	public GameObject infoLayer;
	public GameObject loadLayer;
	
	void Start ()
	{
		infoLayer.transform.localScale = Vector3.zero;
		StartCoroutine (loadResource ());
	}
	
	IEnumerator loadResource ()
	{
		yield return new WaitForSeconds( 0.3f);
		GameObject resultMgr = Instantiate (Resources.Load<GameObject> ("Prefab/ViewPrefab/" + "ResultManager"), Vector3.zero, Quaternion.identity);
		resultMgr.transform.parent = infoLayer.transform;
		resultMgr.transform.localScale = new Vector3 (1, 1, 1);
		resultMgr.transform.position = Vector3.zero;
		// Waits one frame, giving the new object a frame to run its Start before the layer
		// appears.
		yield return 0;
		infoLayer.transform.localScale = new Vector3 (1, 1, 1);
		loadLayer.SetActive (false);
	}
}
