/*
 * Turns the wheel graphic so it stops on a cell picked by SpinWheelSetup. StartSpin chooses a
 * duration and a cell and works out a target angle. SpinTheWheel eases the rotation along an
 * animation curve and sets the sound pitch from a second curve. It then snaps to the exact target
 * and hands the cell to RewardSpinScript and the UI handler through RewardPlayer. spinning blocks
 * a new spin until the last one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VALRABEX.Plugins.RewardSpin
{
    public class SpinWheel : MonoBehaviour
    {
        private bool spinning;
        private float anglePerItem;
        private int randomTime;
        private int itemNumber;

        [Header("Звук вращения")]
        public AudioSource soundWheel;

        [Header("Кривая анимации")]
        public bool useRandom;
        public AnimationCurve animationCurveSound;
        public AnimationCurve animationCurve;
        public List<AnimationCurve> animationCurves;
        [Header("Объект который вращаем")]
        RectTransform transform;

        private static SpinWheel _instance;
        public static SpinWheel instance
        {
            get
            {
                if (_instance == null) _instance = GameObject.FindObjectOfType<SpinWheel>();
                return _instance;
            }
        }

        private void Start()
        {
            transform = GetComponent<RectTransform>();
            _instance = this;
            SetupWheel();
        }

        void SetupWheel()
        {
            spinning = false;
            // 8 cells give 45 degrees each, and 7 give 51.43.
            anglePerItem = 360f / RewardSpinScript.instance.spinWheelSetup.rewardsList.Length;
        }

        public void StartSpin()
        {
            if (!spinning)
            {
                // Integer Range excludes the maximum: bounds 2 and 5 give 2, 3 or 4.
                randomTime = Random.Range(RewardSpinScript.instance.spinWheelSetup.spinDurationMin, RewardSpinScript.instance.spinWheelSetup.spinDurationMax);
                itemNumber = RewardSpinScript.instance.spinWheelSetup.GetRandItem();
                // Full turns plus the cell's offset: speed 1, randomTime 3 and cell 2 of 8 give
                // 1080 + 90 = 1170 degrees.
                float maxAngle = RewardSpinScript.instance.spinWheelSetup.speed * 360 * randomTime + itemNumber * anglePerItem;
                // The spin lasts five seconds per unit of randomTime, 15 seconds for 3.
                StartCoroutine(SpinTheWheel(5 * randomTime, maxAngle));
            }
        }


        IEnumerator SpinTheWheel(float time, float maxAngle)
        {
            spinning = true;
            float timer = 0;
            float startAngle = transform.eulerAngles.z;
            // Subtracting the start angle makes the wheel end at the target itself rather than
            // start plus target: from 90 it travels 1080 and stops at 1170, the same as 90.
            maxAngle -= startAngle;
            int animationCurveNumber = Random.Range(0, animationCurves.Count);

            if (useRandom)
            {
                Debug.Log("Animation Curve №" + animationCurveNumber);
            }

            AnimationCurve animCurve = useRandom ? animationCurves[animationCurveNumber] : animationCurve;
            
            if(soundWheel)
            {
                soundWheel.loop = true;
                soundWheel.Play();
            }

            Vector3 tempEulerAngles = new Vector3(0, 0, 0);
            while (timer < time)
            {
                //to calculate rotation
                float angle = maxAngle * animCurve.Evaluate(timer / time);
                tempEulerAngles.z = angle + startAngle;
                transform.eulerAngles = tempEulerAngles;
                timer += Time.deltaTime;
                if (soundWheel)
                {
                    soundWheel.pitch = animationCurveSound.Evaluate(timer/time);
                }
                yield return 0;
            }
            // Snaps to the exact target, since the loop's last frame may fall short of the curve's
            // end.
            tempEulerAngles.z = maxAngle + startAngle;
            transform.eulerAngles = tempEulerAngles;
            spinning = false;
            if (soundWheel)
            {
                soundWheel.Stop();
            }
            RewardPlayer();
        }

        /// <summary>
        /// Выйгрыш в соответсвии с выпавшей ячейкой
        /// </summary>
        void RewardPlayer()
        {
            // Stored before SpinCompleted because SetReward reads it there.
            RewardSpinScript.instance.itemNumber = itemNumber;
            Debug.Log(string.Format("Вы выйграли приз №{0}: {1}", itemNumber, RewardSpinScript.instance.rewardCount));
            RewardSpinUIHandler.Instance.SpinCompleted();
            RewardSpinUIHandler.Instance.AddMoney(RewardSpinScript.instance.rewardCount);
        }
    }
}
