/*
 * Checks the Loading scene's consent dialog, its policy links, the rotating tips and progress bar,
 * the defaults written on first install, and GameScene's step on to MainMenu. Consent persists
 * through the IsFirsttime key, which Yes sets to 1 and No leaves at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void ConsentYesIsStoredAndLaterLaunchesSkipTheDialog()
    {
        // Yes prints consent True and stores it. Later loads skip the dialog but print the stored
        // consent again, and each load reaches MainMenu within 10 seconds.
        Play.Fresh("Loading");
        Assert.True(Play.Shown("ConsentDialog"));
        string said = Play.Output(() => Play.Tap("Yes"));
        Assert.Contains("consent True", said);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirsttime"));
        Assert.False(Play.Shown("ConsentDialog"));
        Driver.Run(10f);
        Assert.Equal("MainMenu", Driver.SceneName);

        said = Play.Output(() => Driver.Load("Loading"));
        Assert.False(Play.Shown("ConsentDialog"));
        Assert.Contains("consent True", said);
        Driver.Run(10f);
        Assert.Equal("MainMenu", Driver.SceneName);
    }

    [Fact]
    public void ConsentNoIsNotStoredAndTheDialogComesBack()
    {
        Play.Fresh("Loading");
        // No prints consent False and stores nothing, so the dialog returns on the next load.
        Assert.Contains("consent False", Play.Output(() => Play.Tap("No")));
        Assert.Equal(0, PlayerPrefs.GetInt("IsFirsttime"));
        Driver.Run(10f);
        Assert.Equal("MainMenu", Driver.SceneName);
        Driver.Load("Loading");
        Assert.True(Play.Shown("ConsentDialog"));
    }

    [Fact]
    public void AnEmptyPrivacyLinkFallsBackToTheBuiltInOne()
    {
        Play.Fresh("Loading");
        // With no link configured, Privacy and Terms open the built-in pages.
        Assert.Contains("open url: http://www.studio.example/privacy-policy/", Play.Output(() => Play.Tap("Privacy")));
        Assert.Contains("open url: http://www.studio.example/terms-and-conditions/", Play.Output(() => Play.Tap("Terms")));
    }

    [Fact]
    public void LoadingShowsEachInstructionForTwoSecondsThenOpensMainMenu()
    {
        Play.Fresh();
        // Consent is stored first so that no dialog holds up the tips. Each tip shows for two
        // seconds: at 1.1, 3.1 and 5.1 seconds. At 8.6 seconds the scene is still loading with the
        // bar above 0.9, and by 9.1 seconds it has moved on to MainMenu.
        PlayerPrefs.SetInt("IsFirsttime", 1);
        Driver.Load("Loading");
        Text tip = Play.Find<Text>("Tip");
        Driver.Run(1.1f);
        Assert.Equal("Drag to aim", tip.text);
        Driver.Run(2f);
        Assert.Equal("Tap Fire to shoot", tip.text);
        Driver.Run(2f);
        Assert.Equal("A head shot deals double damage", tip.text);
        Driver.Run(3.5f);
        Assert.Equal("Loading", Driver.SceneName);
        Assert.True(Play.Find<Image>("Bar").fillAmount > 0.9f);
        Driver.Run(0.5f);
        Assert.Equal("MainMenu", Driver.SceneName);
    }

    [Fact]
    public void FirstInstallDefaultsAreWrittenOnce()
    {
        Play.Fresh("Loading");
        Assert.Equal(1, PlayerPrefs.GetInt("trackcounter"));
        // The -1 fallback shows that the Money key was written with 0 rather than missing. A later
        // load keeps the counter at 5, so the defaults are written only once.
        Assert.Equal(0f, PlayerPrefs.GetFloat("Money", -1f));
        PlayerPrefs.SetInt("trackcounter", 5);
        Driver.Load("Loading");
        Assert.Equal(5, PlayerPrefs.GetInt("trackcounter"));
    }

    [Fact]
    public void GameSceneCountsASceneAndOpensMainMenu()
    {
        // GameScene stays for 0.1 seconds, is gone by 0.3 seconds and adds one to SceneCounter on
        // the way.
        Play.Fresh("GameScene");
        int counted = RemoveAdPrefab.Instance.SceneCounter;
        Driver.Run(0.1f);
        Assert.Equal("GameScene", Driver.SceneName);
        Driver.Run(0.2f);
        Assert.Equal("MainMenu", Driver.SceneName);
        Assert.Equal(counted + 1, RemoveAdPrefab.Instance.SceneCounter);
    }
}
