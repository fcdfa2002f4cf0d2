/*
 * Moves a pooled coin sprite in a straight line for a limited time, then hands it back to
 * TextManager's free list. TextManager starts it either with StartSprite, which sends it up with a
 * per-house offset, or with StartSpriteCarnaval, which sends it toward a given point. Update moves
 * it every frame and, when its lifetime runs out, deactivates it and calls
 * RemoveFromListGoldSprite.
 */
using UnityEngine;

public class RentGoldSprite : MonoBehaviour {
    private TextManager textManager;
    public GameManager gameManager = GameManager.instance;

    private float aliveTime = 10;//время жизни в секундах
    private float speed = 35f;//скорость вылета

    private bool startUp = false;
    private Vector3 offstet = new Vector3();
    private Vector3 target = new Vector3();

    private float timer = 0;

    // Use this for initialization
    void Start () {

        // Caches TextManager from the GameManager singleton; both StartSprite and Update use it.
        gameManager = GameManager.instance;
        textManager = gameManager.textManager;
    }
    
    public void StartSprite(Vector3 poz, float aliveTime, int houseId)
    {
        transform.position = poz;
        this.transform.forward = gameManager.CameraGO.transform.forward;
        this.aliveTime = aliveTime;
        startUp = true;
        gameObject.SetActive(true);

        
        // Only ids -1, 0, 2, 3, 5, 6 and 8 get a tuned offset from TextManager; any other id flies
        // straight up.
        switch (houseId)
        {
            case -1:
                offstet = textManager.offset_1;
                break;

            case 0:
                offstet = textManager.offset0;
                break;

            case 3:
                offstet = textManager.offset3;
                break;

            case 6:
                offstet = textManager.offset6;
                break;

            case 2:
                offstet = textManager.offset2;
                break;

            case 5:
                offstet = textManager.offset5;
                break;

            case 8:
                offstet = textManager.offset8;
                break;

            default:
                offstet = Vector3.zero;
                break;
        }

        target = Vector3.up;
    }

    public void StartSpriteCarnaval(Vector3 poz, float aliveTime, Vector3 clounV3)
    {
        transform.position = poz;
        this.transform.forward = gameManager.CameraGO.transform.forward;
        this.aliveTime = aliveTime;
        startUp = true;
        gameObject.SetActive(true);

        offstet = Vector3.zero;
        // Normalizing keeps the speed at 35 units per second whatever the distance to the target.
        target = (clounV3 - poz).normalized;

    }


    void Update ()
    {
        if (startUp)
        {
            timer += Time.deltaTime;
            // Velocity is (target + offset) × speed per second. With target up, a zero offset and
            // a 0.02-second frame, the sprite moves 0.7 units.
            transform.position = transform.position + ((target + offstet) * Time.deltaTime * speed);

            if (timer > aliveTime)
            {
                // Deactivation stops Update until StartSprite or StartSpriteCarnaval activates the
                // object again; the timer is reset so a reused sprite gets its full lifetime.
                gameObject.SetActive(false);
                textManager.RemoveFromListGoldSprite(this);
                timer = 0;
            }

        }


    }
}
