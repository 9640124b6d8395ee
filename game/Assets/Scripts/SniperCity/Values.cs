/*
 * Reward tuning constants used by Reward. PercentHealth is a percentage of PlayerMaxHealth, and
 * Strings repeats these amounts as text.
 */
namespace Assets.Scripts.SniperCity
{
    public class Values
    {
        public const int CompletingLevel = 200;

        public const int Kill = 50;

        public const int Headshot = 100;

        public const int Health = 100;

        public const int PercentHealth = 60;

        public const float PlayerMaxHealth = 100f;
    }
}
