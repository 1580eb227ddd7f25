/*
 * Each test launches the game through Game as a fresh install with the given saved values, drives
 * it with taps at screen points, key presses and frames of time, and reads the result from scene
 * objects by path, PublicValue, PlayerPrefs and the captured console log. In these tests 0.4 is
 * the time scale of normal play, and cells are counted on Game.Cell's 53-unit grid.
 */
using System.Linq;
using ByteDance.Union;
using MyPublic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test a feature of the game, played from the start screen.</summary>
public class FeatureTests
{
    static Sprite Sprite(string path) => GameObject.Find(path).GetComponent<Image>().sprite;

    [Fact]
    public void StartScreenAnswersAfterTheAdSdkAndKeepsOneMusic()
    {
        Launch(("lock_level", 5), ("score_best", 2000));
        // Before the ad SDK has been initialised the start button does nothing, though the music
        // already plays.
        Host.Tap(0, 100);
        Assert.Equal("start", Scene);
        Assert.True(PublicValue.MusicAudioSource.isPlaying);
        Host.Wait(0.2f);
        Assert.Contains("ad: InitAd", Log.ToString());
        // A leftover score must be cleared on entering the picker, while the saved unlock level
        // and best score are read in.
        PublicValue.text_score = 70;
        Host.Tap(0, 100);
        Assert.Equal(("select_level", 1, 0, 5, 2000), (Scene, PublicValue.level, PublicValue.text_score, PublicValue.lock_level, PublicValue.score_best));
        Host.Tap(-250, -600);
        Assert.Equal("start", Scene);
        // Coming back to the start scene must not add a second music or sound camera among its
        // roots.
        Assert.Single(Roots("MusicCamera"));
        Assert.Single(Roots("SoundCamera"));
    }

    static GameObject[] Roots(string name) =>
        UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name == name).ToArray();

    [Fact]
    public void HighScoresListTheTopFiveAndClose()
    {
        Launch(("NO1", 500), ("NO2", 300));
        Host.Tap(0, -100);
        // Unsaved ranks show 0, as GetInt gives 0 for a missing key.
        Assert.Equal("    \nNO1  500\nNO2  300\nNO3  0\nNO4  0\nNO5  0\n", Text("Canvas/Background/Content"));
        Assert.Equal("返回", Text("Canvas/Background/Sure/Text"));
        Host.Tap(0, -120);
        Assert.Null(GameObject.Find("Canvas/Background"));
    }

    [Fact]
    public void MoreGamesOpensTheDevelopersPage()
    {
        Launch();
        Host.Tap(0, -300);
        Assert.Contains("OpenURL https://moregames.example/developer", Log.ToString());
    }

    [Fact]
    public void BackKeyQuitsGoesToStartOrSavesTheScore()
    {
        Launch();
        Picker();
        // Escape leads back one screen: from the picker to start, from play to start with the
        // score saved, and from start it quits.
        Host.Key(KeyCode.Escape);
        Assert.Equal("start", Scene);
        Assert.False(Host.quit);
        Play(1);
        PublicValue.text_score = 150;
        Host.Key(KeyCode.Escape);
        Assert.Equal(("start", 150), (Scene, PlayerPrefs.GetInt("NO1")));
        Host.Key(KeyCode.Escape);
        Assert.True(Host.quit);
    }

    [Fact]
    public void LevelPickerOpensTheUnlockedLevelsOnly()
    {
        Launch(("lock_level", 4));
        Picker();
        // lock_level is the first locked level: with 4, levels 1 to 3 are open.
        Assert.Equal(("unlock", "<color=#000000>3</color>"), (Sprite("Canvas/ControlPanel/3").name, Text("Canvas/ControlPanel/3/Text")));
        Assert.Equal(("lock", "<color=#A8A8A8>4</color>"), (Sprite("Canvas/ControlPanel/4").name, Text("Canvas/ControlPanel/4/Text")));
        // Play lays level n at x = (n-1)%3*250-250, y = 300-(n-1)/3*250, so (-250, 50) is level 4,
        // whose tap does nothing, and (250, 300) is level 3; every level plays in the scene named
        // level1.
        Host.Tap(-250, 50);
        Assert.Equal("select_level", Scene);
        Host.Tap(250, 300);
        Assert.Equal(("level1", 3, "3"), (Scene, PublicValue.level, Area("关卡")));
    }

    [Fact]
    public void AdUnlocksLevelsTwoAndThreeOnce()
    {
        Launch();
        Picker();
        Assert.Equal("lock", Sprite("Canvas/ControlPanel/2").name);
        Host.Tap(250, -600);
        Host.Tap(250, -600);
        // Splitting on the marker gives one more piece than there are matches, so this counts the
        // ads shown.
        Assert.Equal(1, Log.ToString().Split("ad: ShowAd").Length - 1);
        Assert.Equal((4, "unlock", "lock"), (PlayerPrefs.GetInt("lock_level"), Sprite("Canvas/ControlPanel/3").name, Sprite("Canvas/ControlPanel/4").name));
    }

    [Fact]
    public void PlayShowsTheLevelAndItsObstaclesAndTurnsTheSnake()
    {
        Launch(("lock_level", 4));
        Play(3);
        Assert.Equal(("0", "0/30", "3"), (Area("分数"), Area("进度"), Area("关卡")));
        // block_level3 is an n-by-2 table of cells, so Length / 2 is the number of obstacles.
        Assert.Equal(PublicValue.block_level3.Length / 2, GameObject.Find("Canvas/ControlPanel/GameArea/BlockRoot").transform.childCount);
        // Play's first move took the head up from (0, 0) to (0, 1).
        Assert.Equal((0, 1), Cell(Head));
        Host.Down(-200, -690);
        Assert.Equal("<color=#00FFFF>左</color>", Text("Canvas/ControlPanel/Left/Text"));
        Host.Up();
        // The turn from heading up takes the head from (0, 1) to (-1, 1).
        Moves(1);
        Assert.Equal((-1, 1), Cell(Head));
    }

    [Fact]
    public void PauseAreaPausesAndResumesWithinItsCircleOnly()
    {
        Launch();
        Play(1);
        // (120, 120) misses the pause area, so normal speed 0.4 stays.
        Host.Tap(120, 120);
        Assert.Equal(0.4f, Time.timeScale);
        Host.Tap(0, 0);
        Image icon = GameObject.Find("Canvas/ControlPanel/GameArea/暂停").GetComponent<Image>();
        Assert.Equal((0f, true, "pause1"), (Time.timeScale, icon.enabled, icon.sprite.name));
        Host.Tap(0, 0);
        Assert.Equal((0.4f, false), (Time.timeScale, icon.enabled));
    }

    [Fact]
    public void DriftSpeedsUpWhileHeld()
    {
        Launch();
        Play(1);
        Host.Down(420, -690);
        // Holding drift raises the time scale from 0.4 to 0.6.
        Assert.Equal(0.6f, Time.timeScale, 3);
        Host.Wait(0.5f);
        Host.Up();
        Assert.Equal(0.4f, Time.timeScale, 3);
        // Held through a pause and released after it.
        Host.Down(420, -690);
        Host.Tap(0, 0);
        Host.Tap(0, 0);
        Host.Up();
        // Releasing after a pause and resume still gives back normal speed, not the 0 of the
        // pause.
        Assert.Equal(0.4f, Time.timeScale, 3);
    }

    [Fact]
    public void FruitIsPreviewedEatenAndGivesItsEffect()
    {
        Launch();
        Play(1);
        string[] names = { "正常水果", "加速水果", "减速水果", "穿墙水果", "反向水果", "逆转水果", "未知水果" };
        string sprite = GameObject.Find("FoodRoot").transform.GetChild(0).GetComponent<Image>().sprite.name;
        Assert.Equal(sprite, Sprite("Canvas/ControlPanel/GameArea/next_img").name);
        // The sixth character of the sprite name is the type's digit, which picks its name from
        // names.
        Assert.Equal(names[sprite[5] - '0'], Area("next_text"));
        Feed(Plain);
        // A plain fruit gives 50 points, one step of progress and one body segment.
        Assert.Equal(("50", "1/30", 2), (Area("分数"), Area("进度"), BodyLength));
        Assert.Contains("SoundCamera plays eat", Log.ToString());
        Assert.Equal(1, GameObject.Find("FoodRoot").transform.childCount);
        Feed(Quick);
        // Each effect fruit sets its own speed and head sprite: Quick 0.6, Slow 0.2, Nodie back to
        // 0.4; a plain fruit restores the plain head.
        Assert.Equal((0.6f, "head_quick"), (Time.timeScale, Head.GetComponent<Image>().sprite.name));
        Feed(Slow);
        Assert.Equal((0.2f, "head_slow"), (Time.timeScale, Head.GetComponent<Image>().sprite.name));
        Feed(Nodie);
        Assert.Equal((0.4f, "head_nodie"), (Time.timeScale, Head.GetComponent<Image>().sprite.name));
        Feed(Plain);
        Assert.Equal("head", Head.GetComponent<Image>().sprite.name);
        Moves(1);
        // At the move that eats it, the tail takes the place of the segment before it.
        var tail = Cell(GameObject.Find("SnackRoot").transform.GetChild(BodyLength - 1));
        Feed(Reverse);
        Assert.Equal(tail, Cell(Head));
        // Six fruits were eaten; the bounds allow 50 for each of the two plain ones and 50 to 140
        // for each of the other four.
        Assert.InRange(int.Parse(Area("分数")), 100 + 4 * 50, 100 + 4 * 140);
    }

    [Fact]
    public void WallsLeadToTheOtherSide()
    {
        Launch();
        Play(1);
        // The field spans x -6..6 and y -9..8, as Game.Ahead wraps: seven moves up from (0, 1)
        // reach the top row and the eighth comes out at the bottom.
        Moves(7);
        Assert.Equal((0, 8), Cell(Head));
        Moves(1);
        Assert.Equal((0, -9), Cell(Head));
        // (200, -690) turns right; seven moves from x 0 pass 6 and wrap to -6.
        Host.Tap(200, -690);
        Moves(7);
        Assert.Equal((-6, -9), Cell(Head));
        // (0, -800) turns down, crossing from row -9 to row 8, and (-200, -690) then turns left,
        // from x -6 to 6.
        Host.Tap(0, -800);
        Moves(1);
        Assert.Equal((-6, 8), Cell(Head));
        Host.Tap(-200, -690);
        Moves(1);
        Assert.Equal((6, 8), Cell(Head));
    }

    [Fact]
    public void DeathOnAnObstacleOffersReviveOrEnd()
    {
        Launch(("lock_level", 4));
        Play(3);
        Host.Tap(-200, -690);
        // Turning left from (0, 1), the head meets one of level 3's obstacles within four moves,
        // which stops time.
        Moves(4);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("SoundCamera plays die", Log.ToString());
        Assert.Equal(("原地复活", "结束游戏"), (Text("Canvas/Background2/Sure/Text"), Text("Canvas/Background2/Cancle/Text")));
        PublicValue.text_score = 250;
        // (150, -120) ends the game, saving the score as the best in an empty table.
        Host.Tap(150, -120);
        Assert.Equal(("start", 250), (Scene, PlayerPrefs.GetInt("NO1")));
    }

    [Fact]
    public void ThirtyFruitsPassTheLevelAndTheNinthClearsAll()
    {
        Launch(("lock_level", 9));
        Play(8);
        // Each Feed waits until the progress text changes, so thirty calls eat thirty fruits and
        // pass the level.
        for (int i = 0; i < 30; i++)
            Feed(Nodie);
        Assert.Equal(("下一关", 9), (Text("Canvas/Background/Sure/Text"), PlayerPrefs.GetInt("lock_level")));
        Host.Tap(0, -120);
        Assert.Equal("9", Area("关卡"));
        Moves(1);
        for (int i = 0; i < 30; i++)
            Feed(Nodie);
        // Level 9 is the last: passing it sends level back to 1 and saves lock_level 10 and the
        // score, while after level 8 lock_level stayed at the 9 already saved.
        Assert.Equal(("返回首页", 1, 10), (Text("Canvas/Background/Sure/Text"), PublicValue.level, PlayerPrefs.GetInt("lock_level")));
        Assert.Equal(PublicValue.text_score, PlayerPrefs.GetInt("NO1"));
        Host.Tap(0, -120);
        Assert.Equal("start", Scene);
    }

    [Fact]
    public void SettingsPauseToggleTheMusicAndGoHome()
    {
        Launch();
        Play(1);
        // (-400, 800) opens the settings, pausing the game; (0, -40) is the music toggle and
        // (-150, -150) continues at normal speed.
        Host.Tap(-400, 800);
        Assert.Equal(0f, Time.timeScale);
        Host.Tap(0, -40);
        Assert.False(PublicValue.MusicAudioSource.isPlaying);
        Host.Tap(-150, -150);
        Assert.Equal(0.4f, Time.timeScale);
        Host.Tap(-400, 800);
        // The toggle keeps the music setting when the panel opens again.
        Assert.False(GameObject.Find("Canvas/BackgroundGameSetting/MusicToggle").GetComponent<Toggle>().isOn);
        PublicValue.text_score = 100;
        Host.Tap(150, -150);
        Assert.Equal(("start", 100), (Scene, PlayerPrefs.GetInt("NO1")));
    }

    [Fact]
    public void HelpShowsTheRulesAndCloses()
    {
        Launch();
        Play(1);
        Host.Tap(-200, 800);
        Assert.Contains("穿墙水果: 穿墙不死", Text("Canvas/Background/Content"));
        Host.Tap(0, -120);
        Assert.Null(GameObject.Find("Canvas/Background"));
    }

    [Fact]
    public void AdsAreInitialisedLoadedAndShownOnUnlock()
    {
        Launch();
        Picker();
        Host.Tap(250, -600);
        // After the unlock, (-250, 300) starts level 1; the ad calls must come in exactly this
        // order.
        Host.Tap(-250, 300);
        Assert.Equal(new[] { "InitAd", "LoadAd", "ShowAd", "LoadAd" },
            Log.ToString().Split('\n').Where(l => l.StartsWith("ad: ")).Select(l => l.Split(' ')[1]));
    }

    class Listener : IDislikeInteractionListener
    {
    }

    [Fact]
    public void AdDislikeCallsTheJavaAdByMethodName()
    {
        Launch();
        var dislike = new AdDislike(new AndroidJavaObject("ad"));
        dislike.ShowDislikeDialog();
        dislike.SetDislikeInteractionCallback(new Listener());
        Assert.Contains("AndroidJavaObject ad.showDislikeDialog()", Log.ToString());
        // The listener reaches Java wrapped, and the log names the wrapper's type,
        // ByteDance.Union.DislikeInteractionCallback.
        Assert.Contains("AndroidJavaObject ad.setDislikeInteractionCallback(ByteDance.Union.DislikeInteractionCallback)", Log.ToString());
    }
}
