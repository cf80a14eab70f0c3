/*
 * Exercises the level scene reached through Play.ToLevel, the minigame scene and the anagram
 * helper in the minigame scene. The main case checks that a high five replaces the patient with a
 * freshly built one whose mission items are switched on in the copy and not in the prefab.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void HighFiveSendsThePatientOutAndANewOneIn()
    {
        Play.Start();
        Play.ToLevel();
        var level = LevelManager.levelManager;
        var old = level.patient;
        Engine.Tap("HighFiveButton");
        Assert.True(SoundManager.Instance.highFive.isPlaying);
        Assert.Contains("[animation] PatientMouth: MouthOpen", Play.Printed());
        Engine.Tap("PlayPatientButton");
        // While the high five runs, the play-patient button is disabled.
        Assert.Contains("PlayPatientButton is disabled: tap ignored", Play.Printed());
        Engine.Wait(2f);

        // Compared with ==, which for UnityEngine objects reports a destroyed object as null.
        Assert.True(old == null);
        var patient = GameObject.Find("Patient");
        Assert.Same(patient, level.patient);
        Assert.Equal(-17f, patient.transform.localPosition.x);
        // Single throws unless exactly one prefab has the same number of mission items as the
        // spawned patient.
        var prefab = level.deceasedCharacters.Single(p => p.GetComponent<Patient>().characterMissionItems.Count == patient.GetComponent<Patient>().characterMissionItems.Count);
        Assert.All(patient.GetComponent<Patient>().characterMissionItems, item => Assert.True(item.activeSelf && item.transform.parent == patient.transform));
        // Only the spawned copy's items are activated. The prefab's items stay inactive.
        Assert.All(prefab.GetComponent<Patient>().characterMissionItems, item => Assert.False(item.activeSelf));
        Assert.True(level.playPatientButton1.enabled);
        Assert.True(patient.transform.parent.GetComponent<Button>().enabled);

        // The new patient's own high-five button starts the next turn.
        Engine.Tap("HighFiveButton");
        Engine.Wait(2f);
        Assert.True(patient == null);
        Assert.NotNull(GameObject.Find("Patient"));
        patient = GameObject.Find("Patient");
        patient.GetComponent<Patient>().CharacterUnhappy();
        Assert.Contains("Mouth: MouthClosed", Play.Printed());
    }

    [Fact]
    public void MiniGameRestartAndBack()
    {
        Play.Start();
        Play.ToLevel();
        Engine.Tap("PlayPatientButton");
        Assert.Equal(4, Application.loadedLevel);
        Play.Printed();
        Engine.Tap("RestartButton");
        // Restart reloads scene 4 rather than leaving it.
        Assert.Contains("[scene] 4 MiniGame loaded", Play.Printed());
        Engine.Tap("BackButton");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void AnagramLogsEachCharacterOnce()
    {
        Play.Start();
        Application.LoadLevel("MiniGame");
        Engine.Frame();
        // Index 6 is the first character after the six-character "[log] " prefix. Trim only strips
        // trailing whitespace here, since each kept line starts with that prefix.
        var logged = Play.Printed().Split('\n').Where(l => l.StartsWith("[log] ")).Select(l => l.Trim()[6]);
        // The six logged characters, sorted, must spell "cdoort", so each character is logged
        // exactly once.
        Assert.Equal("cdoort", string.Concat(logged.OrderBy(c => c)));
        Assert.Empty(GameObject.Find("TestScrip").GetComponent<TestScrip>().MakeAnagram(""));
    }
}
