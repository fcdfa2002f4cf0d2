/*
 * Central object of the reward wheel: it holds the UI handler and the wheel's setup asset, and
 * carries the selected cell in itemNumber, which SpinWheel sets and rewardCount turns into a coin
 * amount. On Start it registers and initialises the UI handler, then polls ad availability until
 * an ad can be shown and enables the wheel and spin buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace VALRABEX.Plugins.RewardSpin
{
    /// <summary>
    /// chance is a relative weight: when useChances is on, cells are picked in proportion to it.
    /// </summary>
    [System.Serializable]
    public class RewardItem
    {
        /// <summary>
        /// Кол-во в ячейке
        /// </summary>
        public int count;
        /// <summary>
        /// Шанс использования
        /// </summary>
        public int chance;
    }

    public class RewardSpinScript : MonoBehaviour
    {
        [Header("Контроллер интерфейса")]
        public RewardSpinUIHandler rewardSpinUIHandler;

        [Header("Настройки колеса")]
        public SpinWheelSetup spinWheelSetup;

        internal int itemNumber;

        #region Singleton
        private static RewardSpinScript _instance;
        /// <summary>
        /// Текущий экземпляр
        /// </summary>
        public static RewardSpinScript instance
        {
            get
            {
                // Found with FindObjectOfType on first use and cached.
                if (_instance == null) _instance = GameObject.FindObjectOfType<RewardSpinScript>();
                return _instance;
            }
        }
        #endregion

        #region Ads
        [Header("Реклама")]
        public float delayCheck = 1f;

               public bool AdsAvailable => GMHZ_Show.IncentivizedAvailable;
        #endregion

        /// <summary>
        /// Вернуть кол-во выбранной награды
        /// </summary>
        internal int rewardCount => spinWheelSetup.GetReward(itemNumber);

        private void Awake()
        {
        }

        private void Start()
        {
            if (rewardSpinUIHandler != null)
                RewardSpinUIHandler.Instance = rewardSpinUIHandler;
            rewardSpinUIHandler.Init();
            StartCheckAds();
        }

        public void StartCheckAds()
        {
            // Each call starts another polling coroutine; Start, InitSpin and SpinCompleted all
            // call it.
            StartCoroutine(CheckAds());
        }

        IEnumerator CheckAds()
        {
            WaitForSeconds wfs = new WaitForSeconds(delayCheck);
            bool _available = false;
            // Checks, then waits delayCheck seconds; the loop ends only once ads are available, so
            // the buttons below are only ever enabled here.
            while (!_available)
            {
                _available = AdsAvailable;
                yield return wfs;
            }
            if (rewardSpinUIHandler != null)
            {
                rewardSpinUIHandler.spinWheelBtn.interactable = _available;
                rewardSpinUIHandler.spinBtn.interactable = _available;
            }
            else
            {
                Debug.LogError("Не указан контроллер интерфейсом для колеса фортуны!");
            }
            yield return 0;
        }

        public void ApplyReward()
        {
        }
    
        public void AddMoney(int count)
        {
            Debug.Log("Добавлено " + count + " монет");
            PlayerData.instance.gold += count;
            PlayerData.instance.SaveData();
        }
    }
}
