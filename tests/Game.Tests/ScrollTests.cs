using UnityEngine;
using Xunit;

public class ScrollTests : EngineTest
{
    Scroller scroller;
    Transform bar;

    // A horizontal scroller over nodes 0, 4 and 8 that only the right half of the 800x480
    // screen drives, with a scroll bar that shows while it scrolls.
    void Scene()
    {
        EngineHost.SetScreen(800, 480);
        EngineHost.Build(() =>
        {
            GameObject input = new GameObject("Input");
            input.AddComponent<TouchDistance>();
            input.AddComponent<TouchAcceleration>();

            GameObject list = new GameObject("List");
            list.AddComponent<TouchArea>().touchArea = new Rect(0.5f, 0f, 0.5f, 1f);
            scroller = list.AddComponent<Scroller>();
            scroller.runAtStart = true;
            scroller.anchor = new GameObject("Anchor").transform;
            scroller.anchor.parent = list.transform;
            scroller.nodes = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                scroller.nodes[i] = new GameObject("Node" + i).transform;
                scroller.nodes[i].parent = scroller.anchor;
                scroller.nodes[i].localPosition = new Vector3(4 * i, 0, 0);
            }

            GameObject barRoot = new GameObject("ScrollBar");
            bar = new GameObject("Bar").transform;
            bar.parent = barRoot.transform;
            bar.gameObject.AddComponent<MeshRenderer>();
            bar.gameObject.AddComponent<MaterialColorTransition>().transitionTime = 0.2f;
            barRoot.AddComponent<MaterialColorTransitionGroup>();
            ScrollBar scrollBar = barRoot.AddComponent<ScrollBar>();
            scrollBar.scrollBarTransform = bar;
            scrollBar.scrollLimits = new Vector2(0, 4);
            scrollBar.scroller = scroller;
            scrollBar.onlyShowWhenScrollerActive = true;
        });
        EngineHost.Step();
    }

    // A finger put down at fromX, drawn to toX over five frames, held there `hold` seconds.
    static void Press(float fromX, float toX, float hold)
    {
        EngineHost.SetMouse(new Vector3(fromX, 240, 0), true);
        EngineHost.Step();
        for (int i = 1; i <= 5; i++)
        {
            EngineHost.SetMouse(new Vector3(fromX + (toX - fromX) * i / 5, 240, 0), true);
            EngineHost.Step();
        }
        EngineHost.StepSeconds(hold);
    }

    static void Lift()
    {
        EngineHost.SetMouse(Input.mousePosition, false);
        EngineHost.Step();
    }

    float Alpha()
    {
        return bar.GetComponent<Renderer>().material.color.a;
    }

    [Fact]
    public void DragInsideTheAreaScrollsAndTheBarFollows()
    {
        Scene();
        Assert.Equal(0f, Alpha());

        Press(700, 600, 0.5f);
        Assert.Equal(ScrollerState.userScrolling, scroller.GetState());
        Assert.Equal(-2f, scroller.anchor.localPosition.x, 3);
        Assert.Equal(1f, bar.localPosition.x, 3);
        Assert.Equal(1f, Alpha(), 3);

        // Held still before lifting: no glide, the anchor stays where it was left.
        Lift();
        EngineHost.StepSeconds(0.5f);
        Assert.Equal(ScrollerState.awaitingInput, scroller.GetState());
        Assert.Equal(-2f, scroller.anchor.localPosition.x, 3);
        Assert.Equal(0f, Alpha(), 3);

        Press(300, 100, 0.2f);
        Lift();
        Assert.Equal(-2f, scroller.anchor.localPosition.x, 3);
        Assert.Equal(ScrollerState.awaitingInput, scroller.GetState());

        // Snapped to the last node, that node is centred and takes a button touch; the first does not.
        scroller.SnapToNode(2);
        Assert.Equal(-8f, scroller.anchor.localPosition.x, 3);
        Assert.True(scroller.IsValidButtonTouch(2));
        Assert.False(scroller.IsValidButtonTouch(0));
    }

    [Fact]
    public void FlingGlidesAndBoundsPullTheAnchorBack()
    {
        Scene();
        Press(700, 500, 0f);
        Lift();
        Assert.Equal(ScrollerState.afterTouch, scroller.GetState());
        EngineHost.Step(3);
        Assert.True(scroller.anchor.localPosition.x < -4.5f);
        EngineHost.StepSeconds(3f);
        Assert.Equal(-8f, scroller.anchor.localPosition.x, 3);
        Assert.Equal(1f, scroller.GetScrollerPercentage(), 3);

        // Stopped after the fling, with no node beyond it: it stays on the last node.
        scroller.StopScroller();
        EngineHost.StepSeconds(1f);
        Assert.Equal(-8f, scroller.anchor.localPosition.x, 3);
        scroller.StartScroller();

        // Dragged past the first node and let go: back to the limit at 0.
        Press(500, 750, 0.5f);
        Assert.Equal(-3f, scroller.anchor.localPosition.x, 3);
        Lift();
        Press(500, 800, 0.5f);
        Lift();
        EngineHost.StepSeconds(2f);
        Assert.Equal(0f, scroller.anchor.localPosition.x, 3);
        Assert.Equal(ScrollerState.awaitingInput, scroller.GetState());

        // On the unscaled clock, a fling let go as the game pauses glides, slows and comes to rest
        // short of the end; pulled past the first node while paused, it goes back to it.
        EngineHost.Build(() => new GameObject("Clock").AddComponent<TimescaleIndependent>());
        scroller.isTimescaleIndependent = true;
        Press(700, 650, 0f);
        Time.timeScale = 0f;
        Lift();
        EngineHost.StepSeconds(3f);
        Assert.Equal(ScrollerState.awaitingInput, scroller.GetState());
        Assert.InRange(scroller.anchor.localPosition.x, -7f, -3f);
        Press(500, 800, 0.5f);
        Lift();
        EngineHost.StepSeconds(2f);
        Assert.Equal(0f, scroller.anchor.localPosition.x, 3);
        Assert.Equal(ScrollerState.awaitingInput, scroller.GetState());
    }

    [Fact]
    public void ElementsFadeOutsideTheirBoundaries()
    {
        Scene();
        GameObject[] elements = new GameObject[3];
        EngineHost.Build(() =>
        {
            float[] xs = { -2f, 0f, 2.5f };
            for (int i = 0; i < 3; i++)
            {
                elements[i] = new GameObject("Element" + i);
                elements[i].transform.localPosition = new Vector3(xs[i], 0, 0);
                elements[i].AddComponent<MeshRenderer>();
                elements[i].AddComponent<MaterialColorTransition>();
                elements[i].AddComponent<MaterialColorTransitionGroup>();
            }
            FadeScrollerElements fade = new GameObject("Fade").AddComponent<FadeScrollerElements>();
            fade.scroller = scroller;
            fade.elements = elements;
            fade.fadeBoundaries = new Vector2(-1, 1);
            fade.totalFadeDistance = 2;
        });
        EngineHost.Step();
        float[] alphas = System.Array.ConvertAll(elements, e => e.GetComponent<Renderer>().material.color.a);
        Assert.Equal(new[] { 0.5f, 1f, 0.25f }, alphas);

        elements[0].transform.localPosition = Vector3.zero;
        EngineHost.Step();
        Assert.Equal(1f, elements[0].GetComponent<Renderer>().material.color.a);

        // Scrolled 2 units left, the elements fade by where the list has moved them.
        Press(700, 600, 0.2f);
        Assert.Equal(0.5f, elements[1].GetComponent<Renderer>().material.color.a, 3);
        Assert.Equal(1f, elements[2].GetComponent<Renderer>().material.color.a, 3);
    }
}
