/*
 * The game's shared enumerations: menu and game panels, level results, kill kinds, the ways a game
 * ends, the player's hand and the IAS banner groups.
 */
namespace Assets.Scripts.SniperCity
{
    public enum Panel { Main, Level, Settings, Store, PreClose, Pause, Win, Lose, OutOfAmmo, Complete, SelectWeapon, Game }

    /// <summary>
    /// Ordered from worst to best: MainController.SetLevel only raises a level's status.
    /// </summary>
    public enum LevelStatus { NonSuccess = -1, Unfinished, Finished, Good, Excellent }

    public enum Kill { Body, Headshot }

    public enum Finished { EnemysDead, Complete, OutOfAmmo, PlayerDie }

    /// <summary>
    /// The settings dropdown index is (int)Hand.
    /// </summary>
    public enum Hand { Left, Right }

    public enum Banner { Main, BackScreen }
}
