/*
 * Button handlers for scene changes. The three async routes share one pattern: they show the
 * Loading animation and disable buttons so a second press can't start another load. They begin
 * loading LoadingScene with activation held back and record the target in
 * GlobalVariables.loadingLevelToLoad. After one second they release activation, and LoadingScript
 * then loads build index loadingLevelToLoad minus one.
 */
using System.Collections;
using UnityEngine;

public class NavigationButtons : MonoBehaviour
{
    public void RestartLevel()
    {
        // Reloads the current scene by its build index.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void GoBackToMiniGameSelect()
    {
        Application.LoadLevel("MiniGameSelect");
    }

    public void GoToCharacterSelectScene()
    {        
        StartCoroutine(AsyncGoToHospitalSelect());
    }

    /// <summary>
    /// Ends at build index 2, because loadingLevelToLoad is 3; it also records 3 as
    /// lastLoadedLevel.
    /// </summary>
    IEnumerator AsyncGoToHospitalSelect()
    {
        GameObject.Find("Loading").transform.GetChild(0).GetComponent<Animator>().Play("LoadingAppear", 0, 0.0f);
        // backPressed becomes true when this starts from any scene other than build index 2, and
        // false from index 2.
        if (Application.loadedLevel != 2)
        {
            GlobalVariables.backPressed = true;
        }
        else
        {
            GlobalVariables.backPressed = false;
        }
        GetComponent<UnityEngine.UI.Button>().enabled = false;
        AsyncOperation asyncAppOp = Application.LoadLevelAsync("LoadingScene");
        // Holding activation back lets the loading animation play for the full second before the
        // scene switches.
        asyncAppOp.allowSceneActivation = false;
        GlobalVariables.loadingLevelToLoad = 3;
        GlobalVariables.lastLoadedLevel = 3;
        yield return new WaitForSeconds(1.0f);
        asyncAppOp.allowSceneActivation = true;
    }

    public void GoToMainScene()
    {
        StartCoroutine(AsyncGoToMainScene());
    }

    IEnumerator AsyncGoToMainScene()
    {
        GameObject.Find("Loading").transform.GetChild(0).GetComponent<Animator>().Play("LoadingAppear", 0, 0.0f);
        // Requests an interstitial from AdsManager before leaving.
        AdsManager.Instance.ShowInterstitial();

        GetComponent<UnityEngine.UI.Button>().enabled = false;
        // Each hospital icon carries buttons on its first and third children, and both are
        // disabled so no hospital can be picked during the transition.
        foreach (Transform icon in HospitalSelectManager.hospitalSelectManager.hospitalsHolder.transform)
        {
            icon.GetChild(0).GetComponent<UnityEngine.UI.Button>().enabled = false;
            icon.GetChild(2).GetComponent<UnityEngine.UI.Button>().enabled = false;
        }

        AsyncOperation asyncAppOp = Application.LoadLevelAsync("LoadingScene");
        asyncAppOp.allowSceneActivation = false;
        GlobalVariables.backPressed = true;
        // A value of 2 routes through LoadingScene to build index 1.
        GlobalVariables.loadingLevelToLoad = 2;
        yield return new WaitForSeconds(1.0f);
        asyncAppOp.allowSceneActivation = true;
    }

    public void GoToLevelScene()
    {        
        StartCoroutine(AsyncGoToLevelScene());
    }

    IEnumerator AsyncGoToLevelScene()
    {
        GameObject.Find("Loading").transform.GetChild(0).GetComponent<Animator>().Play("LoadingAppear", 0, 0.0f);
        GameObject.Find("BackButton").GetComponent<UnityEngine.UI.Button>().enabled = false;
        foreach (Transform icon in HospitalSelectManager.hospitalSelectManager.hospitalsHolder.transform)
        {
            icon.GetChild(0).GetComponent<UnityEngine.UI.Button>().enabled = false;
            icon.GetChild(2).GetComponent<UnityEngine.UI.Button>().enabled = false;
        }
        AsyncOperation asyncAppOp = Application.LoadLevelAsync("LoadingScene");
        asyncAppOp.allowSceneActivation = false;
        // A value of 4 routes through LoadingScene to build index 3.
        GlobalVariables.loadingLevelToLoad = 4;
        yield return new WaitForSeconds(1.0f);
        asyncAppOp.allowSceneActivation = true;
    }

    public void OpenDoctorPanel(GameObject doctorPanel)
    {
        // Shows the given panel through the MenuManager on the Canvas object.
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowMenu(doctorPanel);
    }
}
