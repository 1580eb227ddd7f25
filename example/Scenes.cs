/*
 * Builds in code the three scenes and four resource prefabs that the scripts load. Node is the
 * base of every object; Label, Btn, Piece, Wall and Dialog build on it. Script references are set
 * as fields right after AddComponent. A scene builder runs inside Host.Build, which calls Awake
 * only after the builder returns, so every field set here is in place before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs that the scripts load, built in code in Unity's place: only the objects
/// and components the scripts look up, wire or tap, placeholder sprites and sounds, and a plain
/// layout on a 1080x1920 screen centred on (0, 0). The field's cells are 53 units, x -6..6 and
/// y -9..8, cell (x, y) at (53x, 53y + 26.5).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order here is the index order of FoodCreator's foodPrefabs. Each food prefab is named
    /// and tagged with its entry.
    /// </summary>
    public static readonly string[] FoodTags = { "Food", "food_quick", "food_slow", "food_nodie", "food_opposite", "food_reverse" };

    /// <summary>
    /// The names given here must match those passed to Host.Load and scene loads, and the paths
    /// must match those passed to Resources.Load, as MessageBox loads "Prefabs/Background". The
    /// block prefab shares the Body tag with the snake's body pieces.
    /// </summary>
    public static void Register()
    {
        Host.Scene("start", Start);
        Host.Scene("select_level", SelectLevel);
        Host.Scene("level1", Level1);
        Host.Resource("Prefabs/block", GameObject.Prefab("block", () => Piece("block", "Body")));
        Host.Resource("Prefabs/Background", GameObject.Prefab("Background", Background));
        Host.Resource("Prefabs/Background2", GameObject.Prefab("Background2", Background2));
        Host.Resource("Prefabs/BackgroundGameSetting", GameObject.Prefab("BackgroundGameSetting", BackgroundGameSetting));
    }

    /// <summary>
    /// SetParent with false keeps the local values, so x and y are relative to the parent, and a
    /// null parent makes a root. Host's press test compares the tap against half of sizeDelta, so a
    /// node left at size 0 can be hit only at its exact centre.
    /// </summary>
    static GameObject Node(string name, Transform parent, float x, float y, float width = 0, float height = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        var label = Node(name, parent, x, y, 200, 60).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button with an Image and a child Text named Text.</summary>
    static Button Btn(string name, Transform parent, float x, float y, float width, float height, string text)
    {
        // The Image makes the button tappable. The caption Text has the button's full size and is
        // a child, and Host checks children before their parent, so a tap lands on the Text.
        // Host.Up then walks up from the Text to find the Button.
        var go = Node(name, parent, x, y, width, height);
        go.AddComponent<Image>().sprite = new Sprite(name);
        Label("Text", go.transform, 0, 0, text).GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// Each piece is one 53-unit cell, but its collider is 40 by 40. Host counts two boxes as
    /// overlapping only when the centres are less than (40 + 40) / 2 = 40 apart. Neighbouring
    /// cells, 53 apart, therefore never trigger, while two pieces in the same cell, 0 apart, do.
    /// </summary>
    static GameObject Piece(string name, string tag)
    {
        var go = Node(name, null, 0, 0, 53, 53);
        go.tag = tag;
        go.AddComponent<Image>().sprite = new Sprite(name);
        go.AddComponent<Collider2D>().size = new Vector2(40, 40);
        return go;
    }

    static void Start()
    {
        Transform canvas = Node("Canvas", null, 0, 0).transform;
        // home_start sits on the start button, and the highscore button's click is routed to that
        // same instance.
        var start = Btn("start", canvas, 0, 100, 400, 120, "开始游戏").gameObject.AddComponent<home_start>();
        Btn("highscore", canvas, 0, -100, 400, 120, "最高分").onClick.AddListener(start.OnHighScoreClick);
        Btn("moregame", canvas, 0, -300, 400, 120, "更多游戏").gameObject.AddComponent<home_moregame>();
        Node("bestscore", canvas, 0, 0).AddComponent<home_bestscore>();

        // Unity's play-on-awake: the music plays as the scene loads.
        var music = Node("MusicCamera", null, 0, 0).AddComponent<AudioSource>();
        music.clip = new AudioClip("music");
        music.gameObject.AddComponent<MusicCamera>();
        music.Play();
        var sound = Node("SoundCamera", null, 0, 0);
        sound.AddComponent<AudioSource>();
        // The clips are set here, after AddComponent, and are already in place when Awake runs
        // once the scene build ends.
        var sounds = sound.AddComponent<SoundCamera>();
        sounds.eatClip = new AudioClip("eat");
        sounds.dieClip = new AudioClip("die");
    }

    static void SelectLevel()
    {
        Transform panel = Node("ControlPanel", Node("Canvas", null, 0, 0).transform, 0, 0).transform;
        for (int n = 1; n <= 9; n++)
            Btn(n.ToString(), panel, (n - 1) % 3 * 250 - 250, 300 - (n - 1) / 3 * 250, 200, 200, n.ToString());
        Btn("home", panel, -250, -600, 200, 120, "首页");
        Btn("ad", panel, 250, -600, 200, 120, "解锁");
        // The picker is a root of its own, apart from the Canvas, and gets both sprites before its
        // Awake.
        var picker = Node("select_level", null, 0, 0).AddComponent<home_select_level>();
        picker.lockSprites = new Sprite("lock");
        picker.unlockSprites = new Sprite("unlock");
    }

    /// <summary>
    /// The game: labels above the field, the field with its roots, head, walls and the pause area in
    /// the middle, the direction and drift buttons below it, the settings and help buttons on top.
    /// </summary>
    static void Level1()
    {
        Transform canvas = Node("Canvas", null, 0, 0).transform;
        Transform panel = Node("ControlPanel", canvas, 0, 0).transform;
        // GameArea sits at the origin under parents at the origin, so field positions here are
        // also world positions.
        Transform area = Node("GameArea", panel, 0, 0).transform;
        Label("分数", area, -300, 560);
        Label("进度", area, 0, 560);
        Label("关卡", area, 300, 560);
        Label("next_text", area, 200, 680);
        Node("next_img", area, 400, 680, 60, 60).AddComponent<Image>();
        Node("BlockRoot", area, 0, 0);
        Transform snake = Node("SnackRoot", area, 0, 0).transform;
        Node("FoodRoot", area, 0, 0);

        var head = Piece("head", "Untagged");
        head.transform.SetParent(snake, false);
        // 26.5 puts the head on cell (0, 0): 53 * 0 + 26.5.
        head.transform.localPosition = new Vector3(0, 26.5f, 0);
        var snakeHead = head.AddComponent<SnakeHead>();
        snakeHead.bodyPrefab = GameObject.Prefab("body", () => Piece("body", "Body"));
        snakeHead.bodySprites = new[] { new Sprite("body0"), new Sprite("body1") };
        snakeHead.pauseSprites = new[] { new Sprite("pause0"), new Sprite("pause1") };
        // The chained assignment makes the head's first image and originSprites the same Sprite.
        snakeHead.originSprites = head.GetComponent<Image>().sprite = new Sprite("head");
        snakeHead.quickSprites = new Sprite("head_quick");
        snakeHead.slowSprites = new Sprite("head_slow");
        snakeHead.nodieSprites = new Sprite("head_nodie");
        snakeHead.oppositeSprites = new Sprite("head_opposite");

        // One cell outside the field on each side.
        Wall("up", area, 0, 9 * 53 + 26.5f, 15 * 53, 40);
        // The up wall is at 9 * 53 + 26.5 = 503.5, cell row 9, and the down wall is at -10 * 53 +
        // 26.5 = -503.5, cell row -10. The side walls are at x = ±371, columns ±7. The head in row
        // 8 is at 450.5, 53 from the up wall, so it doesn't touch; in row 9 it overlaps.
        Wall("down", area, 0, -10 * 53 + 26.5f, 15 * 53, 40);
        Wall("left", area, -7 * 53, 0, 40, 20 * 53);
        Wall("right", area, 7 * 53, 0, 40, 20 * 53);

        // The pause icon, hidden while the game runs, and its round hit area.
        var pause = Node("暂停", area, 0, 0, 100, 100);
        // Host skips disabled graphics when pressing, so the hidden icon can't be tapped until its
        // Image is enabled.
        pause.AddComponent<Image>().enabled = false;
        pause.AddComponent<Button>();
        Node("circle", pause.transform, 0, 0, 300, 300).AddComponent<UICircle>();
        Node("BtnEvent", area, 0, 0).AddComponent<BtnEvent>();

        // Up and Down sit 110 above and below y = -690, the row of Left and Right, forming a
        // cross, with Drift to the right of it.
        Turn<UpBtnEvent>("Up", panel, 0, -580, "上");
        Turn<DownBtnEvent>("Down", panel, 0, -800, "下");
        Turn<LeftBtnEvent>("Left", panel, -200, -690, "左");
        Turn<RightBtnEvent>("Right", panel, 200, -690, "右");
        Turn<DriftBtnEvent>("Drift", panel, 420, -690, "加速");
        Btn("setting", panel, -400, 800, 160, 100, "设置").onClick.AddListener(snakeHead.OnGameSettigClick);
        Btn("explain", panel, -200, 800, 160, 100, "说明").onClick.AddListener(snakeHead.OnGameExplainClick);

        var foods = Node("FoodCreator", null, 0, 0).AddComponent<FoodCreator>();
        // tag is declared inside the loop so that each lambda captures its own copy. Capturing i,
        // which the for loop shares across iterations, would leave every prefab seeing 6 and
        // indexing past FoodTags.
        for (int i = 0; i < FoodTags.Length; i++)
        {
            string tag = FoodTags[i];
            foods.foodPrefabs[i] = GameObject.Prefab(tag, () => Piece(tag, tag));
        }
        // Sprites are named fruit0, fruit1 and so on, as many as foodSprites already holds.
        for (int i = 0; i < foods.foodSprites.Length; i++)
            foods.foodSprites[i] = new Sprite("fruit" + i);
    }

    static void Wall(string tag, Transform parent, float x, float y, float width, float height)
    {
        // The tag holds the side. Walls have a collider but no Graphic, so a tap never hits them.
        var wall = Node("wall_" + tag, parent, x, y);
        wall.tag = tag;
        wall.AddComponent<Collider2D>().size = new Vector2(width, height);
    }

    static void Turn<T>(string name, Transform parent, float x, float y, string text) where T : MonoBehaviour
    {
        // The caption is wrapped in a rich-text tag that colours it black.
        var go = Btn(name, parent, x, y, 150, 100, "<color=#000000>" + text + "</color>").gameObject;
        var script = go.AddComponent<T>();
        // T must have a public field named text that takes a GameObject, or GetField returns null
        // and this line throws. The field gets the caption child, not the button.
        typeof(T).GetField("text").SetValue(script, go.transform.GetChild(0).gameObject);
    }

    static Text Caption(Button button)
    {
        // This relies on the caption being child 0, as Btn makes it.
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    /// <summary>A full-screen panel with a title and a content text.</summary>
    static GameObject Dialog(string name, out Text title, out Text content)
    {
        // The panel starts at full screen size, 1080 by 1920; MessageBox.Show resizes its instance
        // to 800 by 400 or 800 by 500.
        var panel = Node(name, null, 0, 0, 1080, 1920);
        panel.AddComponent<Image>().sprite = new Sprite(name);
        title = Label("Title", panel.transform, 0, 150);
        content = Label("Content", panel.transform, 0, 30);
        return panel;
    }

    static GameObject Background()
    {
        var panel = Dialog("Background", out Text title, out Text content);
        var ui = panel.AddComponent<UIMessage>();
        ui.Title = title;
        ui.Content = content;
        ui.Sure = Btn("Sure", panel.transform, 0, -120, 240, 80, "");
        ui.SureText = Caption(ui.Sure);
        return panel;
    }

    static GameObject Background2()
    {
        var panel = Dialog("Background2", out Text title, out Text content);
        var ui = panel.AddComponent<UIMessage2>();
        ui.Title = title;
        ui.Content = content;
        // The buttons are 240 wide at x = -150 and 150, which leaves a gap of 300 - 240 = 60
        // between them.
        ui.Sure = Btn("Sure", panel.transform, -150, -120, 240, 80, "");
        ui.SureText = Caption(ui.Sure);
        ui.Cancle = Btn("Cancle", panel.transform, 150, -120, 240, 80, "");
        ui.CancleText = Caption(ui.Cancle);
        return panel;
    }

    static GameObject BackgroundGameSetting()
    {
        var panel = Dialog("BackgroundGameSetting", out Text title, out Text content);
        var ui = panel.AddComponent<UIMessageGameSetting>();
        ui.Title = title;
        ui.Content = content;
        ui.ContinueBtn = Btn("Continue", panel.transform, -150, -150, 240, 80, "");
        ui.ContinueBtnText = Caption(ui.ContinueBtn);
        ui.HomeBtn = Btn("Home", panel.transform, 150, -150, 240, 80, "");
        ui.HomeBtnText = Caption(ui.HomeBtn);
        var music = Node("MusicToggle", panel.transform, 0, -40, 240, 60);
        music.AddComponent<Image>().sprite = new Sprite("toggle");
        // The Image is what makes the toggle tappable. A tap on it flips isOn through Host.Up, and
        // MusicToggle holds the same Toggle that the dialog script gets.
        ui.MusicToggle = music.AddComponent<Toggle>();
        music.AddComponent<MusicToggle>().musictoggle = ui.MusicToggle;
        return panel;
    }
}
