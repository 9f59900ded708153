/*
 * Exercises the hero selection panel: arrow cycling, back and play fades, and buying a hero
 * through the PopUp box. The choice is written both to PlayerPrefs and to the GameController.
 * Purchases read the TotalCash key and store ownership under "HeroBuy_" plus the hero index, where
 * 0 means owned.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 4, hero selection; job 5, buying a hero.</summary>
public class VehicleSelectionTests : TestBase
{
    [Fact]
    public void ArrowsWrapThroughTheHeroesBothWaysAndKeepTheChoice()
    {
        MainMenu m = Scenes.BuildMainMenu();
        EngineHost.Step();
        Assert.False(m.heroes.lockImg.activeSelf);
        m.heroes.LeftArrowPressed();
        // Going left from hero 0 wraps to 4, the last index, and going right from 4 wraps back to
        // 0.
        Assert.Equal(4, m.heroes.ArrowCounter);
        Assert.True(m.heroes.vehicleList[4].activeSelf);
        Assert.False(m.heroes.vehicleList[0].activeSelf);
        Assert.True(m.heroes.vehicleStatsList[4].activeSelf);
        // Hero 4 costs 2000 and is locked, so the lock image shows.
        Assert.Equal("2000", m.heroes.price_txt.GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(m.heroes.lockImg.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedVehicle"));
        // The choice is saved to PlayerPrefs and to the controller singleton.
        Assert.Equal(4, Singleton<GameController>.Instance.SelectedVehicle);
        m.heroes.RightArrowPressed();
        Assert.Equal(0, m.heroes.ArrowCounter);
        Assert.Equal(0, m.game.SelectedVehicle);
        Assert.Equal("click", m.game.soundController.audioOthers.lastPlayed.name);
    }

    [Fact]
    public void BackFadesToMissionSelectionAndPlayToTheMissileScreen()
    {
        MainMenu m = Scenes.BuildMainMenu();
        EngineHost.Step();
        m.heroes.BackBtnPressed();
        Scenes.Steps(50);
        Assert.True(m.ui.vehicleSelectionPanel.activeSelf);
        // At step 50 the fade is still over half opaque and the vehicle panel is still shown. By
        // step 70 the mission panel has replaced it.
        Assert.True(m.game.GetComponent<Fading>().alpha > 0.5f);
        Scenes.Steps(20);
        Assert.False(m.ui.vehicleSelectionPanel.activeSelf);
        Assert.True(m.ui.missionSelectionPanel.activeSelf);
        Assert.True(m.ui.backMissionSelectionBtn.activeSelf);
        Assert.False(m.ui.backVehicleScreenBtn.activeSelf);

        m.ui.vehicleSelectionPanel.SetActive(true);
        m.heroes.PlayBtnPressed();
        Scenes.Steps(70);
        Assert.True(m.ui.missileScreenUI.activeSelf);
        Assert.True(m.ui.backMissileScreenBtn.activeSelf);
        Assert.Contains("banner hidden", IntegrationManager.Instance.Log);

        m.ui.missileScreenUI.SetActive(false);
        // With no integration manager and no sound controller, Play still reaches the missile
        // screen within five steps.
        IntegrationManager.Instance = null;
        m.game.soundController = null;
        m.heroes.PlayBtnPressed();
        Scenes.Steps(5);
        Assert.True(m.ui.missileScreenUI.activeSelf);
    }

    [Fact]
    public void BuyingALockedHeroWithEnoughCashPaysAndUnlocksIt()
    {
        PlayerPrefs.SetInt("TotalCash", 600);
        MainMenu m = Scenes.BuildMainMenu();
        EngineHost.Step();
        m.heroes.RightArrowPressed();
        m.heroes.VehiclePurchasedPressed();
        PopUp box = Object.FindObjectOfType<PopUp>();
        Assert.Equal("CONFIRMATION", box.titleText.text);
        Assert.Same(m.canvas.transform, box.transform.parent);
        box.ButtonPressed();
        EngineHost.Step();
        // Hero 1 costs 500, so 600 leaves 100. The top bar and the panel's coin text both show it.
        Assert.Equal(100, Constants.GetTotalCash());
        Assert.Equal(0, PlayerPrefs.GetInt("HeroBuy_1"));
        Assert.False(m.heroes.lockImg.activeSelf);
        Assert.True(m.heroes.raceBtn.activeSelf);
        Assert.Equal("100", m.topBar.totalCashText.text);
        Assert.Equal("100", m.heroes.totalcoin_txt.text);
        // Confirming destroys the box, and pressing buy again on the now-owned hero opens no box.
        Assert.True(box == null);

        m.heroes.VehiclePurchasedPressed();
        Assert.Null(Object.FindObjectOfType<PopUp>());
    }

    [Fact]
    public void WithoutEnoughCashThePopUpSendsToTheStore()
    {
        MainMenu m = Scenes.BuildMainMenu();
        EngineHost.Step();
        m.heroes.LeftArrowPressed();
        m.heroes.VehiclePurchasedPressed();
        PopUp box = Object.FindObjectOfType<PopUp>();
        Assert.Equal("NOT ENOUGH CASH", box.titleText.text);
        Assert.Equal("Store", box.buttonText.text);
        box.ButtonPressed();
        Assert.True(m.store.gameObject.activeSelf);
        Assert.True(m.store.backBtn.activeSelf);
        Assert.False(m.store.cam.activeSelf);
        // The hero stays locked and cash stays at 0 when the box only sends the player to the
        // store.
        Assert.Equal(1, PlayerPrefs.GetInt("HeroBuy_4"));
        Assert.Equal(0, Constants.GetTotalCash());
    }
}
