/*
 * Sets the logo's scale at start to the inverse of the camera's pixel area measured against a 1136
 * by 640 reference.
 */
using UnityEngine;

public class LoadSceneManager : MonoBehaviour {
	const float wantedAspectRatio=1.775f;
	public GameObject logo;
	void Awake(){	
	}

	void Start () {
		logo.transform.localScale = new Vector3(1f/getWidthScale(camera),1f/getHeightScale(camera),1f);
	}

	/// <summary>
	/// Ratio of the camera viewport's pixel width to 1136; a 2272-pixel-wide screen with a
	/// full-width rect gives 2, and Start then sets the logo's x scale to 0.5.
	/// </summary>
	public  static float getWidthScale(Camera cam){
		return Screen.width*cam.rect.width/1136;}

	public static float getHeightScale(Camera cam){
		return Screen.height*cam.rect.height/640;}

    private void setCamera(){
        float normalAspectRatio = Screen.width *1.0f/ Screen.height;
        
        if (Screen.width == 640 && Screen.height == 1136)
        {
            camera.rect = new Rect(0, 0, 1, 1);
                return;
        }

        float scale;
        if (normalAspectRatio > wantedAspectRatio)
        {
            scale=1-wantedAspectRatio/normalAspectRatio;
            camera.rect = new Rect(scale/2,0,1-scale,1);
        }
        else 
        {
            scale=1-normalAspectRatio/wantedAspectRatio;
            camera.rect = new Rect(0,scale/2,1,1-scale);
        }
    }
}
