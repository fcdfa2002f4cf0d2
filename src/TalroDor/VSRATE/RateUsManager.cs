using UnityEngine;

namespace TalroDor.VSRATE
{
    /// <summary>
    /// Shows and hides the rate window, and opens the store address or a mail to the given address.
    /// The window and both addresses are set in the scene.
    /// </summary>
    public class RateUsManager : MonoBehaviour
    {
        public GameObject rateUsWindow;
        public string rateUsURL;
        public string email;

        static RateUsManager instance;

        void Awake()
        {
            instance = this;
        }

        public static void ShowRateUsMessage()
        {
            ShowRateUs(true);
        }

        public static void HideRateUsWindows()
        {
            ShowRateUs(false);
        }

        public static void ShowRateUs(bool show)
        {
            instance.rateUsWindow.SetActive(show);
        }

        public static bool RateUsIsVisible()
        {
            return instance.rateUsWindow.activeSelf;
        }

        public static void OpenRateUsURL()
        {
            Application.OpenURL(instance.rateUsURL);
        }

        public static void SendEmail()
        {
            Application.OpenURL("mailto:" + instance.email);
        }
    }
}
