using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests
{
    // Boots to the world map, loads an empty Northern kitchen as choosing the cuisine does, loads level n and presses play.
    static void PlayLevel(int level)
    {
        Harness.BootToWorldMap();
        EngineLoop.Held = true;
        GameObject k = new GameObject(DataConst.CusineGeometryName);
        k.AddComponent<meSectionGeomatry>().kitchenController = k.AddComponent<meNorthernKitchenController>();
        EngineLoop.Fill(k);
        meGameController.CurrentCusine = EnumCusine.Northen;
        meGameController.controller.LoadCusineGeomatry();
        Harness.Wait(1.5f);
        meGameController.CuisineInfo.listLevelTutorialsFinished.Add(level);
        UIRoot.root.levelSelect.LoadLevel(1, level);
        Harness.Wait(1f);
        UIPreLevelSelect pre = UIRoot.root.preLevelSelect;
        pre.OnPlayButton(pre.playButton);
        Harness.Wait(1f);
    }

    [Fact]
    public void Explore()
    {
        StringWriter sw = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(sw);
        try
        {
            PlayLevel(2);
            Console.WriteLine("=== state " + meGameController.controller.gameState + " time " + UIRoot.root.hud.ingameHud.time);
            UIRoot.root.hud.onPauseButtonClicked();
            Harness.Wait(1f);
            Console.WriteLine("=== state " + meGameController.controller.gameState + " ts " + Time.timeScale + " header " + UIRoot.root.popups.pausemenu.txHeader.text);
            UIRoot.root.popups.pausemenu.onResumeButtonClicked();
            Harness.Wait(1f);
            Console.WriteLine("=== state " + meGameController.controller.gameState + " ts " + Time.timeScale);
            MeCoinCounter.IncrementCoinScore(70);
            Harness.Wait(125f);
            Console.WriteLine("=== state " + meGameController.controller.gameState + " coins " + meGameController.playerDaya._coins);
            Harness.Wait(10f);
            Console.WriteLine("=== state " + meGameController.controller.gameState + " coins " + meGameController.playerDaya._coins + " stars " + meGameController.controller.GetLevelData(2).levelStars);
        }
        finally { Console.SetOut(old); File.WriteAllText("/tmp/tc/out.txt", sw.ToString()); }
    }
}
