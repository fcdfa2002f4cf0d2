/*
 * Moves one predator forward from a spawn point; if Off doesn't stop it within five seconds it
 * hides, shows the amount lost and makes PredatorsManager take a tenth of the gold.
 */
using UnityEngine;

public class PredatorWalk : MonoBehaviour
{
    bool walk;

    public PredatorsManager predManager;

    float timer;
    public float speed = 0.5f;

    public void StartAttak(Transform startTransform)
    {
        gameObject.SetActive(true);
        walk = true;

        transform.position = startTransform.position;
        transform.rotation = startTransform.rotation;
    }

    void Start()
    {
        predManager = GameManager.instance.predatorManager;
    }

    /// <summary>
    /// Off and the timeout both reset timer, so each attack counts from zero.
    /// </summary>
    public void Off()
    {
        timer = 0;

        walk = false;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if(walk)
        transform.position += transform.forward * speed * Time.deltaTime;

        if(timer > 5)
        {
            timer = 0;

            walk = false;
            gameObject.SetActive(false);
            // The text shows gold / 10 before MinusGold subtracts it, so the shown loss matches
            // the deduction.
            GameManager.instance.textManager.ShowRentText(transform.position, GameManager.instance.AbbreviationGold(PlayerData.instance.gold / 10, 3), false,  true);
            predManager.MinusGold();
        }
    }
}
