using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void Scratch()
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try
        {
            Harness.BootToWorldMap();
            sw.WriteLine("=== SCREEN ===");
            sw.Write(GameScene.Screen());
        }
        finally { Console.SetOut(old); File.WriteAllText("/tmp/te/out.txt", sw.ToString()); }
    }
}
