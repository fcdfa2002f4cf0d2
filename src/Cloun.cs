using UnityEngine;

/// <summary>
/// One clown of a raid. It runs forward from its start point and takes gold once a second until it
/// is tapped or its run ends; then it goes back to KarnavalManager's pool.
/// </summary>
public class Cloun : MonoBehaviour
{
    public KarnavalManager karnavalManager;

    public float speed = 2;
    public float runTime = 10;

    bool run;
    int id; //start point in the district, which picks the house the gold flies from
    float timer;
    float goldTimer;

    public void StartRun(int id)
    {
        this.id = id;
        timer = 0;
        goldTimer = 0;
        run = true;
    }

    void Update()
    {
        if (run)
        {
            transform.position += transform.forward * speed * Time.deltaTime;
            timer += Time.deltaTime;
            goldTimer += Time.deltaTime;

            if (goldTimer > 1)
            {
                goldTimer = 0;
                GameManager.instance.CreateGoldCloun(transform.position, id);
            }

            if (timer > runTime)
            {
                StopCloun();
            }
        }
    }

    public void StopCloun()
    {
        run = false;
        gameObject.SetActive(false);
        karnavalManager.AddCloun(gameObject);
    }
}
