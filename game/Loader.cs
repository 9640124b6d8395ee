/*
 * UI hook that starts a scene change by going through the loading screen.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public void LoadLevel(int levelNum)
    {
        LoadingScreenManger.LoadScene(levelNum);
    }
}
