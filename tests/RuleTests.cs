/*
 * Each test starts a run with Play.Start, mostly without a scene, then builds the objects by hand
 * and calls the helper directly, using Play.Do waits where the helper acts over frames.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: messages, muting, preloading, the locks, the block layer, step collectors and the
/// pop-up views' drop.
/// </summary>
public class RuleTests
{
    [Fact]
    public void MessageReachesItsListenersAndNotRemovedOnes()
    {
        Play.Start();
        int plain = 0;
        BaseTool received = null;
        Action count = () => plain++;
        Action<BaseTool> take = tool => received = tool;
        Messenger.AddListener("event_rule", count);
        Messenger.AddListener<BaseTool>("event_rule", take);
        BaseTool sent = new GameObject("tool").AddComponent<CollisionEnterTool>();
        Messenger.DispatchEvent<BaseTool>("event_rule", sent);
        Messenger.RemoveListener("event_rule", count);
        Messenger.RemoveListener<BaseTool>("event_rule", take);
        Messenger.DispatchEvent<BaseTool>("event_rule", null);
        Assert.Equal(1, plain);
        Assert.Same(sent, received);
    }

    [Fact]
    public void VolumeZeroMutesPlayingAndLaterSounds()
    {
        Play.Start(Scenes.Home);
        AudioManager.Instance.volume = 0;
        AudioManager.Instance.PlaySoundEffect("UI/button");
        AudioSource[] sources = AudioManager.Instance.GetComponentsInChildren<AudioSource>();
        Assert.NotEmpty(sources);
        Assert.All(sources, source => Assert.True(source.mute));
        AudioManager.Instance.volume = 1;
        Assert.All(sources, source => Assert.False(source.mute));
    }

    [Fact]
    public void PreloadCallsBackOnceEveryEntryIsIn()
    {
        Play.Start();
        PreLoadResourcesManager preload = new GameObject("preload").AddComponent<PreLoadResourcesManager>();
        preload.preLoadResources = new[] { new BasePageManager.Asset(), new BasePageManager.Asset() };
        preload.preLoadResources[0].path = GameData.BGs[0];
        preload.preLoadResources[0].folder = BasePageManager.AssetPath.StreamingAssets;
        preload.preLoadResources[1].path = "bg";
        int calls = 0;
        preload.StartPreLoad(() => calls++);
        Assert.Equal(0, calls);
        Play.Do("wait 0.5");
        Assert.Equal(1, calls);
    }

    [Fact]
    public void FirstPatientAndFirstLevelAreFreeOthersOpenByKeyOrPack()
    {
        Play.Start();
        UnlockManager locks = UnlockManager.Instance;
        Assert.False(locks.IsPatientLocked(0));
        Assert.False(locks.IsLevelLocked(1));
        Assert.True(locks.IsPatientLocked(1));
        Assert.True(locks.IsLevelLocked(2));

        locks.SaveUnlock(UnlockManager.UnLockTime.UnLockForever, GameData.Instance.GetLevelLockStateKey(3));
        Assert.False(locks.IsLevelLocked(3));
        Assert.True(locks.IsLevelLocked(2));

        PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Levels);
        Assert.False(locks.IsLevelLocked(2));
        Assert.True(locks.IsPatientLocked(1));

        PluginManager.Instance.MarkPaid(AppConfigs.Iapid_Full);
        Assert.False(locks.IsPatientLocked(3));
    }

    [Fact]
    public void BlockLayerRemoveTakesTheLayerItWasCalledFor()
    {
        Play.Start();
        BlockLayer.Show();
        BlockLayer.Remove();
        Play.Do("wait 0.1");
        Assert.Null(Play.Find("BlockLayer(Clone)"));

        BlockLayer.Show();
        Play.Do("wait 0.1");
        Play.Find("BlockLayer(Clone)").name = "first";
        BlockLayer.Remove(0.5f);
        BlockLayer.Show();
        Play.Do("wait 1");
        Assert.Null(Play.Find("first"));
        Assert.NotNull(Play.Find("BlockLayer(Clone)"));
    }

    [Fact]
    public void StepCollectKeepsAStepShownAtBothEnds()
    {
        Play.Start();
        StepCollect single = new GameObject("single").AddComponent<StepCollect>();
        single.steps = new[] { new GameObject("only") };
        single.isRecycle = true;
        StepCollect line = new GameObject("line").AddComponent<StepCollect>();
        line.steps = new[] { new GameObject("one"), new GameObject("two") };
        line.steps[1].SetActive(false);
        Play.Do("wait 0.1");

        single.NextStep();
        Assert.True(single.steps[0].activeSelf);
        single.PrevStep();
        Assert.True(single.steps[0].activeSelf);

        line.NextStep();
        line.NextStep();
        line.NextStep();
        line.PrevStep();
        Assert.Same(line.steps[1], line.active);
        Assert.True(line.steps[1].activeSelf);
    }

    [Fact]
    public void ViewDropsToItsRestingSpotUnderAMovedScaledParent()
    {
        Play.Start();
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(2, 1, 0);
        parent.localScale = Vector3.one * 0.5f;
        GameObject panel = new GameObject("panel");
        panel.transform.SetParent(parent);
        panel.transform.localPosition = new Vector3(1, 1, 0);
        panel.AddComponent<ViewEffect>();
        panel.AddComponent<SoundView>();
        Play.Do("wait 1.5");
        Assert.Equal(new Vector3(2.5f, 1.5f, 0), panel.transform.position);
    }
}
