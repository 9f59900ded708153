using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and ends with no script having thrown.</summary>
public abstract class TestBase : IDisposable
{
    protected TestBase()
    {
        EngineHost.Reset();
        IntegrationManager.Instance = new IntegrationManager();
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        Assert.Empty(EngineHost.Errors);
    }
}
