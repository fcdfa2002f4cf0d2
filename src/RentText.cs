/*
 * Pooled floating label that shows a rent amount. StartText styles it, places it and shows it;
 * Update lifts it and, once its lifetime ends, deactivates it and returns it to TextManager
 * through RemoveFromList.
 */
using UnityEngine;

public class RentText : MonoBehaviour {

    public TextMesh selfText;//текст
    private TextManager textManager;
    public GameManager gameManager = GameManager.instance;

    private float aliveTime = 10;//время жизни в секундах
    private float speed = 15f;//скорость протывания вверх

    private bool startUp=false;

    private float timer=0;

	// Use this for initialization
	void Start () {

        gameManager = GameManager.instance;
        textManager = gameManager.textManager;

    }

    public void StartText(string str, Vector3 poz, float aliveTime, bool crit, bool minus)
    {
        if (crit == true)
        {
            selfText.characterSize = 4;
            selfText.color = new Color(1, 1, 0.3f);
        }
        else
        {
            selfText.characterSize = 3;
            selfText.color = new Color(1, 1, 1.0f);
        }

        // This check comes after the crit check, so a minus value is drawn large and red even when
        // crit is true.
        if (minus == true)
        {
            selfText.characterSize = 4;
            selfText.color = new Color(1, 0, 0.0f);
        }

        transform.position = poz;
        // The label first turns to the camera's forward direction, so the 10-unit shift on the
        // next line follows the label's own up after that turn.
        this.transform.forward = gameManager.CameraGO.transform.forward;
        transform.position = transform.position + (transform.up * 10);
        this.aliveTime = aliveTime;
        selfText.text = str;
        startUp = true;
        gameObject.SetActive(true);
    }
	

	void Update () {
	
        if (startUp)
        {
            timer += Time.deltaTime;
            // Rises along world up at 15 units per second, whatever way the label faces.
            transform.position = transform.position + ((Vector3.up) * Time.deltaTime*speed);

            if (timer > aliveTime)
            {
                gameObject.SetActive(false);
                textManager.RemoveFromList(this);
                timer = 0;
            }

        }
    }
}
