using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs Player commands through the Player's own code on a fresh scene.</summary>
public static class Play
{
    public static string Run(string commands) => new Host().Run(commands);

    /// <summary>The object at a name or path, active or not.</summary>
    public static UnityEngine.GameObject Obj(string path) => Host.Find(path);
}
