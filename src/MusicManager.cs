/*
 * Thin wrapper over the game's audio sources: tap, buy and predator sounds play on request, while
 * SetUpMusic switches between the bonus and default tracks.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource tapSource;

    public AudioSource bonusMusic;
    public AudioSource defaultMusic;

    public AudioSource buy;

    public AudioSource predator;

    public AudioSource alert;
    public void PlayTapMusic()
    {
        tapSource.Play();
    }

    public void PlayPredatorMusic()
    {
        predator.Play();
    }

    public void PlayBuyMusic()
    {
        buy.Play();
    }

    /// <summary>
    /// true starts the bonus track and stops the default one; false does the reverse.
    /// </summary>
    public void SetUpMusic(bool bonus)
    {
        if (bonus)
        {
            bonusMusic.Play();
            defaultMusic.Stop();
        }
        else
        {
            bonusMusic.Stop();
            defaultMusic.Play();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
