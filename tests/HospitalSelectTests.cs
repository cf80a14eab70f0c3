/*
 * Drives the hospital-selection screen. Each case starts from a fresh launch with Play.Start, sets
 * stars, purchase flags or stored preferences, and then opens the screen with
 * Play.ToHospitalSelect. The cases check star labels, lock and star markers, how often the
 * interstitial shows, the delayed entry into a hospital, which hospitals PlayWorld opens, the
 * timed unlock animation and the route through the loading screen. Play.Printed clears the output
 * each time it is read, so every check sees only what was printed since the previous call.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HospitalSelectTests
{
    /// <summary>
    /// Expression-bodied, so every access reads the static singleton again and gets the manager of
    /// whichever scene is currently loaded.
    /// </summary>
    static HospitalSelectManager Manager => HospitalSelectManager.hospitalSelectManager;

    [Fact]
    public void LabelsAndLocksOnOpening()
    {
        Play.Start();
        // All of this state is set before the screen opens, because the screen reads it to build
        // its labels and locks.
        GlobalVariables.numberOfStars = 7;
        GlobalVariables.hospital23Owned = true;
        PlayerPrefs.SetString("OtkljucanaBolnica7", "palalal2");
        PlayerPrefs.SetInt("World7UnlockAnimationPlayed", 7);
        Play.ToHospitalSelect();
        Assert.Equal("7", Manager.numberOfStarsText.text);
        // Requirement labels read as current stars over required stars, so 7 stars gives "7/5" and
        // "7/25".
        Assert.Equal("7/5", Manager.world2StarsRequirementText.text);
        Assert.Equal("7/25", Manager.world6StarsRequirementText.text);
        Assert.NotNull(GameObject.Find("Hospital6Stars"));
        Assert.Null(GameObject.Find("Hospital7Lock"));
        Assert.Null(GameObject.Find("Hospital7Stars"));
        // Owned through the purchase for the first time: the lock stays for its unlock animation.
        Assert.Null(GameObject.Find("Hospital4Stars"));
        Assert.NotNull(GameObject.Find("Hospital4Lock"));
        // After one second the screen plays lock 4's unlock animation and stores 7 under
        // World4UnlockAnimationPlayed, the same value this case stored for world 7.
        Engine.Wait(1f);
        Assert.Contains("[animation] Lock4: Unlock", Play.Printed());
        Assert.Equal(7, PlayerPrefs.GetInt("World4UnlockAnimationPlayed"));
    }

    [Fact]
    public void InterstitialOnEveryThirdVisit()
    {
        Play.Start();
        // With adnum set to 1, the interstitial call appears only on the third visit.
        SdkMamage.adnum = 1;
        for (int visit = 1; visit <= 3; visit++)
        {
            Play.ToHospitalSelect();
            // The count covers everything printed since the previous read, so it also includes the
            // back navigation from the previous iteration.
            Assert.Equal(visit == 3 ? 1 : 0, Regex.Matches(Play.Printed(), "ShowInsertAd").Count);
            Engine.Tap("BackButton");
            Engine.Wait(1f);
        }
    }

    [Fact]
    public void EnteringAHospital()
    {
        Play.Start();
        GlobalVariables.numberOfStars = 10;
        Play.ToHospitalSelect();
        Engine.Tap("Hospital3Title");
        // The selection is recorded at once and the back button is disabled, but the level scene
        // loads only after the 2.1-second wait.
        Assert.Equal(3, GlobalVariables.selectedHospital);
        Assert.False(Play.Find<UnityEngine.UI.Button>("BackButton").enabled);
        Engine.Wait(2.1f);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void TooFewStarsOpenOnlyThroughAStoredUnlockOrACoveringPurchase()
    {
        Play.Start();
        Play.ToHospitalSelect();
        // With no stars, PlayWorld refuses hospital 2 and plays its HospitalLocked animation.
        Assert.False(Opens(2));
        Assert.Contains("[animation] Hospital2: HospitalLocked", Play.Printed());
        Assert.False(Opens(9));
        // A stored value for hospital 3 is enough to open it, even though it differs from the
        // value PlayUnlockHospitalanimation writes.
        PlayerPrefs.SetString("OtkljucanaBolnica3", "svakacast");
        Assert.True(Opens(3));
        // Each purchase flag opens only its own range: hospital2Owned opens 2 but not 4,
        // hospital23Owned opens 5 but not 6, and allInappsOwned opens 8.
        GlobalVariables.hospital2Owned = true;
        Assert.True(Opens(2));
        Assert.False(Opens(4));
        GlobalVariables.hospital23Owned = true;
        Assert.True(Opens(5));
        Assert.False(Opens(6));
        GlobalVariables.allInappsOwned = true;
        Assert.True(Opens(8));
    }

    static bool Opens(int hospital)
    {
        // The selection is cleared first, so a value left over from an earlier call cannot count
        // as success. The result is true only if PlayWorld set the requested number.
        GlobalVariables.selectedHospital = 0;
        Manager.PlayWorld(hospital);
        return GlobalVariables.selectedHospital == hospital;
    }

    [Fact]
    public void UnlockAnimationSequence()
    {
        Play.Start();
        Play.ToHospitalSelect();
        // Discards earlier output so the timing checks below see only what the animation prints.
        Play.Printed();
        Manager.PlayUnlockHospitalanimation(5);
        // The unlock string is stored immediately, before any animation plays.
        Assert.Equal("jeste2", PlayerPrefs.GetString("OtkljucanaBolnica5"));
        Engine.Wait(0.9f);
        // Nothing is printed for 0.9 seconds. Between 0.9 and 1.1 seconds the lock animation and
        // the sound play and the played flag is saved. The particles follow by 1.6 seconds.
        Assert.Equal("", Play.Printed());
        Engine.Wait(0.2f);
        var printed = Play.Printed();
        Assert.Contains("[animation] Lock5: Unlock", printed);
        Assert.Contains("[sound] unlockHospital plays", printed);
        Assert.Equal(7, PlayerPrefs.GetInt("World5UnlockAnimationPlayed"));
        Engine.Wait(0.5f);
        Assert.Contains("[particles] LockParticles5 play", Play.Printed());
    }

    [Fact]
    public void ClicksBackOn()
    {
        Play.Start();
        Play.ToHospitalSelect();
        Manager.canvasRaycaster.enabled = false;
        Manager.EnableCanvasGraphicsRaycaster();
        Assert.True(Manager.canvasRaycaster.enabled);
    }

    [Fact]
    public void ScreensChangeThroughTheLoadingScreen()
    {
        Play.Start();
        Engine.Wait(1.1f);
        Engine.Tap("PlayButton");
        // The Play button sets backPressed and records 3 as the last loaded level. It then goes
        // through loading-screen scene 5 and reaches scene 2, the value Play.Start puts in
        // loadingLevelToLoad.
        Assert.True(GlobalVariables.backPressed);
        Assert.Equal(3, GlobalVariables.lastLoadedLevel);
        Engine.Wait(1.0f);
        Assert.Equal(5, Application.loadedLevel);
        Engine.Wait(1.0f);
        Assert.Equal(2, Application.loadedLevel);

        Play.Printed();
        // Cleared so the later assertion proves the back tap set it again.
        GlobalVariables.backPressed = false;
        Engine.Tap("BackButton");
        // The first tap disables the back button, so the second tap is ignored and shows no second
        // interstitial.
        Engine.Tap("BackButton");
        var printed = Play.Printed();
        Assert.Single(Regex.Matches(printed, @"\[ad\] interstitial shown"));
        Assert.Contains("BackButton is disabled: tap ignored", printed);
        Assert.True(GlobalVariables.backPressed);
        Engine.Wait(2.1f);
        Assert.Equal(1, Application.loadedLevel);
    }
}
