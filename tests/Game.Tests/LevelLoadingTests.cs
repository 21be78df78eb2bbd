/*
 * Tests the two level loaders: LevelLoader, which leaves the loading scene for level 1, and
 * GameLevelLoader, which fades a backdrop in and then loads a given level after a wait on real
 * time. Scenes are registered with EngineHost as callbacks keyed by index. Loading a level runs
 * its callback and sets Application.loadedLevel to that index.
 */
using UnityEngine;
using Xunit;
using static SceneBits;

public class LevelLoadingTests : EngineTest
{
    [Fact]
    public void LevelLoaderLoadsTheGameLevelFromTheLoadingScene()
    {
        // Level 1 builds a "Game" object. After the load it can be found, while the loading bar is
        // gone along with the loading scene.
        EngineHost.RegisterScene(1, () => Obj("Game"));
        EngineHost.Build(() =>
        {
            GameObject bar = Obj("LoadingBar");
            bar.AddComponent<MeshRenderer>().material = Mat("Bar");
            bar.AddComponent<LevelLoader>().LoadingMaterial = bar.GetComponent<MeshRenderer>();
        });
        EngineHost.Step(2);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("Game"));
        Assert.Null(GameObject.Find("LoadingBar"));
    }

    [Fact]
    public void GameLevelLoaderFadesTheBackdropInThenLoadsHalfARealSecondLater()
    {
        bool loaded = false;
        // The flag records when level 2 is built.
        EngineHost.RegisterScene(2, () => loaded = true);
        GameLevelLoader loader = null;
        MeshRenderer backdrop = null;
        EngineHost.Build(() =>
        {
            GameObject fade = Obj("Backdrop");
            backdrop = fade.AddComponent<MeshRenderer>();
            backdrop.enabled = false;
            GameObject cam = Obj("LoadingCamera");
            cam.AddComponent<Camera>();
            loader = cam.AddComponent<GameLevelLoader>();
            loader.mctBackdrop = fade.AddComponent<MaterialColorTransition>();
        });
        // The loader's camera is already off after Build, and it stays off while the wait runs.
        Assert.False(loader.GetComponent<Camera>().enabled);
        // The colour is set to red so that the reset to transparent white on LoadLevel can be
        // seen.
        backdrop.material.color = Color.red;

        loader.LoadLevel(2);
        // LoadLevel at once sets the colour to transparent white and turns the renderer on.
        Assert.Equal(new Color(1, 1, 1, 0), backdrop.material.color);
        Assert.True(backdrop.enabled);
        EngineHost.StepSeconds(0.25f);
        // A quarter second gives an alpha near 0.25, so the fade runs at about one alpha unit per
        // second.
        Assert.InRange(backdrop.material.color.a, 0.2f, 0.3f);
        // Paused: the wait runs on real time.
        Time.timeScale = 0;
        // Time counted from LoadLevel: at 0.45 real seconds nothing has loaded, and at 0.55 it
        // has, even with the time scale at zero.
        EngineHost.StepSeconds(0.2f);
        Assert.False(loaded);
        Assert.False(loader.GetComponent<Camera>().enabled);
        EngineHost.StepSeconds(0.1f);
        Assert.True(loaded);
        Assert.Equal(2, Application.loadedLevel);
    }
}
