/*
 * Drives ButtonUIManager with a simulated mouse over buttons seen by one camera. The tests check
 * how often each press type invokes its target's method, how repeat buttons fire while held, that
 * a release counts only over the button that was pressed, and that the example buttons start and
 * stop the cube. Manager must run before Pointer, because Pointer projects through the camera that
 * Manager stores in cam.
 */
using UnityEngine;
using Xunit;

public class ButtonTests : EngineTest
{
    public class PressCounter : MonoBehaviour
    {
        public int presses;

        /// <summary>
        /// Private and never called directly here; the tests expect the button named Count to reach
        /// it on its target.
        /// </summary>
        void CountPressed()
        {
            presses++;
        }
    }

    Camera cam;

    // A camera looking down +z at buttons on layer 5, watched by a ButtonUIManager.
    void Manager()
    {
        EngineHost.SetScreen(800, 480);
        GameObject camObj = new GameObject("Camera");
        camObj.transform.position = new Vector3(0, 0, -10);
        cam = camObj.AddComponent<Camera>();
        ButtonUIManager manager = new GameObject("Input").AddComponent<ButtonUIManager>();
        manager.cameras = new[] { cam };
        // 1 << 5 is 32, the bit for layer 5, the layer that Button puts every button on.
        manager.cullingMask = 1 << 5;
    }

    static ButtonUI Button(string name, Vector3 position, MonoBehaviour target)
    {
        GameObject go = new GameObject(name);
        go.layer = 5;
        go.transform.position = position;
        // The box is 2 wide, so a button at the origin spans x -1 to 1, and points at x 3 or y 3
        // miss it.
        go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
        go.AddComponent<MeshRenderer>();
        ButtonUI button = go.AddComponent<ButtonUI>();
        // The tests expect index 1 to show while the button is held and index 0 otherwise.
        button.materialStates = new[] { new Material(), new Material() };
        button.scriptWithMethodToInvoke = target;
        return button;
    }

    void Pointer(Vector3 world, bool held)
    {
        // The world point is turned into a screen point through the same camera that the manager
        // raycasts from.
        EngineHost.SetMouse(cam.WorldToScreenPoint(world), held);
        // Invoke(method, 0) runs in the next frame.
        EngineHost.Step(2);
    }

    [Theory]
    [InlineData(ButtonPressType.onRelease, 0, 1, 2, false)]
    [InlineData(ButtonPressType.onPress, 1, 1, 2, false)]
    [InlineData(ButtonPressType.both, 1, 1, 2, false)]
    [InlineData(ButtonPressType.toggle, 1, 1, 2, false)]
    [InlineData(ButtonPressType.tab, 1, 1, 1, true)]
    public void EachPressTypeInvokesItsMethod(ButtonPressType type, int afterPress, int afterRelease, int afterSecondClick, bool activeAtEnd)
    {
        PressCounter counter = null;
        ButtonUI button = null;
        EngineHost.Build(() =>
        {
            Manager();
            counter = new GameObject("Counter").AddComponent<PressCounter>();
            button = Button("Count", Vector3.zero, counter);
            button.buttonPressType = type;
        });
        Pointer(Vector3.zero, true);
        Assert.Equal(afterPress, counter.presses);
        // onPress buttons skip the check for the pressed material.
        if (type != ButtonPressType.onPress)
        {
            Assert.Same(button.materialStates[1], button.GetComponent<Renderer>().sharedMaterial);
        }
        Pointer(Vector3.zero, false);
        Assert.Equal(afterRelease, counter.presses);
        Pointer(Vector3.zero, true);
        Pointer(Vector3.zero, false);
        Assert.Equal(afterSecondClick, counter.presses);
        Assert.Equal(activeAtEnd, button.GetButtonActive());
    }

    [Fact]
    public void RepeatButtonCallsWhileHeld()
    {
        PressCounter counter = null;
        EngineHost.Build(() =>
        {
            Manager();
            counter = new GameObject("Counter").AddComponent<PressCounter>();
            ButtonUI button = Button("Count", Vector3.zero, counter);
            button.buttonPressType = ButtonPressType.repeat;
            button.repeatFrequency = 0.1f;
        });
        Pointer(Vector3.zero, true);
        Assert.Equal(1, counter.presses);
        EngineHost.StepSeconds(0.25f);
        // The test expects no repeat within the first 0.25 seconds of holding.
        Assert.Equal(1, counter.presses);
        EngineHost.StepSeconds(0.3f);
        // By 0.55 seconds two more calls have come, at the 0.1-second frequency.
        Assert.Equal(3, counter.presses);
        Pointer(Vector3.zero, false);
        EngineHost.StepSeconds(0.5f);
        // Releasing stops the repeats.
        Assert.Equal(3, counter.presses);
    }

    [Fact]
    public void ReleaseCountsOnlyOverThePressedButton()
    {
        PressCounter counter = null;
        ButtonUI button = null;
        Vector3 away = new Vector3(3, 0, 0);
        EngineHost.Build(() =>
        {
            Manager();
            counter = new GameObject("Counter").AddComponent<PressCounter>();
            button = Button("Count", Vector3.zero, counter);
            Button("Other", away, counter);
        });
        Pointer(Vector3.zero, true);
        Pointer(away, true);
        // Dragging off the pressed button restores its normal material.
        Assert.Same(button.materialStates[0], button.GetComponent<Renderer>().sharedMaterial);
        Pointer(away, false);
        // Releasing over another button counts for neither button.
        Assert.Equal(0, counter.presses);

        // Sliding back onto the pressed button before letting go still counts.
        Pointer(Vector3.zero, true);
        // (0, 3, 0) lies off both buttons.
        Pointer(new Vector3(0, 3, 0), true);
        Pointer(Vector3.zero, true);
        Pointer(Vector3.zero, false);
        Assert.Equal(1, counter.presses);

        // A disabled button ignores a full click.
        button.EnableButton(false);
        Pointer(Vector3.zero, true);
        Pointer(Vector3.zero, false);
        Assert.Equal(1, counter.presses);
    }

    [Fact]
    public void ExampleButtonsStartAndStopTheCube()
    {
        RotateAround cube = null;
        EngineHost.Build(() =>
        {
            Manager();
            cube = new GameObject("Cube").AddComponent<RotateAround>();
            cube.transform.position = new Vector3(0, 3, 0);
            ButtonManagerExample example = new GameObject("Buttons").AddComponent<ButtonManagerExample>();
            example.cubeRotateAround = cube;
            Button("PlayButton", new Vector3(-3, 0, 0), example);
            Button("PauseButton", new Vector3(3, 0, 0), example);
        });
        Pointer(new Vector3(-3, 0, 0), true);
        Pointer(new Vector3(-3, 0, 0), false);
        EngineHost.StepSeconds(0.5f);
        // Half a second of turning should give a yaw between 40 and 50 degrees, about 90 degrees
        // per second.
        Assert.InRange(cube.transform.eulerAngles.y, 40f, 50f);

        Pointer(new Vector3(3, 0, 0), true);
        Pointer(new Vector3(3, 0, 0), false);
        float stopped = cube.transform.eulerAngles.y;
        EngineHost.StepSeconds(0.5f);
        // After Pause the yaw stays where it stopped.
        Assert.Equal(stopped, cube.transform.eulerAngles.y);
        // The cube turns in place, so its position never changes.
        Assert.Equal(new Vector3(0, 3, 0), cube.transform.position);
    }
}
