using UnityEngine;
using Xunit;

public class VehicleSelectionTests : TestBase
{
    [Fact]
    public void ArrowsWrapThroughTheHeroesAndKeepTheChoice()
    {
        MainMenu m = Scenes.BuildMainMenu();
        EngineHost.Step();
        m.heroes.LeftArrowPressed();
        Assert.Equal(4, m.heroes.ArrowCounter);
        Assert.True(m.heroes.vehicleList[4].activeSelf);
        Assert.False(m.heroes.vehicleList[0].activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.Equal(4, Singleton<GameController>.Instance.SelectedVehicle);
        m.heroes.RightArrowPressed();
        Assert.Equal(0, m.heroes.ArrowCounter);
        Assert.Equal(0, m.game.SelectedVehicle);
    }
}
