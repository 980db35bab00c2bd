/*
 * Bobs an object up and down around its starting local y after a random start delay.
 */
using UnityEngine;

public class StepMoveAnim : MonoBehaviour {
    float off = 0.1f,startTime,time,start_y,off_y;

    // Use this for initialization
    void Start () {
        // Range(0, 11) gives integers from 0 to 10, so the delay runs from 0.0 to 1.0 s in tenths.
        startTime = Random.Range(0, 11) / 10.0f;
        start_y = transform.localPosition.y;
    }
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        if (time>startTime)
        {
            move();
        }
	}


    void move()
    {
        // The amplitude is 0.1 and the period is 8 s; startTime also shifts the phase.
        off_y = off * Mathf.Sin(Mathf.PI * 2 * (time / 8 + startTime));
        transform.localPosition = new Vector3(transform.localPosition.x, off_y + start_y, transform.localPosition.z);
    }
}
