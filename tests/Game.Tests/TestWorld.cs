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
}
