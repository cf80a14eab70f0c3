/*
 * Checks what the first launch sets up, that stored sound switches are read, and that stars
 * survive a restart. For the restart it runs the example host as a separate dotnet process,
 * passing a preferences file path and feeding its commands on standard input.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartOpensTheMainMenuWithKeptManagers()
    {
        Play.Start();
        Engine.Wait(1.1f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("SoundManager"));
        Assert.NotNull(GameObject.Find("AdsManager"));
        // A first start stores both switches as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
        Assert.Contains("[screen] kept awake", Play.Printed());
    }

    [Fact]
    public void StoredSwitchesAreRead()
    {
        Play.Start();
        // Written before the 0.1-second wait, so the sound manager reads them into its statics.
        PlayerPrefs.SetInt("SoundOn", 0);
        PlayerPrefs.SetInt("MusicOn", 0);
        Engine.Wait(0.1f);
        Assert.Equal(0, SoundManager.soundOn);
        Assert.Equal(0, SoundManager.musicOn);
    }

    [Fact]
    public void StarsFromTheActivitySurviveARestart()
    {
        var prefs = Path.GetTempFileName();
        // Only a fresh path is needed, so the file is deleted and the first run starts with no
        // stored preferences.
        File.Delete(prefs);
        Run(prefs, "wait 2\nsend SdkMamage JavaAwardStar x\n");
        // The second run reads the same file, so the star awarded in the first run shows up as 5
        // on the menu.
        Assert.Contains("[text] StarsCount: 5", Run(prefs, "wait 2\ntap PlayButton\nwait 3\n"));
        File.Delete(prefs);
    }

    static string Run(string prefs, string input)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "Example.dll"));
        start.ArgumentList.Add(prefs);
        using var host = Process.Start(start);
        host.StandardInput.Write(input);
        // Closing input signals the end of the command list to the host.
        host.StandardInput.Close();
        // Output is read fully before waiting for exit, so a full output pipe cannot block the
        // host.
        var output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output;
    }
}
