/*
 * Runs the hospital selection screen. In Awake it fills the star labels. For each hospital from 2
 * to 8 that a purchase flag or a saved PlayerPrefs string marks as opened, it either starts the
 * unlock animation once or hides the lock. PlayWorld handles a tap: it checks the global star
 * count against that hospital's requirement, plus the ownership flags and the same PlayerPrefs
 * string, then either moves to the level scene through NavigationButtons or plays a locked
 * animation. UnlockHospitalAnimationCoroutine writes that string and a per-world "animation
 * played" int, and Awake reads both on later visits. Start counts visits in SdkMamage and may call
 * into the Android activity.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class HospitalSelectManager : MonoBehaviour
{
    /// <summary>
    /// Awake writes this label once, so it does not refresh while the scene stays open.
    /// </summary>
    public Text numberOfStarsText;
    /// <summary>
    /// These labels show "stars/requirement" and are hidden by Awake once their hospital counts as
    /// opened.
    /// </summary>
    public Text world2StarsRequirementText;
    public Text world3StarsRequirementText;
    public Text world4StarsRequirementText;
    public Text world5StarsRequirementText;
    public Text world6StarsRequirementText;
    public Text world7StarsRequirementText;
    public Text world8StarsRequirementText;

    /// <summary>
    /// Star thresholds for hospitals 2 to 8. PlayWorld compares with &gt;=, so a requirement of 20
    /// opens with exactly 20 stars.
    /// </summary>
    public int world2StarsRequirement;
    public int world3StarsRequirement;
    public int world4StarsRequirement;
    public int world5StarsRequirement;
    public int world6StarsRequirement;
    public int world7StarsRequirement;
    public int world8StarsRequirement;

    //below - World Lock Animation game objects

    public GameObject hospitalLockHolder2;
    /// <summary>
    /// The coroutine reads every lock holder by child index: child 0 must hold an Animator with an
    /// "Unlock" state and child 1 a ParticleSystem, and the holder 2 field above needs the same
    /// layout.
    /// </summary>
    public GameObject hospitalLockHolder3;
    public GameObject hospitalLockHolder4;
    public GameObject hospitalLockHolder5;
    public GameObject hospitalLockHolder6;
    public GameObject hospitalLockHolder7;
    public GameObject hospitalLockHolder8;

    public GameObject hospitalsHolder;
    /// <summary>
    /// Raycasting lets this canvas's UI receive clicks, and EnableCanvasGraphicsRaycaster switches
    /// it on.
    /// </summary>
    public GraphicRaycaster canvasRaycaster;
    public MenuManager menuManager;
    public GameObject shopPopup;

    /// <summary>
    /// Set at the very end of Awake, so it stays unassigned if any earlier line in Awake throws. A
    /// later instance's Awake overwrites it.
    /// </summary>
    public static HospitalSelectManager hospitalSelectManager;

    void Start() {
        // The counter is static and increments on every load of this scene, so it keeps counting
        // across visits within one run of the app.
        SdkMamage.MapSelectSceneNum++;
        // The ad call is considered only when adnum is 1 or 2; any other value skips it entirely.
        if (SdkMamage.adnum == 1 || SdkMamage.adnum == 2) {
            // Fires on the 3rd, 6th, 9th and later multiples of three. For example,
            // MapSelectSceneNum going 1, 2, 3 triggers on the third load.
            if (SdkMamage.MapSelectSceneNum % 3 == 0) {
                try
                {
                    //【2】获取Android平台活动的主类com.unity3d.player.UnityPlayer的唯一实例currentActivity
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        // Both Java handles sit in using blocks so their native references are
                        // released even if the call throws.
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            // Invokes the current activity's ShowInsertAd method with the string
                            // argument "1". If that method is absent or fails, the error lands in
                            // the catch below.
                            jo.Call("ShowInsertAd", "1");
                        }
                    }
                }

                catch (System.Exception e)
                {
                    // A failure is only logged, so scene setup continues normally.
                    Debug.Log("安卓调用异常：" + e.Message);
                }
                // This print runs whether or not the Java call succeeded.
                print("地图选择界面三次返回弹插屏");
            }
        }
    }
    public void EnableCanvasGraphicsRaycaster()
    {
        canvasRaycaster.enabled = true;
    }

    /// <summary>
    /// The index is 1-based. Indexes outside 1 to 8 fall to default and do nothing. Each open
    /// branch disables the BackButton, stores the index in GlobalVariables.selectedHospital and
    /// asks the main camera's NavigationButtons to load the level scene.
    /// </summary>
    public void PlayWorld(int hospitalIndex)
    {
        switch (hospitalIndex)
        {
            case 1:
                // Hospital 1 has no requirement field. It opens whenever the star count is not
                // negative.
                if (GlobalVariables.numberOfStars >= 0)
                {
                    // GameObject.Find only finds active objects, so the BackButton must be active
                    // in the scene or this line throws before the scene change.
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }               
                break;
            case 2:
                // Hospital 2 opens on enough stars, on any of three purchase flags, or on the
                // PlayerPrefs string written by UnlockHospitalAnimationCoroutine(2).
                if((GlobalVariables.numberOfStars >= world2StarsRequirement)||(GlobalVariables.hospital2Owned)||(GlobalVariables.hospital23Owned)||(GlobalVariables.allInappsOwned)||PlayerPrefs.GetString("OtkljucanaBolnica2")=="jeste")
                {
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }       
                else
                {
                    // The locked feedback depends on child order under "Worlds": hospital 2 uses
                    // child 1, so hospital N must be child N-1.
                    GameObject.Find("Worlds").transform.GetChild(hospitalIndex - 1).GetComponent<Animator>().Play("HospitalLocked");
                }
                              
                break;
            case 3:

                // Each hospital checks its own PlayerPrefs key against its own string, and these
                // must match exactly what UnlockHospitalAnimationCoroutine writes for that index,
                // or an opened hospital will read as locked.
                if ((GlobalVariables.numberOfStars >= world3StarsRequirement) || (GlobalVariables.hospital2Owned) || (GlobalVariables.hospital23Owned) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica3") == "svakacast")
                {
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }
                else
                {
                    GameObject.Find("Worlds").transform.GetChild(hospitalIndex - 1).GetComponent<Animator>().Play("HospitalLocked");
                }              
                break;
            case 4:
                // From hospital 4 the accepted purchase flags narrow: 4 and 5 accept
                // hospital23Owned or allInappsOwned, and 6 to 8 accept only allInappsOwned.
                if ((GlobalVariables.numberOfStars >= world4StarsRequirement) || (GlobalVariables.hospital23Owned) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica4") == "palalal")
                {
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }
                else
                {
                    GameObject.Find("Worlds").transform.GetChild(hospitalIndex - 1).GetComponent<Animator>().Play("HospitalLocked");
                }
              
                break;
            case 5:
                if ((GlobalVariables.numberOfStars >= world5StarsRequirement) || (GlobalVariables.hospital23Owned) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica5") == "jeste2")
                {
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }
                else
                {
                    GameObject.Find("Worlds").transform.GetChild(hospitalIndex - 1).GetComponent<Animator>().Play("HospitalLocked");
                }
                
                break;
            case 6:
                // With no purchase, hospitals 6 to 8 open only through stars or their saved
                // string.
                if ((GlobalVariables.numberOfStars >= world6StarsRequirement) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica6") == "svakacast2")
                {
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }
                else
                {
                    GameObject.Find("Worlds").transform.GetChild(hospitalIndex - 1).GetComponent<Animator>().Play("HospitalLocked");
                }
               
                break;
            case 7:
                if ((GlobalVariables.numberOfStars >= world7StarsRequirement) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica7") == "palalal2")
                {
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }
                else
                {
                    GameObject.Find("Worlds").transform.GetChild(hospitalIndex - 1).GetComponent<Animator>().Play("HospitalLocked");
                }

                break;
            case 8:
                if ((GlobalVariables.numberOfStars >= world8StarsRequirement) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica8") == "palalal3")
                {
                    GameObject.Find("BackButton").GetComponent<Button>().enabled = false;
                    GlobalVariables.selectedHospital = hospitalIndex;
                    Camera.main.GetComponent<NavigationButtons>().GoToLevelScene();
                }
                else
                {
                    GameObject.Find("Worlds").transform.GetChild(hospitalIndex - 1).GetComponent<Animator>().Play("HospitalLocked");
                }

                break;
            // Index 0, negative or above 8 ends up here silently, without any animation.
            default:
                break;
        }
    }

    /// <summary>
    /// This is the public entry point that starts the unlock sequence as a coroutine on this
    /// component. It stops if this GameObject is disabled or destroyed before the sequence
    /// completes.
    /// </summary>
    public void PlayUnlockHospitalanimation(int hospitalIndex)
    {
       StartCoroutine(UnlockHospitalAnimationCoroutine(hospitalIndex));
    }

    /// <summary>
    /// Each case runs the same sequence: persist the opened string at once, wait 1 second, play the
    /// lock's "Unlock" animation and sound, record the played flag, wait 0.5 seconds, then fire the
    /// particles.
    /// </summary>
    IEnumerator UnlockHospitalAnimationCoroutine(int hospitalIndex)
    {
        switch (hospitalIndex)
        {
            case 2:
                // Written before the first wait, so the hospital already counts as opened in
                // PlayWorld and later Awake calls even if the scene is left mid-animation.
                PlayerPrefs.SetString("OtkljucanaBolnica2","jeste");
                // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the sequence stalls
                // here.
                yield return new WaitForSeconds(1);
                // Layer 0 with normalized time 0 restarts "Unlock" from its first frame, even if
                // it was already playing.
                hospitalLockHolder2.transform.GetChild(0).GetComponent<Animator>().Play("Unlock", 0, 0f);
                // Any nonzero value makes Awake hide the lock instead of replaying the animation.
                // Because this is written after the 1-second wait, leaving the scene earlier means
                // the animation plays again on the next visit.
                PlayerPrefs.SetInt("World2UnlockAnimationPlayed", 7);
                SoundManager.Instance.PlayUnlockHospitalSound();
                yield return new WaitForSeconds(0.5f);
                // The particles start half a second after the lock animation begins.
                hospitalLockHolder2.transform.GetChild(1).GetComponent<ParticleSystem>().Play();                
                break;
            case 3:
                PlayerPrefs.SetString("OtkljucanaBolnica3", "svakacast");
                yield return new WaitForSeconds(1);
                SoundManager.Instance.PlayUnlockHospitalSound();
                hospitalLockHolder3.transform.GetChild(0).GetComponent<Animator>().Play("Unlock", 0, 0f);
                PlayerPrefs.SetInt("World3UnlockAnimationPlayed", 7);

                yield return new WaitForSeconds(0.5f);
                hospitalLockHolder3.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                break;
            case 4:
                PlayerPrefs.SetString("OtkljucanaBolnica4", "palalal");
                yield return new WaitForSeconds(1);
                SoundManager.Instance.PlayUnlockHospitalSound();
                hospitalLockHolder4.transform.GetChild(0).GetComponent<Animator>().Play("Unlock", 0, 0f);
                PlayerPrefs.SetInt("World4UnlockAnimationPlayed", 7);

                yield return new WaitForSeconds(0.5f);
                hospitalLockHolder4.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                break;
            case 5:
                PlayerPrefs.SetString("OtkljucanaBolnica5", "jeste2");
                yield return new WaitForSeconds(1);
                SoundManager.Instance.PlayUnlockHospitalSound();
                hospitalLockHolder5.transform.GetChild(0).GetComponent<Animator>().Play("Unlock", 0, 0f);
                PlayerPrefs.SetInt("World5UnlockAnimationPlayed", 7);
                

                yield return new WaitForSeconds(0.5f);
                hospitalLockHolder5.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                break;
            case 6:
                PlayerPrefs.SetString("OtkljucanaBolnica6", "svakacast2");
                yield return new WaitForSeconds(1);
                SoundManager.Instance.PlayUnlockHospitalSound();
                hospitalLockHolder6.transform.GetChild(0).GetComponent<Animator>().Play("Unlock", 0, 0f);
                PlayerPrefs.SetInt("World6UnlockAnimationPlayed", 7);

                yield return new WaitForSeconds(0.5f);
                hospitalLockHolder6.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                break;
            case 7:
                PlayerPrefs.SetString("OtkljucanaBolnica7", "palalal2");
                yield return new WaitForSeconds(1);
                SoundManager.Instance.PlayUnlockHospitalSound();
                hospitalLockHolder7.transform.GetChild(0).GetComponent<Animator>().Play("Unlock", 0, 0f);
                PlayerPrefs.SetInt("World7UnlockAnimationPlayed", 7);
                yield return new WaitForSeconds(0.5f);
                hospitalLockHolder7.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                break;
            case 8:
                PlayerPrefs.SetString("OtkljucanaBolnica8", "palalal3");
                yield return new WaitForSeconds(1);
                SoundManager.Instance.PlayUnlockHospitalSound();
                hospitalLockHolder8.transform.GetChild(0).GetComponent<Animator>().Play("Unlock", 0, 0f);
                PlayerPrefs.SetInt("World8UnlockAnimationPlayed", 7);

                yield return new WaitForSeconds(0.5f);
                hospitalLockHolder8.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                break;
            // Index 1 and any out-of-range value write nothing and return at once.
            default:
                break;
        }
    }

    /// <summary>
    /// Awake runs before Start, so the labels and lock states are settled before the Start visit
    /// counter and ad check run.
    /// </summary>
    void Awake()
    {
        
        numberOfStarsText.text = GlobalVariables.numberOfStars.ToString();
        // Each label shows current stars over the requirement. For example, 12 stars and a
        // requirement of 30 give "12/30".
        world2StarsRequirementText.text = GlobalVariables.numberOfStars.ToString() + "/" + world2StarsRequirement.ToString();
        world3StarsRequirementText.text = GlobalVariables.numberOfStars.ToString() + "/" + world3StarsRequirement.ToString();
        world4StarsRequirementText.text = GlobalVariables.numberOfStars.ToString() + "/" + world4StarsRequirement.ToString();
        world5StarsRequirementText.text = GlobalVariables.numberOfStars.ToString() + "/" + world5StarsRequirement.ToString();
        world6StarsRequirementText.text = GlobalVariables.numberOfStars.ToString() + "/" + world6StarsRequirement.ToString();
        world7StarsRequirementText.text = GlobalVariables.numberOfStars.ToString() + "/" + world7StarsRequirement.ToString();
        world8StarsRequirementText.text = GlobalVariables.numberOfStars.ToString() + "/" + world8StarsRequirement.ToString();


        

        // Only purchase flags or the saved string start the unlock path here. Having enough stars
        // alone does not hide the lock in Awake; the string has to be written first by the
        // coroutine.
        if ((GlobalVariables.hospital2Owned)||(GlobalVariables.hospital23Owned)||(GlobalVariables.allInappsOwned)|| PlayerPrefs.GetString("OtkljucanaBolnica2") == "jeste")
        {
            
            // GetInt returns 0 when the key was never set, so a hospital opened for the first time
            // animates. In both branches the requirement label is hidden.
            if (PlayerPrefs.GetInt("World2UnlockAnimationPlayed") == 0)
            {
                PlayUnlockHospitalanimation(2);
                world2StarsRequirementText.gameObject.SetActive(false);
            }
            else
            {               
                // On repeat visits the whole lock holder is deactivated, so neither its animation
                // nor its particles appear.
                hospitalLockHolder2.SetActive(false);
                world2StarsRequirementText.gameObject.SetActive(false);
            }
        }

        if ((GlobalVariables.hospital2Owned) || (GlobalVariables.hospital23Owned) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica3") == "svakacast")
        {
            if (PlayerPrefs.GetInt("World3UnlockAnimationPlayed") == 0)
            {
                PlayUnlockHospitalanimation(3);
                world3StarsRequirementText.gameObject.SetActive(false);
            }
            else
            {              
                hospitalLockHolder3.SetActive(false);
                world3StarsRequirementText.gameObject.SetActive(false);
            }
        }

        if ((GlobalVariables.hospital23Owned) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica4") == "palalal")
        {           
            if (PlayerPrefs.GetInt("World4UnlockAnimationPlayed") == 0)
            {
                PlayUnlockHospitalanimation(4);
                world4StarsRequirementText.gameObject.SetActive(false);
            }
            else
            {               
                hospitalLockHolder4.SetActive(false);
                world4StarsRequirementText.gameObject.SetActive(false);
            }
        }

        if ((GlobalVariables.hospital23Owned) || (GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica5") == "jeste2")
        {
            if (PlayerPrefs.GetInt("World5UnlockAnimationPlayed") == 0)
            {
                PlayUnlockHospitalanimation(5);
                world5StarsRequirementText.gameObject.SetActive(false);
            }
            else
            {
                hospitalLockHolder5.SetActive(false);
                world5StarsRequirementText.gameObject.SetActive(false);
            }
        }

        // Hospitals 6 to 8 react here only to allInappsOwned or their saved string.
        if ((GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica6") == "svakacast2")
        {
            if (PlayerPrefs.GetInt("World6UnlockAnimationPlayed") == 0)
            {
                PlayUnlockHospitalanimation(6);
                world6StarsRequirementText.gameObject.SetActive(false);
            }
            else
            {
                hospitalLockHolder6.SetActive(false);
                world6StarsRequirementText.gameObject.SetActive(false);
            }
        }

        if ((GlobalVariables.allInappsOwned)|| PlayerPrefs.GetString("OtkljucanaBolnica7") == "palalal2")
        {
            if (PlayerPrefs.GetInt("World7UnlockAnimationPlayed") == 0)
            {
                PlayUnlockHospitalanimation(7);
                world7StarsRequirementText.gameObject.SetActive(false);
            }
            else
            {
                hospitalLockHolder7.SetActive(false);
                world7StarsRequirementText.gameObject.SetActive(false);
            }
        }

        if ((GlobalVariables.allInappsOwned) || PlayerPrefs.GetString("OtkljucanaBolnica8") == "palalal3")
        {
            if (PlayerPrefs.GetInt("World8UnlockAnimationPlayed") == 0)
            {
                PlayUnlockHospitalanimation(8);
                world8StarsRequirementText.gameObject.SetActive(false);
            }
            else
            {
                hospitalLockHolder8.SetActive(false);
                world8StarsRequirementText.gameObject.SetActive(false);
            }
        }
        // Assigned after all the unlock coroutines have been started, so other code reading this
        // static sees a fully initialised screen.
        hospitalSelectManager = this;
    }
}
