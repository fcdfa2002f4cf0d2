/*
 * Forwards the close button's click to RateUsManager to hide the rating windows.
 */
namespace TalroDor.VSRATE
{
    public class ButtonClose : UnityEngine.MonoBehaviour
    {
        public void OnClickedClose()
        {
            RateUsManager.HideRateUsWindows();
        }
    }
}
