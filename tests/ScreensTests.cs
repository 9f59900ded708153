/*
 * Covers the level-complete, game-over and pause screens. Complete loads GamePlay for a chosen
 * level, sets 100 cash and 1000 score as fixed starting values, adds a score and raises level
 * complete. The tests then check the derived numbers, the unlock keys and the scene loads that
 * follow the screen buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 19 to 21: level complete, game over, pause.</summary>
public class ScreensTests : TestBase
{
    static GamePlay Complete(int level, int score)
    {
        Scenes.BuildController().SelectedLevel = level;
        SceneManager.LoadSceneAsync("GamePlay");
        Scenes.Steps(8);
        GamePlay g = Scenes.Play;
        // These values are set after the scene has loaded, so the sums in the assertions start
        // from 100 and 1000.
        PlayerPrefs.SetInt("TotalCash", 100);
        PlayerPrefs.SetInt("player_score", 1000);
        Singleton<GameController>.Instance.scoreManager.AddScore(score);
        g.ui.LevelComplete();
        EngineHost.Step();
        return g;
    }

    [Fact]
    public void LevelCompleteShowsScoreAndAQuarterAsCashAndUnlocksTheNextLevel()
    {
        GamePlay g = Complete(3, 1234);
        Assert.Equal("1234", g.complete.totalScoreText.text);
        // Cash is a quarter of the score with the fraction dropped: 1234 / 4 = 308.5 gives 308.
        // The total becomes 100 + 308 = 408 and the score 1000 + 1234 = 2234.
        Assert.Equal("308", g.complete.totalCashText.text);
        Assert.Equal(408, Constants.GetTotalCash());
        Assert.Equal(2234, PlayerPrefs.GetInt("player_score"));
        // Finishing level 3 stores 4 as the next unlocked level, and the mission key is left
        // untouched.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel_1"));
        Assert.False(PlayerPrefs.HasKey("UnlockedMission"));
        Assert.False(Singleton<GameController>.Instance.soundController.audioMusic.isPlaying);

        g.complete.NextLevel();
        Assert.Equal(4, Singleton<GameController>.Instance.SelectedLevel);
        Scenes.Steps(4);
        Assert.NotSame(g, Scenes.Play);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Scenes.Steps(2);
        // The reloaded scene's LevelNo reads 3 while SelectedLevel is 4, one less.
        Assert.Equal(3, Scenes.Play.missions.LevelNo);
    }

    [Fact]
    public void LevelTenUnlocksTheNextMissionAndHomeLoadsTheMenu()
    {
        GamePlay g = Complete(10, 100);
        // Level 10 unlocks mission 2 instead of a level, and NextLevel keeps SelectedLevel at 10.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedMission"));
        Assert.False(PlayerPrefs.HasKey("UnlockedLevel_1"));
        g.complete.NextLevel();
        Assert.Equal(10, Singleton<GameController>.Instance.SelectedLevel);
        Assert.Contains("no interstitial shown", IntegrationManager.Instance.Log);

        Time.timeScale = 0.5f;
        g.complete.showLoadingScreen();
        Assert.True(g.complete.ref_loading.activeSelf);
        // showLoadingScreen puts timeScale back to 1 from 0.5.
        Assert.Equal(1f, Time.timeScale);
        Scenes.Steps(55);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GameOverStopsTheMusicLogsTheFailureAndGoesHome()
    {
        GamePlay g = StartLevel();
        PlayerPrefs.SetInt("MusicOn", 0);
        Singleton<GameController>.Instance.soundController.audioMusic.Play();
        g.gameOver.GetComponent<AudioSource>().Play();
        g.inGame.LevelFailed();
        EngineHost.Step();
        Assert.False(Singleton<GameController>.Instance.soundController.audioMusic.isPlaying);
        Assert.False(g.gameOver.GetComponent<AudioSource>().isPlaying);
        // The failure event includes an empty SelectedMission value, as shown between its two
        // spaces.
        Assert.Contains("event GameOver SelectedMission =  Click True 1", IntegrationManager.Instance.Log);
        Assert.Contains("screen GameOverUI Screen", IntegrationManager.Instance.Log);
        g.gameOver.showLoadingScreen();
        Scenes.Steps(55);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseLogsAndResumeRestoresTime()
    {
        PauseUI pause = Scenes.Obj("Pause").AddComponent<PauseUI>();
        Scenes.Activate();
        EngineHost.Step();
        Assert.Contains("event PauseScreen  Click True", IntegrationManager.Instance.Log);
        Time.timeScale = 0f;
        pause.Resume();
        // Resume restores normal time and hides the pause panel.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.gameObject.activeSelf);
    }
}
