/*
 * Constant user-facing text: store page targets for rating and for more games, the rewards help
 * text and the stars hint. The dollar figures in Rewards repeat Values as literal text, so
 * changing Values needs a matching edit here.
 */
namespace Assets.Scripts.SniperCity
{
    public class Strings
    {
        public const string Rate = "https://play.google.com/store/apps/details?id=com.example.IslandSniper";
        public const string More = "https://play.google.com/store/apps/developer?id=Example+Studio";

        public const string Rewards = "Earn <color=#00C000FF>200$</color> for completing each level\nEarn <color=#00C000FF>50$</color> for each kill\nEarn <color=#00C000FF>100$</color> for each kill by Headshot\nEarn <color=#00C000FF>100$</color> bonus for every level completed with 60% plus health";
        public const string Stars = "To earn all the stars you must kill all the headshot and to have 60% plus health";

        public const string Owner = "ALREADY OWNED";
    }

}
