using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBits;

public class HudTests : GameSceneTest
{
    [Fact]
    public void HudShowsTheDistanceShieldsAndHintArrow()
    {
        Scene();
        HudManager hud = HudManager.Instance;
        Text score = Get<GameObject>(hud, "ScoreUIFieldObj").GetComponent<Text>();
        Text shield = Get<GameObject>(hud, "ShieldFieldObj").GetComponent<Text>();
        Assert.Equal("0", score.text);
        Assert.Equal("Shield: 3", shield.text);

        // The score counts up behind the distance.
        Assert.True(RunUntil(() => GameStatistics.currentDistance > 20, 10));
        EngineHost.Step();
        Assert.InRange(int.Parse(score.text), GameStatistics.currentDistance - 1.5f, GameStatistics.currentDistance);
        // A new run starts from zero at once.
        game.State.TriggerGameOver();
        EngineHost.Step();
        Assert.Equal("0", score.text);

        // A crash shows the count left, and a shield reset the restored count.
        int crashes = 0;
        game.Demon.Crashed += () => crashes++;
        Assert.True(RunUntil(() => crashes == 1, 10));
        Assert.Equal("Shield 2", shield.text);
        game.Shields.ResetShield();
        Assert.Equal(3, game.Shields.Shield);
        Assert.Equal("Shield 3", shield.text);

        // A hint arrow turns to the move after a short wait, shows, then fades.
        GameObject arrow = Get<GameObject>(hud, "ArrowObject");
        Image image = arrow.GetComponent<Image>();
        Assert.Equal(0f, image.color.a);
        hud.Arrow.UpdateHUD(new Vector2(1, 0));
        EngineHost.StepSeconds(1.4f);
        Assert.True(image.color.a < 0.01f);
        EngineHost.StepSeconds(0.5f);
        Assert.Equal(90, Mathf.RoundToInt(arrow.transform.eulerAngles.z));
        Assert.True(image.color.a > 0.8f);
        EngineHost.StepSeconds(2.5f);
        Assert.True(image.color.a < 0.2f);
    }
}
