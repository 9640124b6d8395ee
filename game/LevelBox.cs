/*
 * Fills the level select on its first enable. It first sends MainController the index of the
 * highest level with Access set. It then asks each container in turn to fill itself from the
 * config's level list. A shared counter is passed by reference so later containers continue where
 * earlier ones stopped.
 */
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.UI;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class LevelBox : MonoBehaviour
{
    public ToggleGroup Group;
    public GameObject Level;
    public Container[] Containers;

    private bool _isInit;

    private void OnEnable()
    {
        if (_isInit)
            return;
        SetLastOpenLevel();
        var count = 0;
        for (var i = 0; i < Containers.Length; i++)
            Containers[i].FillContainer(ref Config.GetInstance().Levels, ref Level, ref count, ref Group);

        _isInit = true;
    }

    private void SetLastOpenLevel()
    {
        // With levels 0 to 2 open and level 3 locked, lastOpen ends at 2; with no level open it
        // stays 0.
        var lastOpen = 0;
        for (var i = 0; i < Config.GetInstance().Levels.Length; i++)
            if (Config.GetInstance().Levels[i].Access)
                lastOpen = i;
        MainController.GetInstance().SetLevelId(lastOpen);
    }
}
