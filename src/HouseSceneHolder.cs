/*
 * Plays a short grow-and-shrink bounce on this object's scale. ScaleForm starts the ScaleHome
 * coroutine, which uses scaleNow as a busy flag, so a call made while a bounce is running ends at
 * once without scaling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HouseSceneHolder : MonoBehaviour {

    public GameObject houseGO;
    public bool scaleNow = false;
    
    private void Awake()
    {
    }

    public void ScaleForm(bool crit)
    {
        StartCoroutine(ScaleHome(crit));
    }
    
    IEnumerator ScaleHome(bool crit)
    {
        // A normal step is 0.04 to 0.07 per axis and each wait is 0.01 to 0.03 seconds; crit fixes
        // the step at 0.07.
        float scaleFactor = 0.04f + Random.Range(0, 0.03f);
        float speed = 0.01f + Random.Range(0, 0.02f);
        if (crit == true)
        {
            scaleFactor = 0.07f;
        }

        if (scaleNow == true)
        {
            yield return null;
        }
        else
        {
            scaleNow = true;
            // Three growth steps are followed by three equal shrink steps, so the scale ends where
            // it began; with a step of 0.05, a scale of 1.0 goes to 1.15 and back to 1.0.
            for (int i = 0; i < 6; )
            {
                scaleNow = true;
                i++;
                yield return new WaitForSeconds(speed);
                if (i <= 3)
                {
                    gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(scaleFactor, scaleFactor, scaleFactor);
                }
                else
                {
                    gameObject.transform.localScale = gameObject.transform.localScale - new Vector3(scaleFactor, scaleFactor, scaleFactor);
                }
            }
            scaleNow = false;
        }
    }
}
