/*
 * Checks that GameSettings keeps control settings, save slots, kill counts and unlocks across
 * Play.restart, which resets every static and rebuilds the scene. After a restart, only values
 * written to PlayerPrefs remain. Each test begins with Play.fresh, which empties PlayerPrefs, so
 * the defaults asserted are those of a first launch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSettingsTests
{
    [Fact]
    public void controlSettingsSavedSurviveRestart()
    {
        Play.fresh();
        GameSettings gs = GameSettings.Instance;
        // On a first start isStickPos answers false to its first call and true to the next, so the
        // order of these two asserts matters.
        Assert.False(gs.isStickPos());
        Assert.True(gs.isStickPos());
        gs.setSensitivityControl(0.5f);
        gs.setAlphaHud(0.7f);
        gs.setStickPos(new Vector3(10, 20, 0));
        // Only this call writes the control values to PlayerPrefs; controlSettersAloneSaveNothing
        // shows that the setters alone do not.
        gs.setGameControlToPlayerPrefs();
        Play.restart();
        gs = GameSettings.Instance;
        Assert.Equal(0.5f, gs.getSensitivityControl());
        Assert.Equal(0.7f, gs.getAlphaHud());
        Assert.Equal((10f, 20f), (gs.getStickPos().x, gs.getStickPos().y));
        Assert.True(gs.isStickPos());
    }

    [Fact]
    public void controlSettersAloneSaveNothing()
    {
        Play.fresh();
        GameSettings.Instance.setSensitivityControl(0.5f);
        GameSettings.Instance.setStickPos(new Vector3(10, 20, 0));
        // Even with PlayerPrefs saved, the setters stored nothing, so after restart the defaults
        // return: sensitivity 1, stick x 0 and isStickPos false.
        PlayerPrefs.Save();
        Play.restart();
        Assert.Equal(1f, GameSettings.Instance.getSensitivityControl());
        Assert.Equal(0f, GameSettings.Instance.getStickPos().x);
        Assert.False(GameSettings.Instance.isStickPos());
    }

    [Fact]
    public void saveSlotStoredAndDeletedKeepingZoneEnemyAndDifficulty()
    {
        Play.fresh();
        GameSettings.Instance.userBeginGameInNewSlot(2, new SaveSlotState { isEmpty = 1, zoneInd = 1, enemieType = 2, difficulty = 3, enemieKillCount = 4, progress = 5 });
        Play.restart();
        GameSettings gs = GameSettings.Instance;
        SaveSlotState slot = gs.getSaveSlot(2);
        Assert.Equal(new[] { 1, 1, 2, 3, 4, 5 }, new[] { slot.isEmpty, slot.zoneInd, slot.enemieType, slot.difficulty, slot.enemieKillCount, slot.progress });
        gs.setCurrSlotInd(2);
        // getCurrSaveSlot returns the same object getSaveSlot(2) returned.
        Assert.Same(slot, gs.getCurrSaveSlot());
        gs.deleteSlot(2);
        PlayerPrefs.Save();
        Play.restart();
        slot = GameSettings.Instance.getSaveSlot(2);
        // deleteSlot sets isEmpty, kill count and progress to 0 but keeps zone 1, enemy type 2 and
        // difficulty 3.
        Assert.Equal(new[] { 0, 1, 2, 3, 0, 0 }, new[] { slot.isEmpty, slot.zoneInd, slot.enemieType, slot.difficulty, slot.enemieKillCount, slot.progress });
    }

    [Fact]
    public void enemyKilledCountsAndReportsHunterScore()
    {
        Play.fresh();
        GameSettings.Instance.setCurrSlotInd(1);
        GameSettings.Instance.enemieKilled();
        GameSettings.Instance.enemieKilled();
        // Each kill raises the current slot's count and reports it as the hunter score to both
        // PlayFabManager and the Social leaderboard.
        Assert.Equal(2, PlayFabManager.Instance.highScoreHunter);
        Assert.Equal(2, Social.Active.bestScores[SocialManager.Instance.leaderboardHunterId]);
        Play.restart();
        Assert.Equal(2, GameSettings.Instance.getSaveSlot(1).enemieKillCount);
        Assert.Equal(2, PlayFabManager.Instance.highScoreHunter);
    }

    [Fact]
    public void unlockLayoutAndUnlocksSurviveRestart()
    {
        Play.fresh();
        GameSettings gs = GameSettings.Instance;
        // Default layout: enemy 0 holds 1, enemies 1 to 5 hold 0 and enemy 6 holds 2; zones 0 and
        // 1 hold 1 and 2. unlockEnemie(3) changes only index 3.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 2 }, Enumerable.Range(0, 7).Select(gs.getUnlockEnemies));
        Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 2).Select(gs.getUnlockZoneState));
        gs.unlockEnemie(3);
        Play.restart();
        gs = GameSettings.Instance;
        Assert.Equal(new[] { 1, 0, 0, 1, 0, 0, 2 }, Enumerable.Range(0, 7).Select(gs.getUnlockEnemies));
        Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 2).Select(gs.getUnlockZoneState));
    }

    [Fact]
    public void screenFactorAndSceneName()
    {
        Play.fresh(2048, 1536);
        // At 2048 by 1536, screenK is 0.5.
        Assert.Equal(0.5f, GameSettings.Instance.screenK);
        Assert.Equal("scene1", GameSettings.Instance.getSceneName(0));
    }
}
