/*
 * Gives each tree a random size and a slow, steady pulse in scale.
 */
using UnityEngine;

public class TreeScaler : MonoBehaviour {

    private bool big=false;
    private int steps;
    private int random = 1;
    // Use this for initialization
    void Start ()
    {
        float scale = Random.Range(0.8f, 1.2f);
        transform.localScale = new Vector3(scale, scale, scale);
        // Integer Random.Range excludes its maximum, so random is 1 or 2, and the pulse steps
        // every frame or every other frame.
        random = Random.Range(1, 3);
    }
	
	// Update is called once per frame
	void Update () {
		if(Time.frameCount % random == 0)//animation object scaling
        {
            ChengeScale();
        }
	}

    /// <summary>
    /// The direction flips after 11 steps of 0.01, so a tree at 1.0 shrinks to 0.89 and grows back
    /// to 1.0 over 22 steps.
    /// </summary>
    void ChengeScale()
    {
        if (big == true)
        {
            transform.localScale = transform.localScale + new Vector3(0.01f, 0.01f, 0.01f);
            steps++;
            if (steps > 10)
            {
                big = false;
                steps = 0;
            }
        }
        else
        {
            transform.localScale = transform.localScale - new Vector3(0.01f, 0.01f, 0.01f);
            steps++;
            if (steps > 10)
            {
                big = true;
                steps = 0;
            }
        }
    }
}
