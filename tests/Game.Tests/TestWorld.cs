/*
 * Makes Launch, Find and AndroidCalls usable unqualified in every test file. Launch restarts the
 * host and resets the game's static flags between tests.
 */
global using static TestWorld;
using System.IO;
using UnityEngine;

// 新进程里游戏的静态标志都是初始值; 测试共用一个进程, 所以每个测试从这里开始
public static class TestWorld
{
    public static void Launch()
    {
        Host.Start();
        MapManager.startMove = false;
        MapTopInfo.onTipState = false;
        RoleView.showWingBtn = false;
        GamePayImpl.payState = Pay_State.PAY_END;
        AudioSource.played.Clear();
    }

    // 场景里第一个活动的 T
    public static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

    // 安卓端收到的调用 (桩会打印出来)
    public static string AndroidCalls(params string[] lines)
    {
        TextWriter before = System.Console.Out;
        StringWriter said = new StringWriter();
        // Captures what the stubs print during the run. The finally restores the console even if a
        // step throws.
        System.Console.SetOut(said);
        try { Host.Run(lines); }
        finally { System.Console.SetOut(before); }
        return said.ToString();
    }
}
