/*
 * Drives the main menu from a fresh launch: the daily claim count kept in preferences, ad mode and
 * star rewards sent by name to the SdkMamage object, panel switching, and the back-press dialog.
 * Preferences are written after Play.Start but before the first wait, so the menu reads them when
 * it loads.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void ANewDayStoresFiveClaimsAndTheSameDayRestoresThem()
    {
        Play.Start();
        // Stores a day that is sure to differ from today: 2 if today is the 1st, otherwise 1.
        PlayerPrefs.SetInt("day", DateTime.Now.Day == 1 ? 2 : 1);
        PlayerPrefs.SetInt("xingxingNum", 2);
        Engine.Wait(1.1f);
        // On a new day the claim count is reset to 5 and today's day is saved.
        Assert.Equal(5, PlayerPrefs.GetInt("xingxingNum"));
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("day"));

        Play.Start();
        PlayerPrefs.SetInt("day", DateTime.Now.Day);
        PlayerPrefs.SetInt("xingxingNum", 2);
        Engine.Wait(1.1f);
        // On the same day, the stored count of 2 is loaded into SdkMamage.xingxingNum.
        Assert.Equal(2, SdkMamage.xingxingNum);
    }

    [Fact]
    public void AdModeFromTheActivity()
    {
        Play.Start();
        Engine.Wait(1.1f);
        var sdk = GameObject.Find("SdkMamage");
        sdk.SendMessage("SetAdNum", "1");
        // Mode "1" is forwarded to the activity as ShowInsertAd. Mode "3" is only stored.
        Assert.Contains("[activity] ShowInsertAd(\"1\")", Play.Printed());
        sdk.SendMessage("SetAdNum", "3");
        Assert.Equal(3, SdkMamage.adnum);
        Assert.DoesNotContain("[activity]", Play.Printed());
        // A non-numeric mode throws and leaves the earlier value of 3 in place.
        Assert.Throws<FormatException>(() => sdk.SendMessage("SetAdNum", "x"));
        Assert.Equal(3, SdkMamage.adnum);
    }

    [Fact]
    public void StarRewardUsesAClaimAndHidesTheButtonAtTheLast()
    {
        Play.Start();
        PlayerPrefs.SetInt("day", DateTime.Now.Day);
        PlayerPrefs.SetInt("xingxingNum", 2);
        Engine.Wait(1.1f);
        var sdk = GameObject.Find("SdkMamage");
        sdk.SendMessage("JavaAwardStar", "x");
        // One reward gives 5 stars, saves them, and leaves 1 claim shown with the button still
        // visible.
        Assert.Equal(5, GlobalVariables.numberOfStars);
        Assert.Equal(5, PlayerPrefs.GetInt("StarsNumber"));
        Assert.Equal("1", Play.Find<TimeReward>("TimeReward").rewardTextHolder.text);
        Assert.True(GameObject.Find("StarButton").activeSelf);
        sdk.SendMessage("JavaAwardStar", "x");
        Assert.Equal(0, PlayerPrefs.GetInt("xingxingNum"));
        // The second reward uses the last claim, so the count becomes 0 and Find no longer returns
        // the button.
        Assert.Null(GameObject.Find("StarButton"));
    }

    [Fact]
    public void OpeningASecondPanelClosesTheFirst()
    {
        Play.Start();
        Engine.Wait(1.1f);
        var doctor = Play.Find<Menu>("DoctorPanel");
        Engine.Tap("DoctorButton");
        Assert.True(doctor.IsOpen);
        var settings = GameObject.Find("SettingsPanel");
        Play.Find<NavigationButtons>("DoctorButton").OpenDoctorPanel(settings);
        // Opening the settings panel through the doctor button closes the doctor panel.
        Assert.False(doctor.IsOpen);
        Assert.True(settings.GetComponent<Menu>().IsOpen);

        // An unknown name is ignored. A known name deactivates that object.
        doctor.DisableObject("NoSuchObject");
        doctor.DisableObject("SettingsPanel");
        Assert.False(settings.activeSelf);
        doctor.ResetObject();
        Assert.False(doctor.gameObject.activeSelf);
    }

    [Fact]
    public void TheBackPressDialogKeepsTheAnswer()
    {
        Play.Start();
        Engine.Wait(1.1f);
        var dialogs = Play.Find<DialogSavePictureManager>("DialogSavePictureManager");
        dialogs.SetDialogState(true);
        Engine.Tap("YesButton");
        Assert.True(dialogs.dialogResult);
        Assert.False(dialogs.dialogOpen);
        // Answering stores the result, clears dialogOpen and removes the dialog from the scene.
        Assert.Null(GameObject.Find("BackPressDialog"));
        dialogs.SetDialogState(true);
        Engine.Tap("NoButton");
        Assert.False(dialogs.dialogResult);
    }
}
