using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example host does, from a first start: the game's statics as on launch,
// no stored preferences, what the stand-in prints collected in Output.
static class Play
{
    public static StringWriter Output;

    public static void Start()
    {
        PlayerPrefs.Load(null);
        GlobalVariables.numberOfStars = 0;
        GlobalVariables.selectedHospital = 0;
        GlobalVariables.hospital2Owned = GlobalVariables.hospital23Owned = GlobalVariables.allInappsOwned = false;
        GlobalVariables.backPressed = false;
        GlobalVariables.loadingLevelToLoad = 2;
        GlobalVariables.lastLoadedLevel = 0;
        SdkMamage.adnum = SdkMamage.MapSelectSceneNum = 0;
        SoundManager.musicOn = SoundManager.soundOn = 1;
        Console.SetOut(Output = new StringWriter());
        Scenes.Register();
        Engine.LoadFirst();
    }

    public static void ToHospitalSelect()
    {
        Engine.Wait(1.1f);
        Engine.Tap("PlayButton");
        Engine.Wait(2.1f);
    }

    public static void ToLevel()
    {
        ToHospitalSelect();
        Engine.Tap("Hospital1Button");
        Engine.Wait(2.1f);
    }

    // What was printed since the last call.
    public static string Printed()
    {
        var text = Output.ToString();
        Output.GetStringBuilder().Clear();
        return text;
    }

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
