/*
 * Asset holding the wheel's cells, spin speed, duration bounds and whether cell chances are used;
 * GetRandItem picks the cell a spin lands on.
 */
using UnityEngine;

namespace VALRABEX.Plugins.RewardSpin
{
    public class SpinWheelSetup : ScriptableObject
    {
        [Header("Награды")]
        /// <summary>
        /// Ячейки с наградами
        /// </summary>
        public RewardItem[] rewardsList;

        [Header("Скорость вращения")]
        public int speed;

        [Header("Границы продолжительности вращения")]
        public int spinDurationMin;
        public int spinDurationMax;

        [Header("Использовать ли шансы")]
        public bool useChances = true;

        public int GetReward(int id)
        {
            // Negative ids read cell 0.
            return rewardsList[Mathf.Clamp(id, 0, rewardsList.Length)].count;
        }

        public int GetRandItem()
        {
            if (useChances)
            {
                // Weighted pick: chances 50, 30 and 20 sum to 100, and a roll of 0–49 picks cell
                // 0, 50–79 cell 1 and 80–99 cell 2.
                int randChance = Random.Range(0, GetTotalChanceSum());
                int selectChance = 0;
                for (int i = 0; i < rewardsList.Length; i++)
                {
                    if (selectChance <= randChance && randChance < selectChance + rewardsList[i].chance)
                    {
                        return i;
                    }
                    selectChance += rewardsList[i].chance;
                }
            }
            else
            {
                return Random.Range(0, rewardsList.Length);
            }
            // Reached when no cell matches, as when every chance is zero; cell 0 is then returned.
            return 0;
        }

        private int GetTotalChanceSum()
        {
            int totalChance = 0;
            for (int i = 0; i < rewardsList.Length; i++)
            {
                totalChance += rewardsList[i].chance;
            }
            return totalChance;
        }
    }
}
