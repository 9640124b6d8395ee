/*
 * Initializes the MainController singleton in Awake, before any Start runs in this scene.
 */
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;

public class EntryPoint : MonoBehaviour
{
    #region MonoBehaviour

    private void Reset()
    {
    }

    private void Awake()
    {
        MainController.GetInstance().Initialize();
    }


    #endregion
}
