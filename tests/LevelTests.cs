/*
 * Drives the two level scenes through the Driver and Play helpers and checks level setup, aiming,
 * shots and wounds, enemy movement, and the win, lose, revive and pause dialogs. Each test first
 * resets the install with Play.Fresh, then sets the gun and level on GameManager before loading
 * the scene, because the loaded scene reads them. Driver.Run and Driver.Step advance game time
 * between a tap and the effect it checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Starts a fresh install with gun 1 and the given level, and sets isMode2 from the scene name,
    /// so Start("Mode2", 3) plays level 3 of Mode2. The fields must be set before Driver.Load,
    /// since loading reads them.
    /// </summary>
    static void Start(string mode, int level)
    {
        Play.Fresh();
        GameManager.Instance.GunSelected = 1;
        GameManager.Instance.currentLevel = level;
        GameManager.Instance.isMode2 = mode == "Mode2";
        Driver.Load(mode);
    }

    /// <summary>
    /// Gets the enemy at child index n of the object named "Level" plus the level, so Enemy(1, 1)
    /// is the second child of Level1.
    /// </summary>
    static GameObject Enemy(int level, int n)
    {
        return GameObject.Find("Level" + level).transform.GetChild(n).gameObject;
    }

    /// <summary>
    /// Takes the highest weight among the named clips, so a check passes when any one of several
    /// alternative clips is playing at full weight 1.
    /// </summary>
    static float Weight(GameObject enemy, params string[] clips)
    {
        return clips.Max(c => enemy.GetComponent<Animation>()[c].weight);
    }

    /// <summary>
    /// The hit count, health and gun are preset so the test can show that loading resets health to
    /// 150 and hits to 0 and picks Gun2 as the player's gun mesh. In Mode1 the kill threshold for
    /// level 3 is 5.
    /// </summary>
    [Fact]
    public void OnlyTheChosenLevelShowsWithItsTargetAndThePlayerAtItsStart()
    {
        Play.Fresh();
        GameManager.Instance.NumOfEnemiesHit = 4;
        GameManager.Instance.PlayerHealth = 10;
        GameManager.Instance.GunSelected = 2;
        GameManager.Instance.currentLevel = 3;
        Driver.Load("Mode1");
        Assert.True(Play.Shown("Level3"));
        Assert.False(Play.Shown("Level2"));
        Assert.Equal(5, GameManager.Instance.LevelThreshold);
        Assert.Equal(new Vector3(300f, 1.7f, 0f), GameObject.Find("Player").transform.position);
        Assert.True(Play.Shown("Gun2"));
        Assert.False(Play.Shown("Gun1"));
        Assert.Equal(GameObject.Find("Gun2"), Object.FindObjectOfType<FPSPlayer>().gunMesh);
        Assert.Equal(150, GameManager.Instance.PlayerHealth);
        Assert.Equal(0, GameManager.Instance.NumOfEnemiesHit);
        Assert.False(Play.Shown("DialogBox"));

        // In Mode2 the threshold comes from the Scenes.Mode2Enemies table, whose index is the
        // level minus one: level 3 reads index 2.
        Start("Mode2", 3);
        Assert.Equal(Scenes.Mode2Enemies[2], GameManager.Instance.LevelThreshold);
    }

    [Fact]
    public void AOneFingerDragTurnsTheAim()
    {
        Start("Mode1", 1);
        // A 400-unit horizontal drag must turn the player's forward vector until its x is 0.342,
        // to three decimals.
        Driver.Drag(400f, 0f);
        Vector3 aim = GameObject.Find("Player").transform.forward;
        Assert.Equal(0.342f, aim.x, 3);
    }

    /// <summary>
    /// Dragging 40 units down moves the aim off the head, so the first shot wounds the enemy to 50
    /// hp with a hit clip and no kill counted, and the enemy is shooting again a second later.
    /// </summary>
    [Theory]
    [InlineData("Mode1")]
    [InlineData("Mode2")]
    public void ABodyShotWoundsWhereAHeadShotKills(string mode)
    {
        Start(mode, 1);
        GameObject enemy = Enemy(1, 1);
        Driver.Drag(0f, -40f);
        Play.Tap("Fire");
        Assert.Equal(50, enemy.GetComponent<Status>().hp);
        Assert.Equal(1f, Weight(enemy, "HittedStand", "HittedShootPos"));
        Assert.Equal(0, GameManager.Instance.NumOfEnemiesHit);
        Driver.Run(1f);
        Assert.Equal(1f, Weight(enemy, "ShootForward"));

        // Reloading gives a new scene with the aim unturned. One step lets it start before the
        // enemy is looked up again, and a single shot then takes hp to 0, counts the kill, turns
        // off every collider, plays a death clip by 0.6 seconds and stops the Animation a second
        // later.
        Driver.Load(mode);
        Driver.Step();
        enemy = Enemy(1, 1);
        Play.Tap("Fire");
        Assert.Equal(0, enemy.GetComponent<Status>().hp);
        Assert.StartsWith("1/", Play.Find<Text>("Kills").text);
        Assert.All(enemy.GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));
        Driver.Run(0.6f);
        Assert.Equal(1f, Weight(enemy, "SlowmotionDieShooting", "SlowmotionDieStanding"));
        Driver.Run(1f);
        Assert.False(enemy.GetComponent<Animation>().enabled);
    }

    [Theory]
    [InlineData("Mode1", 3)]
    [InlineData("Mode2", 5)]
    public void TheEnemiesShotsCostHealthAndFlashBlood(string mode, int cost)
    {
        Start(mode, 1);
        // Steps until health first drops below 150, so exactly one enemy shot is measured: 3 in
        // Mode1 and 5 in Mode2. The 1000-frame cap makes the test fail instead of hang if no shot
        // lands.
        for (int frames = 0; GameManager.Instance.PlayerHealth == 150 && frames < 1000; frames++)
            Driver.Step();
        Assert.Equal(150 - cost, GameManager.Instance.PlayerHealth);
        Assert.Equal(150 - cost, Play.Find<Slider>("Health").value);
        Assert.True(Play.Shown("Blood"));
    }

    [Fact]
    public void EnemiesAboveLevelOneRunAlongPaths()
    {
        // From level 2 on, enemies play a run or walk clip and cover more than 0.5 units in half a
        // second.
        Start("Mode1", 2);
        GameObject enemy = Enemy(2, 1);
        Vector3 from = enemy.transform.position;
        Driver.Run(0.5f);
        Assert.Equal(1f, Weight(enemy, "Run2", "Walking2"));
        Assert.True(Vector3.Distance(from, enemy.transform.position) > 0.5f);
    }

    [Fact]
    public void ModeTwoEnemiesAboveLevelOneHideAfterAttacking()
    {
        Start("Mode2", 2);
        GameObject enemy = Enemy(2, 1);
        // Steps until the enemy is fully in IdleFishing, with 1500 frames at most, and checks that
        // it has hurt the player before it got there.
        for (int frames = 0; Weight(enemy, "IdleFishing") < 1f && frames < 1500; frames++)
            Driver.Step();
        Assert.True(GameManager.Instance.PlayerHealth < 150);
        Assert.Equal(1f, Weight(enemy, "IdleFishing"));
    }

    [Fact]
    public void AWinPaysRaisesTheCounterAndOffersNextAndReplay()
    {
        // One shot wins level 1 of Mode1. From a fresh install the win pays 200 coins and raises
        // the counter from 1 to 2, and the dialog shows only after time passes.
        Start("Mode1", 1);
        PlayerPrefs.SetInt("trackcounter", 1);
        Play.Tap("Fire");
        Assert.Equal(200, Preferences.Instance.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("trackcounter"));
        Assert.False(Play.Shown("DialogBox"));
        Driver.Run(2f);
        Assert.True(Play.Shown("WinText"));
        Assert.False(Play.Shown("GameOverText"));
        // Replay restarts the same level and scene. A second win's NextButton then leads to level
        // selection.
        Play.Tap("Replay");
        Assert.Equal(1, GameManager.Instance.currentLevel);
        Assert.Equal("Mode1", Driver.SceneName);
        Play.Tap("Fire");
        Driver.Run(2f);
        Play.Tap("NextButton");
        Assert.Equal("SelectionScene", Driver.SceneName);
    }

    [Fact]
    public void WinningLevelTenUnlocksModeTwoAndOffersSupport()
    {
        // With the hit count preset to 5, level 10 is won within 2.1 seconds without a shot. This
        // unlocks Mode2 and hides NextButton, as there is no further level.
        Start("Mode1", 10);
        GameManager.Instance.NumOfEnemiesHit = 5;
        Driver.Run(2.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Mode2Unlocked"));
        Assert.False(Play.Shown("NextButton"));
        Play.Tap("SupportUsBtn");
        Assert.True(Play.Shown("SupportDialog"));
        // Donate prints a refused billing request, because no payment was set up, and closes the
        // support dialog. NoThanks closes it as well.
        Assert.Contains("billing: product 1 refused", Play.Output(() => Play.Tap("Donate")));
        Assert.False(Play.Shown("SupportDialog"));
        Play.Tap("SupportUsBtn");
        Play.Tap("NoThanks");
        Assert.False(Play.Shown("SupportDialog"));
    }

    [Fact]
    public void NoHealthLosesAndARewardedVideoRevives()
    {
        Start("Mode1", 1);
        // Zero health loses within 2.1 seconds, and the lose dialog has no resume button. A revive
        // sets health to 25 and brings back the HUD, and a second loss shows the dialog again.
        GameManager.Instance.PlayerHealth = 0;
        Driver.Run(2.1f);
        Assert.True(Play.Shown("GameOverText"));
        Assert.False(Play.Shown("ResumeBtn"));
        Play.Tap("Revive");
        Assert.Equal(25, GameManager.Instance.PlayerHealth);
        Assert.False(Play.Shown("DialogBox"));
        Assert.True(Play.Shown("Kills") && Play.Shown("Fire") && Play.Shown("MiniMap"));
        GameManager.Instance.PlayerHealth = 0;
        Driver.Run(2.1f);
        Assert.True(Play.Shown("DialogBox"));
    }

    [Fact]
    public void PauseStopsTheRoundUntilResumeAndTheWinStillShowsItsText()
    {
        Start("Mode1", 1);
        // Pausing prints an interstitial ad request, and the pause dialog appears only after half
        // a second of game time.
        Assert.Contains("ads: interstitial 2", Play.Output(() => Play.Tap("Pause")));
        Assert.False(Play.Shown("DialogBox"));
        Driver.Run(0.5f);
        Assert.True(Play.Shown("PauseText"));
        Assert.False(Play.Shown("FPSCanvas") || Play.Shown("Fire"));
        Assert.True(Object.FindObjectOfType<Controller>().isGamePaused());
        int health = GameManager.Instance.PlayerHealth;
        // Twenty seconds of paused time must leave health unchanged. After Resume, a shot still
        // wins and shows WinText.
        Driver.Run(20f);
        Assert.Equal(health, GameManager.Instance.PlayerHealth);
        Play.Tap("ResumeBtn");
        Assert.False(Play.Shown("DialogBox"));
        Assert.True(Play.Shown("FPSCanvas"));
        Play.Tap("Fire");
        Driver.Run(2f);
        Assert.True(Play.Shown("WinText"));
    }
}
