/*
 * Switches between two sets of scene objects assigned in the Inspector. For the paid version it
 * hides every FreeVersion object and shows every PaidVersion object; otherwise it does the
 * reverse. Each call sets every listed object, so calling it again with the other flag fully swaps
 * the two sets.
 */
using UnityEngine;

namespace VALRABEX.Utils
{
    public class SettingsForPaidVersion : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] FreeVersion;
        [SerializeField]
        private GameObject[] PaidVersion;

        public void TornOnOnjects(bool paidVersion)
        {
            if (paidVersion == true)
            {
                for (int i = 0; i < FreeVersion.Length; i++)
                {
                    FreeVersion[i].SetActive(false);
                }
                for (int i = 0; i < PaidVersion.Length; i++)
                {
                    PaidVersion[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < FreeVersion.Length; i++)
                {
                    FreeVersion[i].SetActive(true);
                }
                for (int i = 0; i < PaidVersion.Length; i++)
                {
                    PaidVersion[i].SetActive(false);
                }
            }
        }
    }
}
