using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ExploreTest : GameTest
{
    readonly ITestOutputHelper m_Out;
    public ExploreTest(ITestOutputHelper o) { m_Out = o; }

    [Fact]
    public void Explore()
    {
        StartRun();
        Engine.PointerDown(270, 200);
        var sw = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < 12; i++)
        {
            Wait(10f);
            m_Out.WriteLine("t=" + Time.time + " score=" + Player.score + " kills=" + Player.enemyKilled + " coin=" + Player.coin + " hp=" + PlayerController.Instance.CurrentPercentHealth + " boss=" + EnemyGenerator.Instance.IsBossVisible + " ms=" + sw.ElapsedMilliseconds);
        }
        m_Out.WriteLine(string.Join("\n", Engine.Errors));
        m_Out.WriteLine(Engine.Describe());
    }
}
