/*
 * Drives the reward wheel's screens around a rewarded ad. The wheel button opens the panel through
 * InitSpin, and the spin button shows an ad with ActivateSpin and InitSpin attached to its
 * completed and not-completed events. A completed ad starts the wheel with closing locked.
 * SpinWheel then calls SpinCompleted, which unlocks closing, restarts the ad check, shows the win
 * or lose popup and detaches the handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace VALRABEX.Plugins.RewardSpin
{
    public class RewardSpinUIHandler : MonoBehaviour
    {
        [Header("Кнопка колеса фортуны")]
        public Button spinWheelBtn;
        [Header("Деньги")]
        public Text moneyText;
        [Header("Кнопка вращения")]
        public Button spinBtn;

        [Header("Главная панель")]
        public GameObject panel;
        [Header("Окно выйгрыша")]
        public GameObject popupWin;
        public Text textTitle;
        public Text textCount;
        public string[] formatTitle;
        [Header("Окно проигрыша")]
        public GameObject popupLose;
        [Header("Звук монет")]
        public AudioSource soundCoins;

        [Header("Кнопка закрыть")]
        public Button closeButton;

        #region Singleton
        private static RewardSpinUIHandler _instance;
        public static RewardSpinUIHandler Instance
        {
            get
            {
                // Lazy lookup like the other singletons, but RewardSpinScript.Start can set it
                // directly.
                if (_instance == null) _instance = GameObject.FindObjectOfType<RewardSpinUIHandler>();
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }
        #endregion

        /// <summary>
        /// Each call adds one more click listener, so a second Init would make one click run its
        /// handler twice; the buttons start enabled only if an ad is ready.
        /// </summary>
        public void Init()
        {
            if (spinWheelBtn)
            {
                spinWheelBtn.onClick.AddListener(InitSpin);
                spinWheelBtn.interactable = RewardSpinScript.instance.AdsAvailable;
            }
            if (spinBtn)
            {
                spinBtn.onClick.AddListener(OnClickSpin);
                spinBtn.interactable = RewardSpinScript.instance.AdsAvailable;
            }
        }

        private void OnDestroy()
        {
            // Detaches the ad handlers so a destroyed handler isn't called by a later ad result.
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
        }

        /// <summary>
        /// Also runs when an ad isn't finished. It detaches that ad's handlers, reopens the panel
        /// and restarts the ad check so the player can try again.
        /// </summary>
        void InitSpin()
        {
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
            SetActive(true);
            RewardSpinScript.instance.StartCheckAds();
            // Clears the last selected cell before a new spin.
            RewardSpinScript.instance.itemNumber = 0;
        }

        public void OnClickSpin()
        {
            // Stops a second tap while the ad runs; CheckAds turns it back on once an ad is
            // available.
            spinBtn.interactable = false;
            // Attached just before the ad shows. They are detached on close, after a spin, when
            // the ad isn't finished and on destroy.
            GMHZ_Show.IncentivizedComplited += ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited += InitSpin;
            GMHZ_Show.Instance.ShowIncentivized();
        }
        public void OnCloseClick()
        {
            SetActive(false);
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
        }
        [ContextMenu("Spin")]
        public void ActivateSpin()
        {
            // Closing stays locked until SpinCompleted.
            closeButton.interactable = false;
            SpinWheel.instance.StartSpin();
        }
        /// <summary>
        /// Выйгрыш закоончен
        /// </summary>
        public void SpinCompleted()
        {
            closeButton.interactable = true;
            RewardSpinScript.instance.StartCheckAds();
            // SetReward reads the itemNumber that SpinWheel stored just before calling this.
            SetReward(RewardSpinScript.instance.itemNumber, RewardSpinScript.instance.rewardCount);
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
        }

        private void OnEnable()
        {
        }

                /// <summary>
        /// Добавить монет пользователю 
        /// </summary>
        public void AddMoney(int count)
        {
            RewardSpinScript.instance.AddMoney(count);
        }

        /// <summary>
        /// Выставить награду в соответсвии с ячейкой
        /// </summary>
        public void SetReward(int idItem, int count)
        {
            // A cell paying zero counts as a loss and shows the lose popup.
            if (count == 0)
            {
                popupWin.SetActive(false);
                popupLose.SetActive(true);
            }
            else
            {
                // Cell 0 uses formatTitle[0] and every other valid cell formatTitle[1], with count
                // put in for {0}: cell 3 paying 50 fills formatTitle[1] with 50.
                int idSelector = 0;
                if (idItem > 0 && idItem < RewardSpinScript.instance.spinWheelSetup.rewardsList.Length)
                {
                    idSelector = 1;
                }
                textTitle.text = string.Format(formatTitle[idSelector], count);
                textCount.text = count.ToString();
                popupWin.SetActive(true);
                popupLose.SetActive(false);
                soundCoins.Play();
            }
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                panel.SetActive(true);
            }
            else
            {
                // Closing with a popup open hides only the popups; the next close hides the panel,
                // so after a spin the close button takes two taps.
                if (popupWin.activeSelf || popupLose.activeSelf)
                {
                    popupWin.SetActive(false);
                    popupLose.SetActive(false);
                }
                else
                    panel.SetActive(false);
            }
        }
    }
}
