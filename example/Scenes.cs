/*
 * Builds each scene of the game inside the simulated engine. Register fills Engine.Scenes in
 * build-index order. Engine.Load later calls the chosen builder with printing turned off, then
 * runs Awake on what was built. Builders create named objects carrying the scripts' components and
 * set their public fields directly or by reflection. Small helpers make objects, sound sources,
 * labels, buttons and panels; each goes at the root unless it is given a parent.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's build list: each scene holds what the scripts look up, with blank placeholders for art and sound.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps a second Register from doubling the list. A scene's position here
        // is its build index, so Start is 0, which Engine.LoadFirst loads, and MainScene is 1.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("Start", Start));
        Engine.Scenes.Add(("MainScene", MainScene));
        Engine.Scenes.Add(("HospitalSelect", HospitalSelect));
        Engine.Scenes.Add(("MiniGameSelect", MiniGameSelect));
        Engine.Scenes.Add(("MiniGame", MiniGame));
        Engine.Scenes.Add(("LoadingScene", () => Obj("LoadingScript").AddComponent<LoadingScript>()));
    }

    static void Start()
    {
        var sound = Obj("SoundManager").AddComponent<SoundManager>();
        sound.musicObjectsHolder = Obj("Music", sound.gameObject);
        sound.menuMusic = Source("menuMusic", sound.musicObjectsHolder);
        sound.gameplayMusic = Source("gameplayMusic", sound.musicObjectsHolder);
        sound.fxObjectsHolder = Obj("Effects", sound.gameObject);
        // The two music sources are set first, so they sit under Music and this filter skips them.
        // Every other public AudioSource field that is still null gets its own source under
        // Effects, named after the field.
        foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource) && f.GetValue(sound) == null))
            field.SetValue(sound, Source(field.Name, sound.fxObjectsHolder));
        Obj("AdsManager").AddComponent<AdsManager>();
        Obj("LoadingScript").AddComponent<LoadingScript>();
    }

    static void MainScene()
    {
        var canvas = Obj("Canvas");
        canvas.AddComponent<MenuManager>();
        var doctorPanel = Panel("DoctorPanel", canvas);
        Panel("SettingsPanel", canvas);
        Nav("PlayButton", n => n.GoToCharacterSelectScene());
        Nav("DoctorButton", n => n.OpenDoctorPanel(doctorPanel));
        Loading();
        Obj("SdkMamage").AddComponent<SdkMamage>();
        var reward = Obj("TimeReward").AddComponent<TimeReward>();
        reward.rewardTextHolder = Label("StarClaims", reward.gameObject, "");
        reward.StarButtonObj = Obj("StarButton", reward.gameObject);
        var dialogs = Obj("DialogSavePictureManager").AddComponent<DialogSavePictureManager>();
        // The dialog starts hidden, so GameObject.Find and Engine.Tap cannot reach YesButton or
        // NoButton until something activates it.
        dialogs.dialog = Obj("BackPressDialog", dialogs.gameObject, false);
        var result = dialogs.dialog.AddComponent<DialogBackPressResult>();
        Button("YesButton", dialogs.dialog, () => { result.SetResult(true); result.SetState(false); });
        Button("NoButton", dialogs.dialog, () => { result.SetResult(false); result.SetState(false); });
    }

    static void HospitalSelect()
    {
        var canvas = Obj("Canvas");
        var manager = Obj("HospitalSelectManager").AddComponent<HospitalSelectManager>();
        manager.menuManager = canvas.AddComponent<MenuManager>();
        manager.canvasRaycaster = canvas.AddComponent<GraphicRaycaster>();
        var camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<NavigationButtons>();
        Nav("BackButton", n => n.GoToMainScene());
        Loading();
        manager.numberOfStarsText = Label("StarsCount", canvas, "0");
        manager.hospitalsHolder = Obj("Worlds");
        for (int i = 1; i <= 8; i++)
        {
            // Each iteration needs its own copy. The lambdas below would otherwise share the loop
            // variable and all call PlayWorld(9).
            int index = i;
            var icon = Obj("Hospital" + i, manager.hospitalsHolder);
            icon.AddComponent<Animator>();
            // The icon's button and its title both start the same hospital.
            Button("Hospital" + i + "Button", icon, () => manager.PlayWorld(index));
            var lockHolder = Obj("Hospital" + i + "Lock", icon);
            Obj("Lock" + i, lockHolder).AddComponent<Animator>();
            Obj("LockParticles" + i, lockHolder).AddComponent<ParticleSystem>();
            Button("Hospital" + i + "Title", icon, () => manager.PlayWorld(index));
            // The loop sets none of hospital 1's lock or star fields.
            if (i == 1) continue;
            // Set writes fields by name, such as hospitalLockHolder3. A name the manager lacks
            // makes GetField return null, so the build throws NullReferenceException.
            Set(manager, $"hospitalLockHolder{i}", lockHolder);
            Set(manager, $"world{i}StarsRequirementText", Label($"Hospital{i}Stars", icon, ""));
            // Hospital 2 needs 5 stars and hospital 8 needs 5 * 7 = 35.
            Set(manager, $"world{i}StarsRequirement", 5 * (i - 1));
        }
    }

    static void MiniGameSelect()
    {
        var level = Obj("LevelManager").AddComponent<LevelManager>();
        level.patientesMenuPatientsHolder = Obj("PatientsHolder");
        var slot = Obj("PatientSlot", level.patientesMenuPatientsHolder);
        slot.AddComponent<Button>();
        // The patient in the slot shows its mission items. The two prefab characters below keep
        // theirs hidden until LevelManager.SetCharactersMissions activates them.
        level.patient = PatientObj("Patient", true, "Thermometer", "IceBag");
        level.patient.transform.SetParent(slot.transform);
        level.patient.transform.localPosition = new Vector3(-17, -66, 0);
        // Taken out of the roots, these characters and their own HighFiveButton children cannot be
        // found or tapped.
        level.deceasedCharacters = new[]
        {
            Engine.Prefab(PatientObj("Bunny", false, "NoseDrops", "Syrup")),
            Engine.Prefab(PatientObj("Kitten", false, "Bandage", "Creme", "Vakcine")),
        };
        // This root-level button's PlayMiniGame opens the MiniGame scene, and
        // LevelManager.HighFivePressed disables it.
        var play = Button("PlayPatientButton", null, null);
        var miniGame = play.gameObject.AddComponent<PlayMiniGame>();
        play.onClick.AddListener(() => miniGame.ActivateMiniGame("MiniGame"));
        level.playPatientButton1 = play;
        Nav("BackButton", n => n.GoToCharacterSelectScene());
        Loading();
    }

    static void MiniGame()
    {
        Nav("RestartButton", n => n.RestartLevel());
        Nav("BackButton", n => n.GoBackToMiniGameSelect());
        Obj("TestScrip").AddComponent<TestScrip>().someString = "doctor";
    }

    /// <summary>
    /// Builds a character with the parts Patient exposes: a mouth and a high-five hand with a
    /// HighFiveButton, plus one child per mission name that is active only when missionsShown is
    /// true.
    /// </summary>
    static GameObject PatientObj(string name, bool missionsShown, params string[] missions)
    {
        var character = Obj(name);
        var patient = character.AddComponent<Patient>();
        character.AddComponent<SwapPatientsControl>();
        character.AddComponent<Animator>();
        patient.mouth = Obj(name + "Mouth", character);
        patient.mouth.AddComponent<Animator>();
        patient.highfiveHand = Obj(name + "HighFiveHand", character);
        Button("HighFiveButton", Obj(name + "Hand", patient.highfiveHand), null);
        patient.characterMissionItems = missions.Select(m => Obj(m, character, missionsShown)).ToList();
        return character;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // The constructor puts the object among the roots, and SetParent moves it under parent
        // instead.
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        // SetActive always runs here, but its printed line is silenced because Engine.Load builds
        // scenes with printing off.
        g.SetActive(active);
        return g;
    }

    static AudioSource Source(string name, GameObject parent)
    {
        var source = Obj(name, parent).AddComponent<AudioSource>();
        source.clip = new AudioClip();
        return source;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, GameObject parent, Action onClick)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        // The wrapping lambda is needed because Action and UnityAction are separate delegate
        // types. A null onClick leaves the button with no listener.
        if (onClick != null) button.onClick.AddListener(() => onClick());
        return button;
    }

    static void Nav(string name, Action<NavigationButtons> onClick)
    {
        // Each Nav button is a root object with its own NavigationButtons, and its click passes
        // that component to onClick.
        var button = Button(name, null, null);
        var navigation = button.gameObject.AddComponent<NavigationButtons>();
        button.onClick.AddListener(() => onClick(navigation));
    }

    static GameObject Panel(string name, GameObject parent)
    {
        var panel = Obj(name, parent);
        panel.AddComponent<Animator>();
        // MenuManager.ShowMenu reads the Menu on the panel it opens and throws
        // NullReferenceException if there is none.
        panel.AddComponent<Menu>();
        return panel;
    }

    static void Loading()
    {
        Obj("LoadingAnimation", Obj("Loading")).AddComponent<Animator>();
    }

    /// <summary>
    /// Only public instance fields are found, and names must match exactly.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);
}
