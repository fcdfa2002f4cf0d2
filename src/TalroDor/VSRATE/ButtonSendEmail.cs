/*
 * Forwards the email button's click to RateUsManager.SendEmail.
 */
namespace TalroDor.VSRATE
{
    public class ButtonSendEmail : UnityEngine.MonoBehaviour
    {
        public void OnClikedSendEmail()
        {
            RateUsManager.SendEmail();
        }
    }
}
