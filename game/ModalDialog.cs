/*
 * One shared dialog panel reused for every message. ShowDialog fills it from a ModalDialogDetails
 * and always shows the first button, but shows the second and third only when their details exist.
 * Every shown button runs its action and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalDialog : MonoBehaviour
{
    public Text header;
    public Text label;
    public Button btn1;
    public Text btn1Text;
    public Button btn2;
    public Text btn2Text;
    public Button btn3;
    public Text btn3Text;
    public GameObject modalDialogObject;

    private static ModalDialog _modalDialog;

    /// <summary>
    /// Finds the scene's ModalDialog on first use and caches it. Unity's object test also finds it
    /// again after the cached one is destroyed. Returns null, after logging an error, when none is
    /// active.
    /// </summary>
    public static ModalDialog Instance
    {
        get
        {
            if (!_modalDialog)
            {
                _modalDialog = FindObjectOfType(typeof(ModalDialog)) as ModalDialog;
                if (!_modalDialog)
                {
                    Debug.LogError("There needs to be one active ModalDialog script on a GameObject in your scene.");
                }
            }

            return _modalDialog;
        }
    }

    public void ShowDialog(ModalDialogDetails modalDialogDetails)
    {
        modalDialogObject.SetActive(true);
        // All buttons are hidden first so that buttons this dialog doesn't use don't linger from
        // the previous one.
        btn1.gameObject.SetActive(false);
        btn2.gameObject.SetActive(false);
        btn3.gameObject.SetActive(false);
        header.text = modalDialogDetails.Header;
        label.text = modalDialogDetails.Label;
        // Clearing listeners stops actions from earlier dialogs firing. The action is added before
        // CloseDialog, so it runs while the panel is still open.
        btn1.onClick.RemoveAllListeners();
        // btn1Details is required, since it is used without a null check.
        btn1.onClick.AddListener(modalDialogDetails.btn1Details.EventsAction);
        btn1.onClick.AddListener(CloseDialog);
        btn1Text.text = modalDialogDetails.btn1Details.Title;
        btn1.gameObject.SetActive(true);
        if (modalDialogDetails.btn2Details != null)
        {
            btn2.onClick.RemoveAllListeners();
            btn2.onClick.AddListener(modalDialogDetails.btn2Details.EventsAction);
            btn2.onClick.AddListener(CloseDialog);
            btn2Text.text = modalDialogDetails.btn2Details.Title;
            btn2.gameObject.SetActive(true);
        }
        if (modalDialogDetails.btn3Details != null)
        {
            btn3.onClick.RemoveAllListeners();
            btn3.onClick.AddListener(modalDialogDetails.btn3Details.EventsAction);
            btn3.onClick.AddListener(CloseDialog);
            btn3Text.text = modalDialogDetails.btn3Details.Title;
            btn3.gameObject.SetActive(true);
        }
    }

    void CloseDialog()
    {
        modalDialogObject.SetActive(false);
    }

}
