/*
 * Shows a pooled explosion at a tap position and returns it to the pool one second later. aliveGO
 * holds the objects that are ready for use; when it is empty, a tap shows nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class TapEffectManager : MonoBehaviour
{
    public List<GameObject> aliveGO = new List<GameObject>();

    void Start()
    {
        
    }

    void Update()
    {
      
    }


    IEnumerator OffObject(GameObject exposion)//turn off last asset in scene
    {
        yield return new WaitForSeconds(1.00f);
        exposion.SetActive(false);
        aliveGO.Add(exposion);
    }

    //—Create new boom
    public void CreateExplosion(Vector3 touchPoz)
    {
        if (aliveGO.Count > 0)
        {
            var item = aliveGO[0];
            item.SetActive(true);

            // Every pooled object needs a RectTransform, because the position is set through it.
            item.GetComponent<RectTransform>().position = touchPoz;

            aliveGO.Remove(item);

            StartCoroutine(OffObject(item));
        }
    }
}
