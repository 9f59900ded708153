/*
 * Drives the main menu through a scene harness, advancing the engine step by step and checking UI
 * state, saved preferences and the integration log. The startup, daily bonus, missile pack, store
 * and loading tests share the cash and login keys held in PlayerPrefs. Each test presets those
 * keys, builds the menu, runs a set number of steps and then asserts.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 1 to 3 and 6 to 8: startup, daily bonus, missile packs, in-app store, loading.</summary>
public class MenuTests : TestBase
{
    [Fact]
    public void StartupLoadsTheMainMenuWithItsBarFollowingProgress()
    {
        PlayServiceStartup startup = Scenes.BuildStartup();
        Scenes.Steps(2);
        // After two steps the startup bar reads 0.3, so the bar follows load progress rather than
        // jumping straight to full.
        Assert.Equal(0.3f, startup.Bar.fillAmount);
        Scenes.Steps(3);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        // Unity's overloaded equality reports a destroyed component as null, so this shows the
        // startup object was removed when the menu loaded.
        Assert.True(startup == null);
        Assert.NotNull(Object.FindObjectOfType<VehicleSelection>());
    }

    [Fact]
    public void DailyBonusPopsUpOneSecondAfterStartAndOpensToday()
    {
        MainMenu m = Scenes.BuildMainMenu();
        // The pop-up is still hidden after 45 steps and shown by 55, which puts its delay between
        // the two.
        Scenes.Steps(45);
        Assert.False(m.daily.gameObject.activeSelf);
        Scenes.Steps(10);
        Assert.True(m.daily.gameObject.activeSelf);
        // With no gift collected yet, only day one (index 0) can be pressed.
        Assert.True(m.daily.RewardImages[0].interactable);
        Assert.False(m.daily.RewardImages[1].interactable);
        Assert.Equal("X1000", m.daily.RewardImages[6].transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
    }

    [Theory]
    [InlineData(23, false)]
    [InlineData(25, true)]
    public void AfterACollectionThePopUpWaitsMoreThan24Hours(int hoursAgo, bool shown)
    {
        PlayerPrefs.SetInt("HasLogin", 0);
        // Three gifts collected means days 0 to 2 are done, so day index 3 is the next to open.
        PlayerPrefs.SetInt("CurrentGiftCollected", 3);
        PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-hoursAgo).ToString());
        MainMenu m = Scenes.BuildMainMenu();
        Scenes.Steps(60);
        // Across the 24-hour limit, a login 23 hours ago keeps the pop-up hidden and one 25 hours
        // ago shows it.
        Assert.Equal(shown, m.daily.gameObject.activeSelf);
        if (!shown) return;
        Assert.True(m.daily.RewardImages[3].interactable);
        // Child 0 is the collected mark: shown on day 2, which is done, and hidden on day 3, which
        // is open.
        Assert.True(m.daily.RewardImages[2].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(m.daily.RewardImages[3].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void CollectingDayOnePaysMarksAndRestampsTheDay()
    {
        MainMenu m = Scenes.BuildMainMenu();
        Scenes.Steps(55);
        m.daily.RewardCollected_Day1();
        // Starting from 0 cash, day one pays 100, and the top bar text matches the stored total.
        Assert.Equal(100, Constants.GetTotalCash());
        Assert.Equal("100", m.topBar.totalCashText.text);
        Assert.True(m.daily.RewardImages[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(m.daily.RewardImages[0].interactable);
        Assert.Equal(1, m.bonus.CurrentGiftStatus());
        Assert.True(PlayerPrefs.HasKey("HasLogin"));
        // The login time is restamped to now, which restarts the 24-hour wait.
        Assert.True(DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime")) < TimeSpan.FromMinutes(1));
        Assert.Equal("coins", m.game.soundController.audioOthers.lastPlayed.name);
        Assert.Equal(1, Count("CoinsEffect"));
        Assert.DoesNotContain("no video shown", IntegrationManager.Instance.Log);
        Scenes.Steps(110);
        // The single coin effect exists right after collection and is gone 110 steps later.
        Assert.Equal(0, Count("CoinsEffect"));
        m.daily.ClosePress();
        Assert.False(m.daily.gameObject.activeSelf);
    }

    [Fact]
    public void DaySevenComesAfterAVideoAndWrapsToDayOne()
    {
        // Six gifts collected makes day seven (index 6) the one to open.
        PlayerPrefs.SetInt("CurrentGiftCollected", 6);
        PlayerPrefs.SetInt("TotalCash", 50);
        MainMenu m = Scenes.BuildMainMenu();
        Scenes.Steps(55);
        Assert.True(m.daily.RewardImages[6].interactable);
        m.daily.RewardCollected_Day7();
        Assert.Contains("no video shown", IntegrationManager.Instance.Log);
        // The log shows no video was played, yet the reward is still paid: 50 + 1000 = 1050, and
        // the gift count wraps to 0.
        Assert.Equal(1050, Constants.GetTotalCash());
        Assert.Equal(0, m.bonus.CurrentGiftStatus());
    }

    [Fact]
    public void MissilePacksConfirmAndPayOrSendToTheStore()
    {
        // With 300 cash, pack 3 costs more than that, while pack 2 leaves 300 - 250 = 50.
        PlayerPrefs.SetInt("TotalCash", 300);
        MainMenu m = Scenes.BuildMainMenu();
        m.ui.missileScreenUI.SetActive(true);
        EngineHost.Step();
        m.missiles.MissilePack3();
        PopUp box = Object.FindObjectOfType<PopUp>();
        Assert.Equal("NOT ENOUGH CASH", box.titleText.text);
        box.ClosePressed();
        EngineHost.Step();
        // Closing the not-enough-cash box does not open the store.
        Assert.False(m.store.gameObject.activeSelf);
        m.missiles.MissilePack2();
        box = Object.FindObjectOfType<PopUp>();
        Assert.Equal("CONFIRMATION", box.titleText.text);
        box.ButtonPressed();
        Assert.Equal(50, Constants.GetTotalCash());
        // The confirmed purchase is stored under the key "MissilePack1".
        Assert.Equal(1, PlayerPrefs.GetInt("MissilePack1"));
    }

    [Fact]
    public void MissileScreenBackFadesToHeroesAndPlayLoadsGamePlay()
    {
        MainMenu m = Scenes.BuildMainMenu();
        m.ui.missileScreenUI.SetActive(true);
        m.ui.vehicleSelectionPanel.SetActive(false);
        EngineHost.Step();
        m.missiles.BackBtn();
        Scenes.Steps(70);
        Assert.True(m.ui.vehicleSelectionPanel.activeSelf);
        Assert.False(m.ui.missileScreenUI.activeSelf);
        Assert.True(m.ui.backVehicleScreenBtn.activeSelf);

        m.ui.missileScreenUI.SetActive(true);
        m.missiles.PlayBtn();
        Scenes.Steps(5);
        Assert.True(m.missiles.loadingUI.activeSelf);
        Assert.False(m.game.soundController.audioMusic.isPlaying);
        // Five steps after Play, the loading UI is up, the music has stopped and progress reads
        // 0.6. Two more steps finish the load.
        Assert.Equal(0.6f, m.missiles.progressSlider.size, 3);
        Scenes.Steps(2);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        // The same GameController survives the move into GamePlay.
        Assert.True(Object.FindObjectOfType<GameController>() == m.game);
    }

    [Fact]
    public void InAppStoreShowsGivenPricesAndPurchasesGrantNothing()
    {
        MainMenu m = Scenes.BuildMainMenu();
        IntegrationManager.Instance.SetLocalizePrice("cp_2", "2,49 €");
        m.store.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal("$0.99", m.store.pricetxt[0].text);
        // Only cp_2 has a localized price, so it replaces the default while cp_1 and cp_3 keep
        // their dollar prices.
        Assert.Equal("2,49 €", m.store.pricetxt[1].text);
        Assert.Equal("$4.99", m.store.pricetxt[2].text);
        m.store.PurchaseConsumable("cp_1");
        Assert.Contains("purchase cp_1 unpaid", IntegrationManager.Instance.Log);
        // The purchase is logged as unpaid, and cash stays at 0.
        Assert.Equal(0, Constants.GetTotalCash());
        m.store.backBtn.SetActive(true);
        m.store.cam.SetActive(false);
        m.store.BackBtn();
        Assert.False(m.store.gameObject.activeSelf);
        Assert.False(m.store.backBtn.activeSelf);
        // BackBtn hides the store and its back button and turns the camera object back on.
        Assert.True(m.store.cam.activeSelf);
    }

    [Fact]
    public void LoadingSceneLoadsOnEnableAndHidesTheBannerOnlyForJoyland()
    {
        GameObject go = Scenes.Obj("Loading");
        LaodingScene loading = go.AddComponent<LaodingScene>();
        loading.OnStart = true;
        loading.LoadSceneName = "joyland env";
        loading.LoadingBar = go.AddComponent<UnityEngine.UI.Image>();
        Scenes.Activate();
        // With OnStart set, enabling the component hides the banner, and that is the first log
        // entry.
        Assert.Equal("banner hidden", IntegrationManager.Instance.Log[0]);
        Scenes.Steps(2);
        Assert.Equal(0.6f, loading.LoadingBar.fillAmount, 3);
        // No ad is showing for the joyland scene, and two more steps load that scene.
        Assert.False(loading.isAddShowing);
        Scenes.Steps(2);
        Assert.Equal("joyland env", SceneManager.GetActiveScene().name);

        LaodingScene other = Scenes.Obj("Loading").AddComponent<LaodingScene>();
        Scenes.Activate();
        other.startScene("GamePlay", false, "");
        // A plain GamePlay load asks for no banner, which appears as the second log entry.
        Assert.Equal("no banner shown", IntegrationManager.Instance.Log[1]);
    }
}
