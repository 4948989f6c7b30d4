using UnityEngine;
using Xunit;

/// <summary>
/// The save job: the profile written by Database is read back by the next start.
/// </summary>
public class DatabaseTests : EngineTest
{
    CharacterData _Character;
    StageData _Stage;

    // A Database as the first scene holds it: one free area with one stage, and a character for 400.
    void StartDatabase()
    {
        var root = new GameObject("Database");
        root.SetActive(false);
        var area = new GameObject("Area1");
        area.transform.SetParent(root.transform);
        area.AddComponent<AreaData>().Id = 1;
        var stage = new GameObject("Stage");
        stage.transform.SetParent(area.transform);
        _Stage = stage.AddComponent<StageData>();
        _Stage.Id = 11001;
        var character = new GameObject("Character");
        character.transform.SetParent(root.transform);
        _Character = character.AddComponent<CharacterData>();
        _Character.Id = 1002;
        _Character.Price = 400;
        root.AddComponent<Database>();
        root.SetActive(true);
    }

    [Fact]
    public void ProfileIsReadBackAfterARestart()
    {
        StartDatabase();
        Assert.Equal(1000, Database.Credits);
        Database.Buy(_Character);
        Database.AddCompletedStage(_Stage);
        Database.SaveGame();

        EngineHost.Reset();
        StartDatabase();

        Assert.Equal(600, Database.Credits);
        Assert.True(Database.IsBougth(_Character));
        Assert.False(Database.IsStageNotCompletedBefore(_Stage));
    }

    [Fact]
    public void UnreadableSaveIsReplacedByTheDefaultProfile()
    {
        PlayerPrefs.SetString("KEY_SAVE", "<SaveData><Profiles>");
        PlayerPrefs.Save();

        StartDatabase();

        Assert.Equal(1000, Database.Credits);
        Assert.False(Database.IsBougth(_Character));
    }
}
