/*
 * Forwards the rate button's click to RateUsManager, which opens the rating URL.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class ButtonRateUs : MonoBehaviour
    {

        public void OnClikedRateUs()
        {
            RateUsManager.OpenRateUsURL();
        }
    }
}
