/*
 * Schedules predator attacks: when the game isn't paused and no attack is showing, it spawns up to
 * three predators for the current district every 10 to 14 seconds. Each spawned predator lights a
 * button, and SaveButton stops that predator. A predator that times out calls MinusGold, which
 * takes a tenth of the gold and hides every button.
 */
using System.Collections.Generic;
using UnityEngine;

public class PredatorsManager : MonoBehaviour
{
    public Transform[] spavnPoints;

    public GameObject[] buttons;

    public PredatorWalk[] predators;

    public GameManager gameManager;



    public float TimeToAttak;
    float timer;

    int randomSwich;

    public List<PredatorWalk> walkNow = new List<PredatorWalk>();

    void Start()
    {
        gameManager = GameManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if(timer > TimeToAttak && !gameManager.pause)
        {
            TimeToAttak = Random.Range(10, 15);
            timer = 0;

            // Only button 0 blocks a new wave.
            if (!buttons[0].activeInHierarchy)
            {
                Spavnpredators();
            }
        }
    }

    public void SaveButton(int id)
    {
        // id 0 to 2 picks the same offset from randomSwich that Spavnpredators used for that
        // button.
        predators[randomSwich + id].Off();
        buttons[id].SetActive(false);
    }

    public void MinusGold()
    {
        
        // Each predator that times out calls this, so two in one wave leave 0.9 × 0.9 = 81% of the
        // gold.
        PlayerData.instance.gold -= PlayerData.instance.gold / 10;

        for (int i = 0; i < 3; i++)
        {
            buttons[i].SetActive(false);
        }
    }

    void Spavnpredators()
    {
        // The integer Range gives 1 to 3.
        int spavnTimes = Random.Range(1, 4);


        // Upper bound Length - 3 keeps randomSwich + 2 inside the array: with six predators it is
        // 0 to 2.
        randomSwich = Random.Range(0, predators.Length - 3);

        for (int i = 0; i < spavnTimes; i++)
        {

            // houseSet holds eight houses per district. Houses 3, 5 and 7 unlock spawn points 0, 1
            // and 2; in district 1 that is house 11 for spawn point 3.
            if (i == 0 && PlayerData.instance.houseSet[3 + gameManager.curretDistrict * 8].own)
            {
                gameManager.musicManager.PlayPredatorMusic();
                predators[randomSwich].StartAttak(spavnPoints[gameManager.curretDistrict * 3]);
                buttons[0].SetActive(true);
                walkNow.Add(predators[randomSwich]);
            }
            if (i == 1 && PlayerData.instance.houseSet[5 + gameManager.curretDistrict * 8].own)
            {
                predators[randomSwich + 1].StartAttak(spavnPoints[gameManager.curretDistrict * 3 + 1]);
                buttons[1].SetActive(true);
                walkNow.Add(predators[randomSwich + 1]);
            }
            if (i == 2 && PlayerData.instance.houseSet[7 + gameManager.curretDistrict * 8].own)
            {
                predators[randomSwich + 2].StartAttak(spavnPoints[gameManager.curretDistrict * 3 + 2]);
                buttons[2].SetActive(true);
                walkNow.Add(predators[randomSwich + 2]);
            }


        }
    }
}
