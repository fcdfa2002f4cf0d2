/*
 * Drives a reused car object straight ahead from a spawn point at a random speed until it has
 * covered offDistance, then hands it back to carManager with its lane and deactivates it; nothing
 * moves until Spavn is called.
 */
using UnityEngine;

public class CarMover : MonoBehaviour {
    private GameManager gameManager;
    public CarManager carManager;
    private Vector3 startpoz;
    private bool move;
    private float speed;
    private int line;
    public float offDistance;

    void Start() {
        gameManager = GameManager.instance;
    }

    public void Spavn(Transform start, int line) {
        transform.position = start.position;
        transform.rotation = start.rotation;
        gameObject.SetActive(true);
        startpoz = transform.position;
        move = true;
        // The integer overload gives a whole speed from 25 to 49.
        speed = Random.Range(25, 50);
        this.line = line;
    }

    void Update() {
        if (move) {
            transform.position += transform.forward * Time.deltaTime * speed;
            // Straight-line distance from the spawn point, so the car despawns once it is
            // offDistance away.
            if ((transform.position - startpoz).magnitude > offDistance) {
                move = false;
                carManager.RemoveFromList(this, line);
                gameObject.SetActive(false);
            }
        }
    }
}
