/*
 * Relays a dialog's result and open state to the DialogSavePictureManager object, looked up by
 * name on every call.
 */
using UnityEngine;

public class DialogBackPressResult : MonoBehaviour {

	public void SetResult(bool result)
	{
		GameObject.Find("DialogSavePictureManager").GetComponent<DialogSavePictureManager>().SetDialogResult(result);
	}

	public void SetState(bool state)
	{
		GameObject.Find("DialogSavePictureManager").GetComponent<DialogSavePictureManager>().SetDialogState(state);
	}
}
