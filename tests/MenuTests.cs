/*
 * Drives the menu and game scenes through the SceneTest helpers and checks how saved PlayerPrefs
 * values shape the level menu, which levels LoadLevel will open, how Win records stars and
 * progress, and how leaving the game returns to a chosen menu panel. Each test seeds PlayerPrefs
 * before Load, since the scene reads those keys as it starts, then issues commands through Run and
 * inspects components found in the loaded scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MenuTests : SceneTest
{
    [Fact]
    public void LevelMenuShowsSavedStarsAndLocks()
    {
        // With LevelEnded 1 and two stars saved for level 1, the first two buttons are playable
        // with their text shown, the first shows star2 and the second star0, and the last two show
        // star4 with the fourth button marked blocked.
        PlayerPrefs.SetInt("LevelEnded", 1);
        PlayerPrefs.SetInt("lvl1", 2);
        // A param_level of 1 makes the menu open on the level panel, and the menu consumes the key
        // by writing 0 back.
        PlayerPrefs.SetInt("param_level", 1);
        Load("menu");
        var menu = Find<MenuManager>();
        // A panel is shown by an x anchor of 0 and hidden by moving it to 10000.
        Assert.Equal(0, menu.LevelMenu.anchoredPosition.x);
        Assert.Equal(10000, menu.MainMenu.anchoredPosition.x);
        Assert.Equal(0, PlayerPrefs.GetInt("param_level"));
        Assert.Equal(new[] { "star2", "star0", "star4", "star4" }, menu.lvlButton.Select(b => b.transform.Find("Image").GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { true, true, false, false }, menu.lvlButton.Select(b => b.transform.Find("Text").GetComponent<Text>().enabled));
        Assert.Equal("blocked", menu.lvlButton[3].GetComponent<Image>().sprite.name);

        Run("MenuManager.HidePanel LevelMenu", "MenuManager.ShowPanel MainMenu");
        Assert.Equal(10000, menu.LevelMenu.anchoredPosition.x);
        Assert.Equal(0, menu.MainMenu.anchoredPosition.x);
    }

    [Fact]
    public void LoadLevelOpensOnlyPlayableLevels()
    {
        PlayerPrefs.SetInt("LevelEnded", 1);
        Load("menu");
        // With LevelEnded at 1 the request for level 3 is refused and the scene stays on menu.
        Run("MenuManager.LoadLevel 3");
        Assert.Equal("menu", Engine.scene);

        PlayerPrefs.SetInt("LevelEnded", 3);
        Load("menu");
        // With LevelEnded at 3, level 4 is refused and the loading text stays hidden, while level
        // 3 opens the game scene and is saved as LevelCurrent.
        Run("MenuManager.LoadLevel 4");
        Assert.Equal("menu", Engine.scene);
        Assert.False(Find<MenuManager>().textLoading.GetComponent<Text>().enabled);

        Run("MenuManager.LoadLevel 3");
        Assert.Equal("game", Engine.scene);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent"));
    }

    [Fact]
    public void WinKeepsTheBestStarsAndRaisesProgress()
    {
        PlayerPrefs.SetInt("LevelCurrent", 2);
        PlayerPrefs.SetInt("lvl2", 2);
        Load("game");
        var manager = Find<GameManager>();
        Assert.Equal(GameManager.GameState.Play, manager.gameState);

        // A win with fewer stars than saved (1 against 2) keeps lvl2 at 2 and still sets
        // LevelEnded to the current level, 2.
        manager.playerInfo.Star = 1;
        Run("GameManager.Win");
        Assert.Equal(2, PlayerPrefs.GetInt("lvl2"));
        Assert.Equal(2, manager.playerInfo.LevelEnded);

        // A star count of 7 is stored as 3, and the win screen shows star3, so both the saved
        // value and the sprite stop at three.
        manager.playerInfo.Star = 7;
        Run("GameManager.Win");
        Assert.Equal(3, PlayerPrefs.GetInt("lvl2"));
        Assert.Equal("star3", manager.screenWin.transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.True(manager.screenWin.activeSelf);
        Assert.False(manager.screenGame.activeSelf);
    }

    [Fact]
    public void ChangeStateSetsTimeScaleAndIgnoresUnknownStates()
    {
        Load("game");
        var manager = Find<GameManager>();
        // Pause sets timeScale to 0; an unknown state name leaves the state at Pause and only
        // prints a warning to the captured console.
        Run("GameManager.ChangeState Pause");
        Assert.Equal(0, Time.timeScale);
        Run("GameManager.ChangeState Bogus");
        Assert.Equal(GameManager.GameState.Pause, manager.gameState);
        Assert.Contains("Warning: STATE NOT FOUND!", output.ToString());
        // Play restores timeScale 1 before Lose shows its screen.
        Run("GameManager.ChangeState Play", "GameManager.Lose");
        Assert.Equal(1, Time.timeScale);
        Assert.True(manager.screenLose.activeSelf);
    }

    [Fact]
    public void LeavingTheGameSavesAndOpensTheChosenMenuPanel()
    {
        Load("game");
        var manager = Find<GameManager>();
        manager.playerInfo.LevelEnded = 2;
        // LevelRestart reloads the game scene, so the old manager reads as destroyed; the check
        // uses == because Unity overrides it for destroyed objects.
        Run("GameManager.LevelRestart");
        Assert.True(manager == null);
        Assert.Equal("game", Engine.scene);

        // LoadMenulLevel saves LevelEnded from playerInfo and opens the menu on the level panel,
        // while LoadMenu opens it on the main panel.
        Run("GameManager.LoadMenulLevel");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded"));
        Assert.Equal(0, Find<MenuManager>().LevelMenu.anchoredPosition.x);

        Run("MenuManager.LoadLevel 1", "GameManager.LoadMenu");
        Assert.Equal(0, Find<MenuManager>().MainMenu.anchoredPosition.x);
        Assert.Equal(10000, Find<MenuManager>().LevelMenu.anchoredPosition.x);
    }
}
