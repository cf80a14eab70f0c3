using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily star claims: label and button that SdkMamage.JavaAwardStar updates.
/// </summary>
public class TimeReward : MonoBehaviour
{
    public static TimeReward _instance;

    public Text rewardTextHolder;
    public GameObject StarButtonObj;

    void Awake()
    {
        _instance = this;
    }
}
