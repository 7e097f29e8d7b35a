/*
 * Checks how the engine runs a scene load. A load requested during a frame takes effect at that
 * frame's end, after its Update, and drops the old scene's objects. An object kept across loads is
 * the one that remains when the new scene makes another of it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
    class LevelProbe : MonoBehaviour
    {
        public int seen = -1;

        void Update()
        {
            seen = Application.loadedLevel;
        }
    }

    [Fact]
    public void SplashLoadsMainMenuAtTheEndOfItsFrame()
    {
        LevelProbe probe = null;
        Engine.Start(("Splash", () =>
        {
            new GameObject("Splash").AddComponent<SplashCode>();
            probe = new GameObject("Probe").AddComponent<LevelProbe>();
        }), ("MainMenu", () => new GameObject("Menu")));

        Assert.True(Engine.Frame(0.1f));

        // The probe's Update saw index 0, so the load came only after the frame's updates.
        Assert.Equal(0, probe.seen);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.True(probe == null);
        Assert.Equal(new[] { "Menu" }, System.Array.ConvertAll(Engine.Objects, o => o.name));
    }

    [Fact]
    public void CallBackManagerSurvivesALoadAndDestroysItsDuplicate()
    {
        Engine.Start(("MainMenu", () => new GameObject("CallBackManager").AddComponent<CallBackManager>()));
        Engine.Frame(0.1f);
        var first = CallBackManager.instance;
        Assert.NotNull(first);

        SceneManager.LoadScene("MainMenu");
        Engine.Frame(0.1f);
        // The new scene is built at the end of the first frame, and its copy's scripts first run
        // in the second.
        Engine.Frame(0.1f);

        Assert.Same(first, CallBackManager.instance);
        Assert.True(first != null);
        Assert.Single(Engine.Objects, o => o.name == "CallBackManager");
    }
}
