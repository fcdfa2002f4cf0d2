/*
 * Runs a ten-second tapping minigame that draws a line graph. Once per second it adds a segment
 * whose slope the player raises by tapping. At the end it compares the final height with the start
 * and adds or removes a tenth of the player's gold. StartGraphic resets the state and sets
 * GameManager.instance.pause, which End clears; KarnavalManager calls StartGraphic, and Start runs
 * it once too.
 */
using UnityEngine;
using UnityEngine.UI;

public class Graphmanager : MonoBehaviour
{
    public RectTransform[] lines;
    public GameObject[] linesGO;

    public Text timerText;
    int timer;

    bool gameNow;
    float secTimer;

    Vector3 endPoz = new Vector3(-290, -45, 0);

    int summ;

    public void StartGraphic()
    {
        timer = 0;
        secTimer = 0;
        gameNow = true;
        // summ times 2 is the segment angle in degrees, so the first segment starts at -22 degrees
        // and each tap lifts it by 2.
        summ = -11;
        gameObject.SetActive(true);
        endPoz = new Vector3(-290, -45, 0);
        timerText.text = "10";
        GameManager.instance.pause = true;
    }

    void Start()
    {
        StartGraphic();
    }

    void CreateNextLine()
    {
        float angle = summ * 2;

        Debug.Log(angle);

            Debug.Log(endPoz);

            // The horizontal step is always 45, so the segment is the hypotenuse: at -16 degrees
            // length is 45/0.961, about 46.8, and rise below comes to about 12.9.
            float length = 45/(float)System.Math.Cos(System.Math.PI * angle / 180);

            lines[timer].anchoredPosition = new Vector2(endPoz.x, endPoz.y);
            lines[timer].sizeDelta = new Vector2(length + 5, 30);

            lines[timer].rotation = Quaternion.Euler(0, 0, angle);

            linesGO[timer].SetActive(true);

            float rise = (float)System.Math.Sqrt(length * length - 45 * 45);

        if (angle > 0)
        {
            endPoz = new Vector3(endPoz.x + 45, endPoz.y + rise, 0);
        }
        else
        {
            endPoz = new Vector3(endPoz.x + 45, endPoz.y - rise, 0);
        }
        // Later segments start from -16 degrees, so the player must keep tapping each second or
        // the line falls.
        summ = -8;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameNow)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    summ += 1;

                    if (summ > 22)
                    {
                        summ = 22;
                    }
                }
            }

            secTimer += Time.deltaTime;
            
            if(secTimer > 1)
            {
                secTimer = 0;
                CreateNextLine();
                timer++;
                timerText.text = (10 - timer).ToString() + " sec";

                if (timer > 9)
                {
                    End();
                }
            }
        }
    }

    void End()
    {
        gameNow = false;
        GameManager.instance.pause = false;

        // -45 is the starting height, so a graph that ends level or higher wins and one that ends
        // lower loses.
        if(endPoz.y >= -45)
        {
            PlayerData.instance.gold += PlayerData.instance.gold / 10;
        }
        else
        {
            PlayerData.instance.gold -= PlayerData.instance.gold / 10;
        }

        for (int i = 0; i < linesGO.Length; i++)
        {
            linesGO[i].SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
