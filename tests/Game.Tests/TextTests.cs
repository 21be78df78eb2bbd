/*
 * Engine-level tests of the text widgets, each building a small object tree inside
 * EngineHost.Build and then stepping frames. They cover a text box stacking its texts and setting
 * scroller limits, a dialogue typing characters over time, a popup queue with its backdrop, a
 * keyboard-backed input field, and two text tables read from a text asset and from PlayerPrefs.
 * The Text helper gives each SpriteText an object that already has a MeshRenderer.
 */
using UnityEngine;
using Xunit;

public class TextTests : EngineTest
{
    /// <summary>
    /// Builds a named object under parent (null leaves it at the scene root), adds the MeshRenderer
    /// before the SpriteText and sets the text.
    /// </summary>
    static SpriteText Text(string name, Transform parent, string text)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.AddComponent<MeshRenderer>();
        SpriteText spriteText = go.AddComponent<SpriteText>();
        spriteText.text = text;
        return spriteText;
    }

    [Fact]
    public void TextBoxStacksItsTextsAndSetsTheScrollLimits()
    {
        TextBox box = null;
        EngineHost.Build(() =>
        {
            Scroller scroller = new GameObject("Scroller").AddComponent<Scroller>();
            scroller.scrollDirection = ScrollDirection.vertical;
            scroller.anchor = new GameObject("Anchor").transform;
            scroller.anchor.parent = scroller.transform;
            box = scroller.gameObject.AddComponent<TextBox>();
            box.scroller = scroller;
            box.spaceBetweenTexts = 0.5f;
            box.bufferAtEnd = 1f;
            box.spriteTexts = new SpriteText[3];
            for (int i = 0; i < 3; i++)
            {
                box.spriteTexts[i] = Text("Text" + i, scroller.anchor, "line " + i);
            }
            // Doubling text 1's y scale makes it twice as tall, which the positions and limits
            // below depend on.
            box.spriteTexts[1].transform.localScale = new Vector3(1, 2, 1);
        });
        // Layout is read only after four frames have run.
        EngineHost.Step(4);
        // Worked: text 0 spans 0 to -1, a 0.5 gap puts text 1's top at -1.5, its height of 2 ends
        // it at -3.5, and another gap puts text 2 at -4.
        Assert.Equal(-1.5f, box.spriteTexts[1].transform.position.y, 3);
        Assert.Equal(-4f, box.spriteTexts[2].transform.position.y, 3);
        // Heights 1 + 2 + 1, two gaps of 0.5 and 1 to spare.
        Assert.Equal(new Vector2(0, 6), box.scroller.GetScrollLimits());
        Assert.Equal(ScrollerState.awaitingInput, box.scroller.GetState());

        // With scrolling disallowed a text change leaves the scroller idle; allowing it again
        // returns it to awaitingInput without a step.
        box.AllowScroll(false);
        box.ChangeText("changed");
        EngineHost.Step(4);
        Assert.Equal("changed", box.spriteTexts[0].Text);
        Assert.Equal(ScrollerState.idle, box.scroller.GetState());
        box.AllowScroll(true);
        Assert.Equal(ScrollerState.awaitingInput, box.scroller.GetState());

        // Text shorter than the box: nothing to scroll.
        box.bufferAtEnd = -10f;
        box.ChangeText("short");
        EngineHost.Step(4);
        Assert.Equal(Vector2.zero, box.scroller.GetScrollLimits());
        Assert.Equal(ScrollerState.idle, box.scroller.GetState());
    }

    [Fact]
    public void DialogueTypesItsTextOneCharacterAtATime()
    {
        TextDialogue dialogue = null;
        EngineHost.Build(() =>
        {
            SpriteText text = Text("Dialogue", null, "Hi there");
            dialogue = text.gameObject.AddComponent<TextDialogue>();
            dialogue.spriteText = text;
            // At 0.05 s a character, 0.1 s shows about two characters; the range of 2 to 4 allows
            // for frame timing.
            dialogue.charFrequency = 0.05f;
            dialogue.atStart = true;
        });
        EngineHost.StepSeconds(0.1f);
        Assert.InRange(dialogue.spriteText.Text.Length, 2, 4);
        // xUnit's StartsWith takes the expected start first, so this checks that the shown text is
        // a prefix of the full line.
        Assert.StartsWith(dialogue.spriteText.Text, "Hi there");
        Assert.False(dialogue.GetDialogueComplete());
        // The eight characters need 0.4 s at this rate, so another 0.5 s completes the line.
        EngineHost.StepSeconds(0.5f);
        Assert.Equal("Hi there", dialogue.spriteText.Text);
        Assert.True(dialogue.GetDialogueComplete());

        // After hiding, ChangeText makes the renderer visible again and shows the first character
        // at once.
        dialogue.HideText();
        dialogue.ChangeText("Bye now");
        Assert.True(dialogue.spriteText.GetComponent<Renderer>().enabled);
        Assert.Equal("B", dialogue.spriteText.Text);
        // The whole line appears within 0.2 s, less than the 0.3 s the remaining six characters
        // would take to type.
        dialogue.ForceDialogueComplete();
        EngineHost.StepSeconds(0.2f);
        Assert.Equal("Bye now", dialogue.spriteText.Text);
    }

    [Fact]
    public void TimedPopupsQueueAndTheBackdropFollows()
    {
        GUIPopup popup = null;
        MenuBackdrop backdrop = null;
        CurveAnimationPosition slide = null;
        EngineHost.Build(() =>
        {
            GameObject go = new GameObject("Popup");
            slide = go.AddComponent<CurveAnimationPosition>();
            // The slide moves from y 0 to y 10 over 0.5 s.
            slide.keyframes = new KeyframesVector3(new[] { new KeyframeVector3(Vector3.zero, 0), new KeyframeVector3(new Vector3(0, 10, 0), 0.5f) });
            popup = go.AddComponent<GUIPopup>();
            popup.curveAnimationTransform = slide;
            popup.spriteText = Text("Label", go.transform, "");
            GameObject back = new GameObject("Backdrop");
            back.AddComponent<MeshRenderer>();
            back.AddComponent<BoxCollider>();
            back.AddComponent<MaterialColorTransition>().transitionTime = 0.25f;
            backdrop = back.AddComponent<MenuBackdrop>();
            popup.backdrop = backdrop;
        });
        slide.CreateAnimationCurve();
        popup.InstantHide();
        Assert.True(popup.GetIsHidden());

        // Both messages are queued at once; B is not shown until A's turn is over.
        popup.DisplayTimed("A", 1f);
        popup.DisplayTimed("B", 1f);
        // At 0.6 s A is showing at y 0, and the backdrop has its collider on and full alpha.
        EngineHost.StepSeconds(0.6f);
        Assert.Equal("A", popup.spriteText.Text);
        Assert.Equal(0f, popup.transform.position.y, 3);
        Assert.True(backdrop.GetComponent<Collider>().enabled);
        Assert.Equal(1f, backdrop.GetComponent<Renderer>().material.color.a, 3);

        // B waits until A has shown for a second and slid away.
        EngineHost.StepSeconds(0.8f);
        Assert.Equal("A", popup.spriteText.Text);
        // By 2.2 s B has taken A's place, back at y 0.
        EngineHost.StepSeconds(0.8f);
        Assert.Equal("B", popup.spriteText.Text);
        Assert.Equal(0f, popup.transform.position.y, 3);
        // By 3.3 s B has had its second and slid away, and the backdrop has faded to 0 with its
        // collider off.
        EngineHost.StepSeconds(1.1f);
        Assert.True(popup.GetIsHidden());
        Assert.False(backdrop.GetComponent<Collider>().enabled);
        Assert.Equal(0f, backdrop.GetComponent<Renderer>().material.color.a, 3);

        // Shown instantly, the backdrop is there at once, at full alpha.
        popup.InstantDisplay();
        Assert.True(backdrop.GetComponent<Collider>().enabled);
        Assert.Equal(1f, backdrop.GetComponent<Renderer>().material.color.a, 3);
    }

    [Fact]
    public void InputFieldTakesTheKeyboardText()
    {
        TextInputField field = null;
        EngineHost.Build(() =>
        {
            SpriteText text = Text("Name", null, "");
            field = text.gameObject.AddComponent<TextInputField>();
            field.inputSpriteText = text;
        });
        // Records the string ClosedKeyboardEvent passes when the keyboard closes.
        string closedWith = null;
        field.ClosedKeyboardEvent += s => closedWith = s;
        field.Display();
        Assert.True(field.IsDisplayingKeyboard());
        // Typing is simulated by setting the host keyboard's text; the field reads it on the next
        // step.
        EngineHost.Keyboard.text = "Bob";
        EngineHost.Step();
        Assert.Equal("Bob", field.GetInputString());

        EngineHost.CloseKeyboard();
        EngineHost.Step();
        Assert.Equal("Bob", closedWith);
        Assert.False(field.enabled);
        Assert.False(field.IsDisplayingKeyboard());

        // With the keyboard locked, Display opens no new keyboard, so the host keeps the same
        // keyboard instance.
        TouchScreenKeyboard old = EngineHost.Keyboard;
        field.LockKeyboard(true);
        field.Display();
        Assert.Same(old, EngineHost.Keyboard);
    }

    [Fact]
    public void TextInfoReadsAndWritesItsRows()
    {
        // Rows are separated by '|' and columns by '~'; the spaces around "Bob ~ 10" are gone when
        // the table is written back.
        PlayerPrefs.SetString("roster", "Bob ~ 10|Ann~20");
        ImportTextInfo names = null;
        EntitiesInfo roster = null;
        EngineHost.Build(() =>
        {
            names = new GameObject("Names").AddComponent<ImportTextInfo>();
            // The asset's entries are split on '|' and trimmed; writing stores them joined with no
            // spaces under the "names" key.
            names.textAsset = new TextAsset(" alpha | beta|gamma ");
            names.playerPrefName = "names";
            roster = new GameObject("Roster").AddComponent<EntitiesInfo>();
            roster.playerPrefName = "roster";
        });
        Assert.Equal(new[] { "alpha", "beta", "gamma" }, names.textStrings);
        names.UpdateValue(1, "delta");
        Assert.Equal("alpha|delta|gamma", PlayerPrefs.GetString("names"));

        Assert.Equal(2, roster.GetTotalEntities());
        Assert.Equal("10", roster.GetValue(0, 1));
        Assert.True(roster.ColumnContains(0, "Ann"));
        // Updating row 0, column 1 rewrites the whole table under "roster", keeping the other row
        // as it was.
        roster.UpdateValue(0, 1, "15", true);
        Assert.Equal("Bob~15|Ann~20", PlayerPrefs.GetString("roster"));
    }
}
