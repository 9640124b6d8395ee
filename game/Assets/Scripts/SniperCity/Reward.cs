/*
 * Turns a finished level's kills and remaining health into a cash reward and a rating. GetReward
 * works out the best possible payout for the same number of kills and the actual payout, then
 * rates the ratio between them. All amounts come from Values.
 */
using Assets.Scripts.SniperCity;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    public class DetailsLevelCompletion
    {
        public LevelStatus Status;
        public int MoneyReward;

        public DetailsLevelCompletion()
        {
            Status = LevelStatus.Unfinished;
            MoneyReward = 0;
        }

        public DetailsLevelCompletion(LevelStatus status, int money)
        {
            Status = status;
            MoneyReward = money;
        }
    }

    public class Reward
    {
        private static readonly Reward _instance = new Reward();

        private Reward()
        {

        }

        public static Reward GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Example: three kills (two headshots and one body kill) with 75 health. Max is
        /// 300+200+100=600 and amount is 200+100+200+50=550, which is 91 percent, so the result is
        /// Good with 550 cash.
        /// </summary>
        public DetailsLevelCompletion GetReward(List<Kill> kills, float health)
        {
            int maxMoney = GetMaxMoney(kills.Count);
            int amountMoney = GetAmountMoney(kills, health);
            return GetDetailsCompletion(maxMoney, amountMoney);
        }

        /// <summary>
        /// Counts every enemy as a headshot (100 each) plus the completion and health bonuses, so
        /// Excellent needs every kill to be a headshot and the health bonus to be earned.
        /// </summary>
        public int GetMaxMoney(int enemyCount)
        {
            return Values.Headshot * enemyCount + Values.CompletingLevel + Values.Health;
        }

        public int GetAmountMoney(List<Kill> kills, float health)
        {
            int result = 0;
            int percentHealth = GetPercent(health, Values.PlayerMaxHealth);
            result = Values.CompletingLevel;
            // The bonus needs at least 60 percent. A health of 59.9 truncates to 59 and earns
            // nothing.
            result += percentHealth < Values.PercentHealth ? 0 : Values.Health;
            foreach (var kill in kills)
            {
                // Any kind other than Headshot pays the plain kill amount.
                result += kill == Kill.Headshot ? Values.Headshot : Values.Kill;
            }
            return result;
        }

        public DetailsLevelCompletion GetDetailsCompletion(int max, int amount)
        {
            int percent = GetPercent(amount, max);
            LevelStatus status = LevelStatus.Unfinished;
            if (percent <= 50)
            {
                status = LevelStatus.Finished;
            }
            else if (percent > 50 && percent < 100)
            {
                status = LevelStatus.Good;
            }
            else if (percent >= 100)
            {
                status = LevelStatus.Excellent;
            }
            return new DetailsLevelCompletion(status, amount);
        }

        /// <summary>
        /// Truncates toward zero rather than rounding, so 550 of 600 gives 91.
        /// </summary>
        public int GetPercent(float current, float max)
        {
            return (int)(current / (max / 100f));
        }

    }
}
