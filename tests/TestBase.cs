using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and ends with no script having thrown.</summary>
public abstract class TestBase : IDisposable
{
    protected TestBase()
    {
        EngineHost.Reset();
        UnityEngine.Random.InitState(7);
        IntegrationManager.Instance = new IntegrationManager();
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>The gameplay scene as the main menu leaves it: the GameController, then the level started.</summary>
    protected static GamePlay StartLevel(Action<GamePlay> beforeStart = null)
    {
        Scenes.BuildController();
        GamePlay g = Scenes.BuildGamePlay();
        if (beforeStart != null) beforeStart(g);
        Scenes.Steps(5);
        return g;
    }

    protected static PlayerCtrl Hero { get { return Object.FindObjectOfType<PlayerCtrl>(); } }

    protected static int Count(string name)
    {
        return EngineHost.Objects.FindAll(go => go.name == name).Count;
    }
}
