/*
 * Pulses the alpha of every listed image forever, starting 0.3 seconds after Start and stepping
 * every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TipLineAnim : MonoBehaviour {

	public Image[] lineRenderer;
	
	float off_set = 1f;
	
	void Start(){
		StartCoroutine(anim());
	}
	
	IEnumerator anim(){
	yield return new WaitForSeconds(0.3f);
		float alphaStep = 0.2f;
		while(true){
			// off_set climbs by 0.2 each step. Below 1, alpha equals off_set and rises. From 1 up,
			// alpha is 1.8 minus off_set and falls. Past 1.4, off_set resets to 0.6.
			if (off_set > 1.4) {
				off_set = 0.6f;
				for(int i=0;i<lineRenderer.Length;i++)
				{
					lineRenderer[i].color = new Color(1,1,1,off_set);
				}
			} else if (off_set >= 1) {
				off_set += alphaStep;
				for(int i=0;i<lineRenderer.Length;i++)
				{
					lineRenderer[i].color = new Color(1,1,1,1.8f-off_set);
				}
			} else if(off_set > 0.4f) {
				off_set += alphaStep;
				for(int i=0;i<lineRenderer.Length;i++)
				{
					lineRenderer[i].color = new Color(1,1,1,off_set);
				}
			} else {

				off_set += alphaStep;
				for(int i=0;i<lineRenderer.Length;i++)
				{
					lineRenderer[i].color = new Color(1,1,1,off_set);
				}
			}
			
			yield return new WaitForSeconds(0.2f);
		}
	}
}
