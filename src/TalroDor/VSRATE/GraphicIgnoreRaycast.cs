/*
 * Makes UI raycasts never hit this object's graphic, so clicks pass through it; each tested screen
 * point is logged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
    public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
    {
        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            print("screenPoint = " +screenPoint);
            return false;
        }
    }
}
