/*
 * Swaps patients: one method makes the arriving character the current patient, and the other
 * spawns a random replacement off to the right and destroys this one.
 */
using UnityEngine;

public class SwapPatientsControl : MonoBehaviour
{
    public void ChangeNameToPatient()
    {
        gameObject.name = "Patient";
        LevelManager.levelManager.patient = gameObject;
        // Sets the resting spot exactly, because the walk-in loop stops at -31.
        transform.localPosition = new Vector3(-17.0f, -66.0f, 0.0f);
    }

    public void CreatingNextPatient()
    {
        // The integer overload of Random.Range excludes its upper bound, so every index in the
        // array can be picked.
        int randomIndex = Random.Range(0, LevelManager.levelManager.deceasedCharacters.Length);

        GameObject newPatient = Instantiate(LevelManager.levelManager.deceasedCharacters[randomIndex], Vector3.zero, LevelManager.levelManager.deceasedCharacters[randomIndex].transform.rotation);
        newPatient.transform.SetParent(LevelManager.levelManager.patientesMenuPatientsHolder.transform.GetChild(0));
        newPatient.transform.localScale = Vector3.one;
        // An x of 853 places the patient off to the right, where Patient's walk-in starts.
        newPatient.transform.localPosition = new Vector3(853.0f, -66.0f, 0.0f);
        newPatient.name = "NextPatient";

        LevelManager.levelManager.nextPatient = newPatient;
        LevelManager.levelManager.SetCharactersMissions(LevelManager.levelManager.nextPatient);

        // Destroy takes effect at the end of the frame, after the next patient is registered and
        // given missions.
        Destroy(gameObject);
    }
}
