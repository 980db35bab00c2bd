using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    [Fact]
    public void FirstBootWritesTheSaveAndLoadsTheMap_SecondBootKeepsIt()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 2" });
        Assert.NotNull(GameObject.Find("MapManager"));
        Assert.Equal(1, PlayerPrefs.GetInt("AngleRank"));
        Assert.Equal(5, PlayerPrefs.GetInt("AngelManual"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenLevelId"));
        Assert.NotEqual("", PlayerPrefs.GetString("AngleName"));
        Assert.True(PlayerPrefs.GetInt("BaseHealth") > 0);
        Assert.True(GameManager.getPayInstance() is GamePayImpl);

        // The changed rank must survive the second boot, so booting with a save present keeps its
        // values rather than writing the defaults again.
        PlayerPrefs.SetInt("AngleRank", 7);
        Host.Run(new[] { "load LoadScene", "frames 2" });
        Assert.Equal(7, PlayerPrefs.GetInt("AngleRank"));
        Assert.NotNull(GameObject.Find("MapManager"));
    }
}
