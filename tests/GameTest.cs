using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty scene and a new game, as a fresh start of the app would.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        GameData.Unload();
    }
}
