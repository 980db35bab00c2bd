using System.Collections.Generic;
using Com.Viperstudio.Events;
using DragonBones;
using DragonBones.Animation;
using DragonBones.Events;
using UnityEngine;
using Xunit;

public class PoolAnimationTests
{
    [Fact]
    public void PooledTipIsReusedAfterDespawn()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 2" });
        MapPrefabPoolManager pools = Singleton<MapPrefabPoolManager>.Instance;
        pools.addPool("BuyGoldTip");
        Transform first = pools.spawnPool.Spawn("BuyGoldTip");
        Assert.True(first.gameObject.activeInHierarchy);
        pools.spawnPool.Despawn(first);
        Assert.False(first.gameObject.activeSelf);
        Transform second = pools.spawnPool.Spawn("BuyGoldTip");
        Assert.Same(first, second);
        Assert.True(second.gameObject.activeInHierarchy);
    }

    [Fact]
    public void NpcArmatureFromTheFactoryRaisesItsFrameLabelAndCompletes()
    {
        TestWorld.Launch();
        Armature armature = GlobalManager.getNpcFactory("boss_30001").BuildArmature("l_attack", null, "boss_30001", null, null);
        List<string> labels = new List<string>();
        armature.AddEventListener("animationFrameEvent", e => labels.Add(((FrameEvent)e).FrameLabel));
        WorldClock.Clock.Add(armature);
        armature.Animation.GotoAndPlay("l_attack", -1, -1, 1);
        WorldClock.Clock.AdvanceTime(0.2f);
        Assert.Empty(labels);
        Assert.False(armature.Animation.IsComplete);
        WorldClock.Clock.AdvanceTime(0.4f);
        Assert.Equal(new[] { "l_attack" }, labels);
        WorldClock.Clock.AdvanceTime(0.4f);
        Assert.True(armature.Animation.IsComplete);
        WorldClock.Clock.Remove(armature);
    }
}
