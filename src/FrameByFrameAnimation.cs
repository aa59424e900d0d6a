/*
 * Cycles a SpriteRenderer through sprites at a rate of frame images per second, driven by
 * accumulated time.
 */
using UnityEngine;

public class FrameByFrameAnimation : MonoBehaviour {
    public Sprite[] sprites;

    private float tempTime;
     public int frame;
    private int indexFrame =0;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        tempTime += Time.deltaTime;
      
        // Sprite indexFrame becomes due once the elapsed time passes indexFrame/frame seconds; at
        // a frame of 10, index 3 shows after 0.3 s.
        if (tempTime > (1.0f / frame) * indexFrame )
        {
            GetComponent<SpriteRenderer>().sprite = sprites[indexFrame];
            Debug.Log("KAI 当前帧："+indexFrame+ "当前时间："+ tempTime);
            indexFrame++;
            if (indexFrame >= sprites.Length)
            {
                indexFrame = 0;
                // Subtracting one full cycle keeps the leftover time, so the timing does not
                // drift.
                tempTime -= (1.0f / frame) * sprites.Length;
            }
        }
	}
}
