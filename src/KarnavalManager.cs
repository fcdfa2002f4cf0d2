/*
 * Drives two random events while the game isn't paused: every timeToKarnaval seconds it starts
 * either a clown raid or the Graphmanager minigame. During a raid it raycasts every new touch and
 * stops any clown collider it hits, and the raid ends after another timeToKarnaval seconds. Clowns
 * come from the OffClouns pool, which AddCloun refills as they return; the house canvas is hidden
 * while clowns are out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class KarnavalManager : MonoBehaviour
{
    public GameManager gameManagerSkript;

    public Camera MainCamera;

    public GameObject cameraGO;

    public Transform[] startPoz;

    public Graphmanager grafmanager;


    bool karnavalNow;

    public float timeToKarnaval;
    float timer;

    public GameObject houseCanvas;

    public List<GameObject> OffClouns = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        gameManagerSkript = GameManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (karnavalNow)
        {
            timer += Time.deltaTime;

            if(timer > timeToKarnaval)
            {
                karnavalNow = false;
                timer = 0;
            }


            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    RaycastHit hit;

                    // Casts the ray and get the first game object hit
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        Debug.DrawLine(ray.origin, hit.point);

                        // Only colliders tagged Cloun within 100 units of the camera count.
                        if (hit.collider.tag == "Cloun")
                        {
                            hit.collider.GetComponent<Cloun>().StopCloun();
                        }
                    }
                }
            }
        }
        else
        {
            if (!GameManager.instance.pause)
            {
                timer += Time.deltaTime;

                if(timer > timeToKarnaval)
                {
                    // Range(0, 100) gives 0 to 99, so rolls of 51 to 99, 49 chances in 100, start
                    // a raid and the rest start the minigame.
                    if(Random.Range(0, 100) > 50)
                    {
                        GameManager.instance.musicManager.alert.Play();
                        karnavalNow = true;
                        timer = 0;
                        SpavnClouns();
                    }
                    else
                    {
                        grafmanager.StartGraphic();
                        timer = 0;
                        Time.timeScale = 1;
                    }
                    
                }
            }
        }
    }

    public void AddCloun(GameObject ClounGO)
    {
        OffClouns.Add(ClounGO);
        // The canvas comes back only once six or more clowns are in the pool again; a raid takes
        // out at most five.
        if(OffClouns.Count >= 6)
        {
            Debug.Log("dfdsfdsfdfdsfdsgrfsgehehae");
            houseCanvas.SetActive(true);
        }
    }

    void SpavnClouns()
    {
        // startPoz holds five points per district, so district 2 uses points 10 to 14.
        int firstPoint = gameManagerSkript.curretDistrict * 5;

        houseCanvas.SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            // With fewer than five pooled clowns only that many spawn; StartRun gets the slot
            // index.
            if(OffClouns.Count > 0)
            {
                OffClouns[OffClouns.Count - 1].transform.position = startPoz[i + firstPoint].position;
                OffClouns[OffClouns.Count - 1].transform.rotation = startPoz[i + firstPoint].rotation;
                OffClouns[OffClouns.Count - 1].SetActive(true);
                OffClouns[OffClouns.Count - 1].GetComponent<Cloun>().StartRun(i);
                OffClouns.RemoveAt(OffClouns.Count - 1);
            }
        }
    }
}
