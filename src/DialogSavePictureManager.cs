using UnityEngine;

/// <summary>
/// Keeps the back-press dialog's answer and whether it is open; DialogBackPressResult forwards its buttons here.
/// </summary>
public class DialogSavePictureManager : MonoBehaviour
{
    public GameObject dialog;
    public bool dialogResult;
    public bool dialogOpen;

    public void SetDialogResult(bool result)
    {
        dialogResult = result;
    }

    public void SetDialogState(bool state)
    {
        dialogOpen = state;
        dialog.SetActive(state);
    }
}
