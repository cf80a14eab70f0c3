using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the patients' turn in the level scene together with Patient and SwapPatientsControl.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager levelManager;

    public GameObject patient;
    public GameObject nextPatient;
    public GameObject patientesMenuPatientsHolder;
    public GameObject[] deceasedCharacters;
    public Button playPatientButton1;

    void Awake()
    {
        levelManager = this;
    }

    public void HighFivePressed()
    {
        SoundManager.Instance.PlayHighFiveSound();
        Patient current = patient.GetComponent<Patient>();
        current.CharacterHappy();
        // Patient.CharacterComing turns it back on once the next patient has arrived.
        playPatientButton1.enabled = false;
        current.CharacterFinishedLeave();
    }

    public void SetCharactersMissions(GameObject character)
    {
        Patient newPatient = character.GetComponent<Patient>();
        foreach (GameObject item in newPatient.characterMissionItems)
        {
            item.SetActive(true);
        }
        newPatient.CharacterComingToOrdination();
    }
}
