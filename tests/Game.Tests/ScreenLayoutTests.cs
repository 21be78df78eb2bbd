/*
 * Tests the screen-layout components against an orthographic camera of size 5 at z −10, which sees
 * 10 world units high and 10·width/height wide. ScreenPercentageScale sizes an object as a
 * fraction of that view. ScreenPlacement puts an anchor point of the object's mesh at a screen or
 * renderer edge. ScreenTransition fades a renderer's material alpha for a given time and keeps
 * that time for later fades. Each component acts once the scene is built, and can be rerun with
 * ResizeObject or PlaceOnScreen.
 */
using UnityEngine;
using Xunit;

public class ScreenLayoutTests : EngineTest
{
    static Camera OrthoCamera()
    {
        Camera cam = new GameObject("Camera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        cam.orthographic = true;
        // Size 5 is half the view height, so the screen is 10 units tall.
        cam.orthographicSize = 5;
        return cam;
    }

    // A unit quad a fifth of the screen wide and a tenth high, its top-left corner a tenth of
    // the screen in from the top-left corner; the scale finds the renderer itself.
    [Theory]
    [InlineData(1000, 500)]
    [InlineData(500, 1000)]
    public void ObjectIsSizedAndPlacedForTheScreen(int width, int height)
    {
        EngineHost.SetScreen(width, height);
        Transform t = null;
        EngineHost.Build(() =>
        {
            Camera cam = OrthoCamera();
            GameObject go = new GameObject("Panel");
            MeshRenderer renderer = go.AddComponent<MeshRenderer>();
            ScreenPlacement place = go.AddComponent<ScreenPlacement>();
            place.cam = cam;
            place.screenAlignment = new ScreenAlignment(HorizontalAlignment.left, VerticalAlignment.top);
            place.screenPercentage = new Vector2(0.1f, 0.1f);
            // The anchor (−1, 1) is the mesh's top-left corner, so that corner, not the centre,
            // goes to the aligned point.
            place.anchorPointMeshPercentage = new Vector2(-1, 1);
            ScreenPercentageScale scale = go.AddComponent<ScreenPercentageScale>();
            scale.cam = cam;
            scale.screenPercentage = new Vector2(0.2f, 0.1f);
            scale.xScaleAxis = ScaleAxis.x;
            scale.yScaleAxis = ScaleAxis.y;
            t = go.transform;
        });
        // For 1000 by 500, worldWidth is 20, so the scale x is 0.2·20 = 4 and the scale y is
        // 0.1·10 = 1.
        float worldWidth = 10f * width / height;
        Assert.Equal(0.2f * worldWidth, t.localScale.x, 3);
        Assert.Equal(1f, t.localScale.y, 3);
        Assert.Equal(1f, t.localScale.z, 3);
        // For 1000 by 500: the left edge is −10, a tenth in is −8, and the centre sits half the
        // 4-wide quad further right, at −6. For 500 by 1000 it is −2.5 + 0.5 + 0.5 = −1.5.
        Assert.Equal(-0.5f * worldWidth + 0.1f * worldWidth + 0.1f * worldWidth, t.position.x, 3);
        // The top is 5, a tenth of 10 down is 4, and half the 1-high quad lower is 3.5.
        Assert.Equal(5f - 1f - 0.5f, t.position.y, 3);

        // With the axes swapped, the x factor lands on y and the y factor does not overwrite it.
        ScreenPercentageScale scale = t.GetComponent<ScreenPercentageScale>();
        // Reset so an x scale left from before cannot pass the check by chance.
        t.localScale = Vector3.one;
        scale.xScaleAxis = ScaleAxis.y;
        scale.yScaleAxis = ScaleAxis.x;
        scale.ResizeObject();
        Assert.Equal(0.2f * worldWidth, t.localScale.y, 3);
    }

    [Fact]
    public void ObjectAlignsToTheEdgeOfAnotherRenderer()
    {
        ScreenPlacement place = null;
        EngineHost.Build(() =>
        {
            GameObject frame = new GameObject("Frame");
            frame.transform.position = new Vector3(3, 2, 0);
            // The frame's renderer covers x 1 to 5 and y 1 to 3 around its centre (3, 2).
            frame.transform.localScale = new Vector3(4, 2, 1);
            GameObject badge = new GameObject("Badge");
            badge.AddComponent<MeshRenderer>();
            place = badge.AddComponent<ScreenPlacement>();
            place.alignmentRenderer = frame.AddComponent<MeshRenderer>();
            place.screenAlignment = new ScreenAlignment(HorizontalAlignment.right, VerticalAlignment.center);
            place.anchorPointMeshPercentage = new Vector2(1, 0);
        });
        // With anchor (1, 0), the badge's right edge (half of its 1-wide mesh) meets the frame's
        // right edge at 5, so its centre is at 4.5; its height centre meets the frame's centre, 2.
        Assert.Equal(new Vector3(4.5f, 2, 0), place.transform.position);

        place.screenAlignment = new ScreenAlignment(HorizontalAlignment.left, VerticalAlignment.bottom);
        place.PlaceOnScreen();
        // Left and bottom: the badge's right edge meets x 1, giving 0.5, and its centre meets the
        // bottom, y 1.
        Assert.Equal(new Vector3(0.5f, 1, 0), place.transform.position);

        // An axis left at none keeps its height; only x goes to the frame's right edge.
        place.screenAlignment = new ScreenAlignment(HorizontalAlignment.right, VerticalAlignment.none);
        place.PlaceOnScreen();
        Assert.Equal(new Vector3(4.5f, 1, 0), place.transform.position);
    }

    static float Alpha(Component c)
    {
        return c.GetComponent<Renderer>().material.color.a;
    }

    [Fact]
    public void ScreenTransitionFadesInOutAndFlashes()
    {
        ScreenTransition fader = null;
        EngineHost.Build(() =>
        {
            GameObject go = new GameObject("Fader");
            go.AddComponent<MeshRenderer>();
            go.AddComponent<MaterialColorTransition>();
            fader = go.AddComponent<ScreenTransition>();
        });
        // The component registers itself as the shared instance, and the fade starts fully clear.
        Assert.Same(fader, ScreenTransition.inst);
        Assert.Equal(0f, Alpha(fader));

        fader.FadeIn(0.5f);
        EngineHost.StepSeconds(0.25f);
        // A quarter second into a 0.5 s fade, alpha is about half.
        Assert.InRange(Alpha(fader), 0.4f, 0.6f);
        EngineHost.StepSeconds(0.3f);
        Assert.Equal(1f, Alpha(fader));

        // The time given last is kept for the next fade.
        fader.FadeOut();
        EngineHost.StepSeconds(0.55f);
        Assert.Equal(0f, Alpha(fader));

        // Flash jumps to opaque within the call, then clears over the kept 0.5 s.
        fader.Flash();
        Assert.Equal(1f, Alpha(fader));
        EngineHost.StepSeconds(0.55f);
        Assert.Equal(0f, Alpha(fader));
    }
}
