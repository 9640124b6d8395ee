/*
 * Shows a loading scene between two scenes. The static LoadScene records the target index and
 * opens the loading scene at build index 2. In Start, the instance in that scene begins an async
 * load of the target and survives the scene change. It shows DoneText and destroys itself one
 * frame later: when any scene other than City finishes loading, or, for City, when ControllerGame
 * raises gameInitialized. The loading visuals (Progress, Beginning, Done, Overlay) follow the load.
 */
using System.Collections;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreenManger : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until LoadScene sets it; Start does nothing while it is negative, so opening the
    /// loading scene directly loads nothing.
    /// </summary>
    public static int SceneToLoad = -1;
    private const int _loadingSceneIndex = 2;

    [Header("Visualize")]
    public Text VisualizeLabel;
    public LoadingProgress Progress;
    public LoadingIcon Beginning, Done;
    public LoadingOverlay Overlay;

    private AsyncOperation _asyncOperation;
    [Header("Loading")]
    public ThreadPriority LoadThreadPriority = ThreadPriority.Normal;

    [Header("Messages")]
    public string BeginningText = "LOADING...";
    public string DoneText = "DONE";
    
    public static void LoadScene(int sceneNum)
    {
        SceneToLoad = sceneNum;
        // StartOperation later replaces this with LoadThreadPriority before the target load
        // begins.
        Application.backgroundLoadingPriority = ThreadPriority.High;
        SceneManager.LoadScene(_loadingSceneIndex);
    }

    private void OnDestroy()
    {
        // Both events are static, so without this they would keep calling into this destroyed
        // object.
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        ControllerGame.gameInitialized -= ControllerGame_gameInitialized;
    }

    private void Start()
    {
        if (SceneToLoad < 0)
            return;
        StartCoroutine(LoadAsync(SceneToLoad));
    }

    private IEnumerator LoadAsync(int sceneNum)
    {
        ShowLoadingVisuals();
        
        StartOperation(sceneNum);

        // Polls once per frame until the reported progress is approximately 0.9; finishing is left
        // to the event handlers.
        while(!Mathf.Approximately(_asyncOperation.progress, 0.9f))
        {
            Progress.SetProgress(_asyncOperation.progress);
            yield return null;
        }
    }

    private void StartOperation(int levelNum)
    {
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        ControllerGame.gameInitialized += ControllerGame_gameInitialized;
        // Kept alive across the scene change so the handlers can still run once the target scene
        // has loaded.
        DontDestroyOnLoad(transform.gameObject);

        Application.backgroundLoadingPriority = LoadThreadPriority;
        _asyncOperation = SceneManager.LoadSceneAsync(levelNum);
    }

    private void ControllerGame_gameInitialized()
    {
        StartCoroutine(CompletionVisuals());
    }

    private void ShowLoadingVisuals()
    {
        VisualizeLabel.text = BeginningText;
        Beginning.SetActiveIcon(true);
        Done.SetActiveIcon(false);
        Overlay.SetFade(1f, 0.25f);
    }

    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        // City is skipped here because it signals readiness through gameInitialized, so DONE waits
        // for its game setup.
        if(!arg0.name.Equals("City"))
            StartCoroutine(CompletionVisuals());
    }

    private IEnumerator CompletionVisuals()
    {
        ShowCompletionVisuals();

        // One frame passes so the DONE text can be drawn before the object is destroyed.
        yield return null;

        Destroy(transform.gameObject);
    }

    private void ShowCompletionVisuals()
    {
        VisualizeLabel.text = DoneText;
        Progress.SetProgress(1f);
        Beginning.SetActiveIcon(false);
        Done.SetActiveIcon(true);
        Overlay.SetFade(0f, 0.25f);
    }
}
