using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void FirstLaunchCreatesTheSaveAndTheNextLaunchLoadsIt()
    {
        Harness.Boot();
        meGameController.playerDaya._coins = 4321;
        meGameController.controller.Save();
        Harness.Launch();
        Assert.Equal(4321, meGameController.playerDaya._coins);
    }
}
