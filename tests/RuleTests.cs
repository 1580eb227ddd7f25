/*
 * Checks the rules beneath the features through the Game helpers: score ranking, saved values,
 * fruit placement, turn filtering, and what a pause, the settings panel and a revive keep or
 * reset.
 */
using System;
using System.Linq;
using MyPublic;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that the features rest on.</summary>
public class RuleTests
{
    [Theory]
    [InlineData(350, new[] { 500, 400, 350, 300, 200 })]
    [InlineData(400, new[] { 500, 400, 400, 300, 200 })]
    [InlineData(50, new[] { 500, 400, 300, 200, 100 })]
    public void ScoreGoesIntoTheTopFiveBelowEqualEntries(int score, int[] table)
    {
        // The new score goes below any equal entry and the fifth drops out: 400 lands third, after
        // the saved 400, and 50 ranks below 100, leaving the table as it was.
        Launch(("NO1", 500), ("NO2", 400), ("NO3", 300), ("NO4", 200), ("NO5", 100));
        Play(1);
        PublicValue.text_score = score;
        Host.Key(KeyCode.Escape);
        Assert.Equal(table, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("NO" + i)));
    }

    [Fact]
    public void SavedBestScoreSurvivesALaunchWithSavedProgress()
    {
        Launch(("score_best", 2000), ("lock_level", 4));
        Play(1);
        Feed(Plain);
        Assert.Equal((2000, 4), (PlayerPrefs.GetInt("score_best"), PublicValue.lock_level));
    }

    [Fact]
    public void FruitKeepsTwoCellsFromTheSnakeAndOffTheObstacles()
    {
        Launch(("lock_level", 10));
        Play(9);
        Moves(2);
        Transform snake = GameObject.Find("SnackRoot").transform, foods = GameObject.Find("FoodRoot").transform;
        var blocks = Enumerable.Range(0, PublicValue.block_level9.Length / 2).Select(i => (PublicValue.block_level9[i, 0], PublicValue.block_level9[i, 1])).ToList();
        for (int n = 0; n < 300; n++)
        {
            FoodCreator.Instance.CreateFood();
            var (x, y) = Cell(foods.GetChild(foods.childCount - 1));
            Assert.DoesNotContain((x, y), blocks);
            // Each placement must be more than two cells away on x or on y from every part of the
            // snake, and never on an obstacle cell.
            for (int i = 0; i < snake.childCount; i++)
                Assert.True(Math.Abs(Cell(snake.GetChild(i)).x - x) > 2 || Math.Abs(Cell(snake.GetChild(i)).y - y) > 2);
        }
    }

    [Fact]
    public void TurnStraightBackIsIgnoredAndTheOppositeEffectMirrors()
    {
        Launch();
        Play(1);
        // Turning down while heading up is ignored, so the head goes on to (0, 2); after the
        // Opposite fruit, eaten at (0, 3), a left turn goes right, to (1, 3).
        Host.Tap(0, -800);
        Moves(1);
        Assert.Equal((0, 2), Cell(Head));
        Feed(Opposite);
        Host.Tap(-200, -690);
        Moves(1);
        Assert.Equal((1, 3), Cell(Head));
    }

    [Fact]
    public void WhilePausedOtherInputIsDropped()
    {
        Launch();
        Play(1);
        Host.Tap(0, 0);
        // The left tap while paused is dropped, so after resuming the head keeps heading up.
        Host.Tap(-200, -690);
        Host.Tap(0, 0);
        Moves(1);
        Assert.Equal((0, 2), Cell(Head));
    }

    [Fact]
    public void SettingsContinueRestoresTheSpeedItFound()
    {
        Launch();
        Play(1);
        Feed(Quick);
        Host.Tap(-400, 800);
        Host.Tap(-150, -150);
        Assert.Equal(0.6f, Time.timeScale);
    }

    [Fact]
    public void ReviveShowsAnAdAndKeepsTheScoreWhileProgressStartsAgain()
    {
        Launch(("lock_level", 4));
        Play(3);
        Feed(Plain);
        Host.Tap(-200, -690);
        Moves(4);
        Host.Tap(-150, -120);
        Assert.Contains("ad: ShowAd", Log.ToString());
        // A revive keeps the score of 50 but resets progress and brings the snake back to one body
        // segment.
        Assert.Equal(("level1", "50", "0/30", 1), (Scene, Area("分数"), Area("进度"), BodyLength));
    }
}
