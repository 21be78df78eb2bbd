/*
 * Tests the in-game camera: its start pose, how it follows the cart and looks ahead, how it steers
 * round obstacles, how it ducks under force-lower volumes, and the boost field-of-view and
 * vignette effect. Each test builds its objects inside EngineHost.Build. It then runs simulated
 * frames with EngineHost.Step or StepSeconds before asserting, so every assertion reads the state
 * after those frames. The follow and avoid test uses the shared scene from GameSceneTest. The duck
 * and boost tests build their own small scenes with the SceneBits helpers.
 */
using UnityEngine;
using Xunit;
using static SceneBits;

public class CameraTests : GameSceneTest
{
    [Fact]
    public void GameCameraFollowsTheCartAndLooksAheadAlongTheTrack()
    {
        // Scene returns handles into the shared game scene that the GameSceneTest base sets up.
        GameSceneRefs s = Scene();
        // At start the station puts the camera on its intro pose.
        Transform intro = StartBlock.inst.GetCameraTransform();
        // No frame has run yet, so the camera must sit exactly on the pose that StartBlock.inst
        // gives; exact equality is used rather than a tolerance.
        Assert.Equal(intro.position, s.Camera.transform.position);
        Assert.Equal(intro.rotation, s.Camera.transform.rotation);
        // Four seconds of frames pass before the follow checks, and by then the camera component
        // must be enabled.
        EngineHost.StepSeconds(4f);
        Assert.True(s.Camera.enabled);

        // The follow check runs twice, at once and again three seconds later, so it holds while
        // the cart moves and not only at one instant.
        foreach (float wait in new[] { 0f, 3f })
        {
            EngineHost.StepSeconds(wait);
            Transform cam = s.Camera.transform;
            // The expected follow point is the track position CartOffset along from the cart,
            // raised by CamOffsetY; the 3-unit tolerance allows for smoothing lag.
            Vector3 follow = s.Track.CartPosition(s.Camera.CartOffset) + new Vector3(0, s.Camera.CamOffsetY, 0);
            Assert.InRange(Vector3.Distance(cam.position, follow), 0f, 3f);
            Vector3 ahead = s.Track.CartPosition(s.Camera.LookAheadDistance) - cam.position;
            // Both vectors have unit length, so a distance under 0.1 keeps the view direction
            // within about six degrees of the look-ahead point.
            Assert.InRange(Vector3.Distance(cam.forward, ahead.normalized), 0f, 0.1f);
        }

        // Two obstacles in view, safe on the left then on the right: past the first, the camera
        // steers from the centre to the second.
        DodgeObject first = null, second = null;
        EngineHost.Build(() =>
        {
            first = Obj("First").AddComponent<DodgeObject>();
            second = Obj("Second").AddComponent<DodgeObject>();
        });
        // The assertions below tie these cells to the steer: cell 3 on the first obstacle gives
        // HPosition -1, and cell 5 on the second gives 1.
        first.AvoidGrid[3] = true;
        second.AvoidGrid[5] = true;
        // Smoothing is reset first, so the positions asserted below come from these two obstacles
        // alone.
        s.Camera.ResetSmoothing();
        s.Camera.AvoidObject(first);
        s.Camera.AvoidObject(second);
        // While both obstacles are in view, the camera steers for the first one entered.
        Assert.Equal(-1, s.Camera.HPosition);
        s.Camera.AvoidObjectExit(first);
        Assert.Equal(1, s.Camera.HPosition);
        // These cells give no vertical steer, so VPosition stays 0.
        Assert.Equal(0, s.Camera.VPosition);
    }

    // The camera (with its duck) and a player the test moves; the volume lowers the camera.
    static GameObject DuckScene(out GameCamera cam)
    {
        GameCamera c = null;
        GameObject player = null;
        EngineHost.Build(() =>
        {
            GameObject go = Obj("GameCamera");
            go.AddComponent<Camera>();
            c = go.AddComponent<GameCamera>();
            // GameCamera's own update is switched off, so any change to CamOffsetY comes from
            // GameCameraDuck and the volume.
            c.enabled = false;
            // 0.72 is the resting height that the duck test expects to return to exactly.
            c.CamOffsetY = 0.72f;
            go.AddComponent<GameCameraDuck>();
            // A 4-unit box centred at z 10, where the test moves the player to put it inside the
            // volume.
            Box(Obj("LowCeiling", null, new Vector3(0, 0, 10)), new Vector3(4, 4, 4), true).gameObject.AddComponent<ForceLowerCamera>();
            player = Obj("Demon");
            Box(player, Vector3.one, false);
            // A kinematic rigidbody is not moved by physics, so the player stays where the test
            // puts it, and it lets the volume's collider report the player.
            player.AddComponent<Rigidbody>().isKinematic = true;
        });
        cam = c;
        return player;
    }

    [Fact]
    public void CameraDucksWhileThePlayerIsUnderAForceLowerVolume()
    {
        GameCamera cam;
        GameObject player = DuckScene(out cam);
        player.transform.position = new Vector3(0, 0, 10);
        EngineHost.StepSeconds(1f);
        // The player is inside the volume, but while untagged it does not count, so the height is
        // untouched.
        Assert.Equal(0.72f, cam.CamOffsetY);    // not tagged Player yet

        // The player steps out for two frames and comes back after tagging, so the volume sees a
        // new entry with the tag set.
        player.transform.position = Vector3.zero;
        EngineHost.Step(2);
        player.tag = "Player";
        player.transform.position = new Vector3(0, 0, 10);
        EngineHost.StepSeconds(0.5f);
        // Half a second in, the height is partway between 0.72 and 0, which shows it eases down
        // rather than snapping.
        Assert.InRange(cam.CamOffsetY, 0.2f, 0.35f);
        EngineHost.StepSeconds(2f);
        Assert.InRange(cam.CamOffsetY, 0f, 0.02f);

        player.transform.position = Vector3.zero;
        EngineHost.StepSeconds(0.5f);
        // After leaving, the height eases back up and ends on exactly 0.72 two seconds later.
        Assert.InRange(cam.CamOffsetY, 0.4f, 0.55f);
        EngineHost.StepSeconds(2f);
        Assert.Equal(0.72f, cam.CamOffsetY);
    }

    [Fact]
    public void BoostWidensTheViewAndGrowsTheVignetteThenEasesBack()
    {
        Camera cam = null;
        GameObject vignette = null;
        GameState state = null;
        Material mat = Mat("Vignette");
        EngineHost.Build(() =>
        {
            state = Obj("GameState").AddComponent<GameState>();
            cam = Obj("GameCamera").AddComponent<Camera>();
            // The vignette is a child of the camera; its starting scale of 0.04 by 0.06 is the
            // size it must return to after the boost.
            vignette = Obj("Vignette", cam.transform, new Vector3(0, 0, 0.16f));
            vignette.transform.localScale = new Vector3(0.04f, 0.06f, 1);
            BoostCamVignetteEffect boost = cam.gameObject.AddComponent<BoostCamVignetteEffect>();
            boost.m_Camera = cam;
            boost.m_VignetteObj = vignette;
            boost.m_VignetteMat = mat;
        });
        // One frame lets the effect start up before the boost is triggered.
        EngineHost.Step();

        state.TriggerActivateBoost();
        // Triggering the boost sets the vignette colour to white at once, before any frame runs.
        Assert.Equal(Color.white, mat.color);
        EngineHost.StepSeconds(3f);
        // Three seconds after activation, the field of view is near 165 to 170, the vignette has
        // grown to about 0.48 by 0.63, and it has moved in to z 0.1.
        Assert.InRange(cam.fieldOfView, 165f, 170f);
        Assert.InRange(Vector3.Distance(vignette.transform.localScale, new Vector3(0.48f, 0.63f, 1)), 0f, 0.01f);
        Assert.InRange(vignette.transform.localPosition.z, 0.1f, 0.101f);

        state.TriggerDeactivateBoost();
        EngineHost.StepSeconds(3f);
        // Three seconds after deactivation, the field of view is back near 60 and the vignette is
        // back to its starting scale.
        Assert.InRange(cam.fieldOfView, 60f, 62f);
        Assert.InRange(Vector3.Distance(vignette.transform.localScale, new Vector3(0.04f, 0.06f, 1)), 0f, 0.01f);
    }
}
