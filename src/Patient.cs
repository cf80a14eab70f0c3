/*
 * Drives one patient character: its facial expression, a high-five button, and its walk into and
 * out of the room. Walking in moves the character left by 17 units per step from where
 * SwapPatientsControl spawned it, then makes it the current patient and re-enables its buttons.
 * Walking out disables its button, moves it off to the left, then has SwapPatientsControl spawn
 * the next patient and destroy this one. The GameObject fields are scene references to tools,
 * their holders, body spots and face parts, and of these this code uses only the mouth and the
 * high-five hand.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Patient : MonoBehaviour
{
    public GameObject pincetteItem;
    public GameObject shawingItem;
    public GameObject removedThorns;
    public GameObject eyeDropsBottleItem;
    public GameObject cottonPieceItem;
    public GameObject thermometerItem;
    public GameObject thermometerProgressBar;
    public GameObject noseDropsBottle;
    public GameObject iceBag;
    public GameObject spoon;
    public GameObject tickRemovalBottle;
    public GameObject cremeItem;
    public GameObject earLamp;
    public GameObject mouthSpray;
    public GameObject clampItem;
    public GameObject removedCreatures;
    public GameObject vakcineItem;
    public GameObject needleItem;
    public GameObject alcoholCotonItem;
    public GameObject ultraSoundItem;
    public GameObject cottonStickItem;
    public GameObject bandageItem;

    public GameObject shawingHolder;
    public GameObject pinceteThornsHolder;
    public GameObject eyeDropsHolder;
    public GameObject cottonHolder;
    public GameObject thermometerHolder;
    public GameObject noseDropsHolder;
    public GameObject sirupHolder;
    public GameObject tickRemoveHolder;
    public GameObject cremeHolder;
    public GameObject earLampHolder;
    public GameObject mouthSprayHolder;
    public GameObject removeCreaturesHolder;
    public GameObject vakcineHolder;
    public GameObject needleHolder;
    public GameObject alcoholCottonHolder;
    public GameObject ultrasoundHolder;
    public GameObject cottonStickHolder;
    public GameObject bandageHolder;

    public GameObject bandageImageHolder;

    public GameObject stomackPlace;
    public GameObject notAnimatedObjectsHolder;
    public GameObject bandagePlace;
    public GameObject injuryImage;

    public GameObject mouth;
    public GameObject ear;
    public GameObject nose;
    public GameObject forhead;

    public System.Collections.Generic.List<GameObject> characterMissionItems;

    public GameObject highfiveHand;

    private void Awake()
    {
        // The button sits two levels down, under the first child of the hand's first child, and a
        // press is forwarded to LevelManager.HighFivePressed.
        highfiveHand.transform.GetChild(0).GetChild(0).GetComponent<Button>().onClick.AddListener(() => LevelManager.levelManager.HighFivePressed());
    }

    public void CharacterHappy()
    {
        // Normalized time 0 restarts the clip from its first frame.
        mouth.GetComponent<Animator>().Play("MouthOpen", 0, 0.0f);
    }

    public void CharacterUnhappy()
    {
        mouth.GetComponent<Animator>().Play("MouthClosed", 0, 0.0f);
    }

    public void CharacterFinishedLeave()
    {
        StartCoroutine(CharacterLeaving());
    }

    IEnumerator CharacterLeaving()
    {
        // The parent's button stays disabled so the patient can't be tapped while leaving.
        transform.parent.GetComponent<Button>().enabled = false;
        GetComponent<Animator>().Play("CharacterWalking", 0, 0.0f);
        // Starting from -17, 52 steps of 17 bring x to -901, past the -900 limit. WaitForSeconds
        // waits at least one frame, so the walking speed follows the frame rate.
        while (transform.localPosition.x > -900.0f)
        {
            yield return new WaitForSeconds(0.01f);
            transform.localPosition -= new Vector3(17.0f, 0.0f, 0.0f);
        }
        GetComponent<Animator>().Play("IdleState", 0, 0.0f);
        // This call must stay last because it destroys this object.
        GetComponent<SwapPatientsControl>().CreatingNextPatient();
    }

    public void CharacterComingToOrdination()
    {
        StartCoroutine(CharacterComing());
    }

    IEnumerator CharacterComing()
    {
        GetComponent<Animator>().Play("CharacterWalking", 0, 0.0f);
        // Starting from the spawn x of 853, 52 steps end at -31, and ChangeNameToPatient then sets
        // x to -17.
        while (transform.localPosition.x > -17.0f)
        {
            yield return new WaitForSeconds(0.01f);
            transform.localPosition -= new Vector3(17.0f, 0.0f, 0.0f);
        }
        GetComponent<Animator>().Play("IdleState", 0, 0.0f);
        // The button and playPatientButton1 are re-enabled only after the swap, so the patient
        // can't be tapped while walking in.
        GetComponent<SwapPatientsControl>().ChangeNameToPatient();
        transform.parent.GetComponent<Button>().enabled = true;
        LevelManager.levelManager.playPatientButton1.enabled = true;
    }
}
