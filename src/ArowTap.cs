using UnityEngine;

public class ArowTap : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	float timer;
	bool big;
	// Update is called once per frame
	void Update () {
		// Flips between 1.2 and normal scale every half second, so one full pulse takes one
		// second.
		timer += Time.deltaTime;
		if (timer > 0.5f)
		{
			timer = 0;
			if (!big)
			{
				transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				
				big = true;
			}
			else
			{
				big = false;
				transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}
}
