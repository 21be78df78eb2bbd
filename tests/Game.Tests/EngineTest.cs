using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, Facebook stand-in and PlayerPrefs folder; no script may throw.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string dataPath;

    protected EngineTest()
    {
        EngineHost.Reset();
        FB.Reset();
        dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        EngineHost.PersistentDataPath = dataPath;
    }

    public virtual void Dispose()
    {
        Exception[] thrown = EngineHost.Exceptions.ToArray();
        EngineHost.Reset();
        Directory.Delete(dataPath, true);
        Assert.Empty(thrown);
    }
}
