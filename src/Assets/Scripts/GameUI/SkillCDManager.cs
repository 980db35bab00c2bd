/*
 * Spawns 360 SkillBtnLine copies, each rotated one more degree about z so together they form a
 * full circle. Every frame it slides them sideways with the main camera while keeping their
 * starting y and z.
 */
using UnityEngine;

public class SkillCDManager : MonoBehaviour {

	public	GameObject[] 			lines;
	private GameObject				cam;
	private Vector3					startPosition;

	private			void		Start(){
		
		cam = GameObject.Find ("Main Camera");
		// Stores only the x offset from the camera, so Update can add the camera's current x to
		// follow it.
		startPosition = new Vector3 (this.transform.position.x - cam.transform.position.x, this.transform.position.y, this.transform.position.z);


		init ();
	}
	private			void		init(){
		
		lines = new GameObject[360];

		for(int i=0; i<lines.Length; i++)
		{
			lines [i] = Instantiate (Resources.Load<GameObject> ("Prefab/SkillBtnLine"), this.transform.position, Quaternion.identity);
			lines [i].transform.localEulerAngles = new Vector3 (lines [i].transform.localEulerAngles.x, lines [i].transform.localEulerAngles.y, i);
		}

	} 

	void Update()
	{
		drawMengban ();
		for (int i = 0; i < lines.Length;i++) {
			if(lines[i] != null)
				lines[i].transform.position = startPosition + new Vector3(cam.transform.position.x, 0, 0);
		}
	}

	void drawMengban(){
	}

}
