/*
 * Tests the main menu, the store, gun selection (the VehicleSelection scene) and level selection
 * (SelectionScene) by tapping named objects and checking the scene name, the objects shown,
 * PlayerPrefs keys and coins. A purchase is refused unless Purchaser.Instance.PayNextPurchase is
 * called just before the tap, so each offer is checked both unpaid and paid. Play.Tap fails the
 * test when a button does not respond. Buttons that are locked or hidden are therefore checked
 * with Assert.False on Driver.Tap, which returns false instead of failing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void PlayOpensGunSelectionButNotWhileHelpIsOpen()
    {
        // While the help screen is open, Play still responds but stays in MainMenu. After
        // CloseHelp the same tap loads VehicleSelection.
        Play.Fresh("MainMenu");
        Play.Tap("Help");
        Assert.True(Play.Shown("HelpScreen"));
        Play.Tap("Play");
        Assert.Equal("MainMenu", Driver.SceneName);
        Play.Tap("CloseHelp");
        Play.Tap("Play");
        Assert.Equal("VehicleSelection", Driver.SceneName);
    }

    [Fact]
    public void TheBackKeyOpensTheExitDialog()
    {
        // Escape opens the exit dialog. ExitNo closes it, and ExitYes sets Driver.QuitRequested,
        // which Play.Fresh clears at the start of each test.
        Play.Fresh("MainMenu");
        Assert.False(Play.Shown("ExitDialog"));
        Driver.Key("Escape");
        Play.Tap("ExitNo");
        Assert.False(Play.Shown("ExitDialog"));
        Driver.Key("Escape");
        Play.Tap("ExitYes");
        Assert.True(Driver.QuitRequested);
    }

    [Fact]
    public void TheRatingPromptShowsFromTheSecondVisit()
    {
        // On the first load of MainMenu in an install the rating prompt is hidden, and from the
        // second load it shows. While the prompt is shown, Play leaves the scene unchanged.
        Play.Fresh("MainMenu");
        Assert.False(Play.Shown("RateUs"));
        Driver.Load("MainMenu");
        Assert.True(Play.Shown("RateUs"));
        Play.Tap("Play");
        Assert.Equal("MainMenu", Driver.SceneName);
        // Feedback opens a mail link and closes the prompt.
        Assert.Contains("open url: mailto:support@studio.example?subject=Feedback", Play.Output(() => Play.Tap("Feedback")));
        Assert.False(Play.Shown("RateUs"));
    }

    [Fact]
    public void MoreGamesAndRateOpenStorePages()
    {
        Play.Fresh("MainMenu");
        // MoreGames opens the developer's store page, and Rate opens the store page built from
        // Application.identifier.
        Assert.Contains("open url: https://play.google.com/store/apps/dev?id=", Play.Output(() => Play.Tap("MoreGames")));
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=" + Application.identifier, Play.Output(() => Play.Tap("Rate")));
    }

    [Fact]
    public void NoBannerOrInterstitialOnceAdsAreRemoved()
    {
        // Play.Fresh is called with no scene so that the output of the first load can be captured,
        // and that load requests interstitial 0. Once the remove-ads flag is set, a load prints
        // neither a banner nor an interstitial request.
        Play.Fresh();
        Assert.Contains("ads: interstitial 0", Play.Output(() => Driver.Load("MainMenu")));
        PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        string said = Play.Output(() => Driver.Load("MainMenu"));
        Assert.DoesNotContain("ads: banner", said);
        Assert.DoesNotContain("ads: interstitial", said);
    }

    [Fact]
    public void TheModeAndUpdatePanelsSlideAway()
    {
        Play.Fresh("MainMenu");
        // No Driver.Run follows the taps, so both panels must reach local x of -8 within the tap
        // itself.
        Play.Tap("CloseModes");
        Play.Tap("CloseUpdate");
        Assert.Equal(-8f, GameObject.Find("ModeSelect").transform.localPosition.x);
        Assert.Equal(-8f, GameObject.Find("NewUpdate").transform.localPosition.x);
    }

    [Fact]
    public void TheUnlockEverythingOfferIsRefusedUnpaidAndUnlocksEverythingPaid()
    {
        Play.Fresh("MainMenu");
        // Unpaid, the offer prints a refusal, leaves the UnlockEverything key at 0 and keeps its
        // panel.
        Assert.Contains("refused", Play.Output(() => Play.Tap("UnlockEverything")));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockEverything"));
        Assert.True(Play.Shown("UnlockEverythingPanel"));
        Purchaser.Instance.PayNextPurchase();
        // Paid, it sets the level counter to 20, owns gun 3, removes ads and hides the panel.
        Play.Tap("UnlockEverything");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockEverything"));
        Assert.Equal(20, PlayerPrefs.GetInt("trackcounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle3"));
        Assert.True(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
        Assert.False(Play.Shown("UnlockEverythingPanel"));
    }
}

public class StoreTests
{
    [Fact]
    public void TheStoreShowsTheCoinsAndCreditsOnlyAPaidPackOnce()
    {
        // The Coins text is looked up once and checked again after the purchase, so the store must
        // update that same Text object. An unpaid 1500 pack leaves 300 coins, and a paid one makes
        // 300 + 1500 = 1800.
        Play.Fresh("MainMenu");
        Preferences.Instance.Coins = 300;
        Play.Tap("Store");
        Text coins = Play.Find<Text>("Coins");
        Assert.Equal("300", coins.text);
        Play.Tap("Pack1500");
        Assert.Equal(300, Preferences.Instance.Coins);
        Purchaser.Instance.PayNextPurchase();
        Play.Tap("Pack1500");
        Assert.Equal(1800, Preferences.Instance.Coins);
        Assert.Equal("1800", coins.text);

        // Returning from the store is this install's second load of MainMenu, so the rating prompt
        // shows and must be dismissed with RateLater before RemoveAds is tapped. A paid ad removal
        // adds no coins.
        Play.Tap("StoreBack");
        Assert.Equal("MainMenu", Driver.SceneName);
        Play.Tap("RateLater");
        Purchaser.Instance.PayNextPurchase();
        Play.Tap("RemoveAds");
        Assert.Equal(1800, Preferences.Instance.Coins);
    }
}

public class GunSelectionTests
{
    [Fact]
    public void LeftAndRightWrapAndShowThePrice()
    {
        // On a fresh install gun 1 is owned and shows "Purchased". Left wraps from the first gun
        // to gun 4 at 3000$, and Right wraps back.
        Play.Fresh("VehicleSelection");
        Text price = Play.Find<Text>("Price");
        Assert.Equal("Purchased", price.text);
        Play.Tap("Left");
        Assert.Equal("3000$", price.text);
        Assert.True(Play.Shown("Specs4"));
        Play.Tap("Right");
        Assert.Equal("Purchased", price.text);
        Assert.True(Play.Shown("Specs1"));
    }

    [Fact]
    public void BuyPaysOnlyWithEnoughCoins()
    {
        Play.Fresh("VehicleSelection");
        Preferences.Instance.Coins = 500;
        // Right moves to gun 2. Buying with 500 coins does nothing. With 1500 coins it takes 1000,
        // leaving 500, marks Vehicle2 owned and shows "Purchased".
        Play.Tap("Right");
        Play.Tap("Buy");
        Assert.Equal(500, Preferences.Instance.Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2"));
        Preferences.Instance.Coins = 1500;
        Play.Tap("Buy");
        Assert.Equal(500, Preferences.Instance.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
        Assert.Equal("Purchased", Play.Find<Text>("Price").text);
    }

    [Fact]
    public void SelectLoadsLevelSelectionOnlyWithAnOwnedGun()
    {
        Play.Fresh("VehicleSelection");
        Play.Tap("Right");
        // Select does not respond on an unowned gun.
        Assert.False(Driver.Tap("Select"));
        PlayerPrefs.SetInt("Vehicle2", 1);
        // After the ownership key is set, Left then Right return to gun 2 before Select. Select
        // stores gun 2, one step fills the loading bar to 1, and the next step loads level
        // selection.
        Play.Tap("Left");
        Play.Tap("Right");
        Play.Tap("Select");
        Assert.Equal(2, GameManager.Instance.GunSelected);
        Slider bar = Play.Find<Slider>("Bar");
        Driver.Step();
        Assert.Equal(1f, bar.value);
        Driver.Step();
        Assert.Equal("SelectionScene", Driver.SceneName);
    }

    [Fact]
    public void TheUnlockGunsOfferIsRefusedUnpaidAndOwnsEveryGunPaid()
    {
        Play.Fresh();
        // With currentLevel 3, gun selection opens on the unlock-all-guns offer with the gun list
        // hidden. An unpaid tap leaves gun 4 unowned, and a paid one owns it, closes the offer and
        // shows the list without its UnlockAllGuns button.
        GameManager.Instance.currentLevel = 3;
        Driver.Load("VehicleSelection");
        Assert.True(Play.Shown("UnlockGunsPanel"));
        Assert.False(Play.Shown("Guns"));
        Play.Tap("UnlockGuns");
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle4"));
        Purchaser.Instance.PayNextPurchase();
        Play.Tap("UnlockGuns");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle4"));
        Assert.False(Play.Shown("UnlockGunsPanel"));
        Assert.True(Play.Shown("Guns"));
        Assert.False(Play.Shown("UnlockAllGuns"));
    }

    [Fact]
    public void BackAndTheBackKeyLeave()
    {
        // Back and the Escape key both lead to MainMenu.
        Play.Fresh("VehicleSelection");
        Play.Tap("Back");
        Assert.Equal("MainMenu", Driver.SceneName);
        Driver.Load("VehicleSelection");
        Driver.Key("Escape");
        Assert.Equal("MainMenu", Driver.SceneName);
    }
}

public class LevelSelectionTests
{
    [Fact]
    public void AModeOpensTheLevelsBelowItsCounter()
    {
        Play.Fresh();
        // With the level counter at 3, levels 1 to 3 are open and level 4 stays locked and
        // unresponsive. Tapping Level3 sets currentLevel to 3 and loads Mode1.
        PlayerPrefs.SetInt("trackcounter", 3);
        Driver.Load("SelectionScene");
        Play.Tap("Mode1");
        Assert.False(Play.Shown("Lock3"));
        Assert.True(Play.Shown("Lock4"));
        Assert.False(Driver.Tap("Level4"));
        GameManager.Instance.GunSelected = 1;
        Play.Tap("Level3");
        Assert.Equal(3, GameManager.Instance.currentLevel);
        Assert.Equal("Mode1", Driver.SceneName);
    }

    [Fact]
    public void ModeTwoStaysLockedUntilUnlocked()
    {
        Play.Fresh("SelectionScene");
        // Mode2 does not respond until UnlockMode2 is paid, and an unpaid tap changes nothing. On
        // a fresh install Mode2 then opens only its first level.
        Assert.False(Driver.Tap("Mode2"));
        Play.Tap("UnlockMode2");
        Assert.False(Driver.Tap("Mode2"));
        Purchaser.Instance.PayNextPurchase();
        Play.Tap("UnlockMode2");
        Assert.Equal(1, PlayerPrefs.GetInt("Mode2Unlocked"));
        Play.Tap("Mode2");
        Assert.False(Driver.Tap("Level2"));
        GameManager.Instance.GunSelected = 1;
        Play.Tap("Level1");
        Assert.Equal("Mode2", Driver.SceneName);
    }

    [Fact]
    public void TheUnlockLevelsOfferShowsOnAnEvenLevelAndOpensThemPaid()
    {
        // On a fresh GameManager the unlock-levels offer shows when Mode1 is tapped. Unpaid, level
        // 10 stays locked. Paid, the UnlockLevels key becomes 1, the offer closes and Lock10 is
        // hidden.
        Play.Fresh("SelectionScene");
        Play.Tap("Mode1");
        Assert.True(Play.Shown("UnlocklevelPanel"));
        Play.Tap("UnlockLevels");
        Assert.False(Driver.Tap("Level10"));
        Purchaser.Instance.PayNextPurchase();
        Play.Tap("UnlockLevels");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.False(Play.Shown("UnlocklevelPanel"));
        Assert.False(Play.Shown("Lock10"));

        // The level and key are changed after the reload but before Mode1 is tapped, so the offer
        // is decided when Mode1 is tapped. With level 3 it stays hidden even though the key is
        // back at 0.
        Driver.Load("SelectionScene");
        GameManager.Instance.currentLevel = 3;
        PlayerPrefs.SetInt("UnlockLevels", 0);
        Play.Tap("Mode1");
        Assert.False(Play.Shown("UnlocklevelPanel"));
    }

    [Fact]
    public void BackGunsAndTheBackKeyLeave()
    {
        // Back and Guns both return to gun selection, while the Escape key goes to MainMenu.
        Play.Fresh("SelectionScene");
        Play.Tap("Back");
        Assert.Equal("VehicleSelection", Driver.SceneName);
        Driver.Load("SelectionScene");
        Play.Tap("Guns");
        Assert.Equal("VehicleSelection", Driver.SceneName);
        Driver.Load("SelectionScene");
        Driver.Key("Escape");
        Assert.Equal("MainMenu", Driver.SceneName);
    }
}
