using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Lives across scene loads like SoundManager and shows Unity Ads interstitials.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager instance;

    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
            }

            return instance;
        }
    }

    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void ShowInterstitial()
    {
        Advertisement.Show();
    }
}
