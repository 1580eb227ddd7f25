/*
 * Runs one level of a grid snake game: FixedUpdate moves the head one cell per step, each body
 * segment takes its predecessor's old cell, and all positions are published to
 * PublicValue.posList. Input arrives as strings in the shared PublicValue.eventList; FixedUpdate
 * takes direction events from its front, while Update handles pause and drift events.
 * OnTriggerEnter2D scores eaten food, grows the body, applies the food's effect and asks
 * FoodCreator for the next food; it also wraps the head at borders and ends the run on a body hit.
 * Speed is set through Time.timeScale, and eating PublicValue.maxBodyLen foods stops time and
 * advances the level.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using MyPublic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SnakeHead : MonoBehaviour
{
    /// <summary>
    /// Counts FixedUpdate calls down to the next step; it is reset to 10 after each step, or cut to
    /// 2, 3 or 4 when a turn is captured so the turn lands sooner.
    /// </summary>
    private int fixedUpdateCount = 0;
    /// <summary>
    /// Set to 1 while an accepted direction event waits at the front of eventList for the next
    /// step, so FixedUpdate does not inspect the queue again until that step consumes it.
    /// </summary>
    private int catch_event = 0;
    /// <summary>
    /// x and y are the head's offset per step, set to (0, step), (0, -step), (step, 0) or (-step,
    /// 0) by FixedUpdate; my_time_scale is the current speed and time_scale_before_drift is the
    /// speed a drift release returns to.
    /// </summary>
    private float x = 0, y, time_scale_origin=0.4f, my_time_scale = 0.4f, time_scale_before_drift = 0.4f, time_scale_quick = 0.6f, time_scale_slow = 0.2f;
    /// <summary>
    /// Added to the speed while the drift button is held; from the base 0.4 it gives 0.6, the same
    /// value as time_scale_quick.
    /// </summary>
    private float time_scale_d_drift = 0.2f;
    /// <summary>
    /// Segments ordered from the one right behind the head (index 0) to the tail.
    /// </summary>
    private List<Transform> bodyList = new List<Transform>();
    private Transform snackRoot;
    public GameObject bodyPrefab;
    /// <summary>
    /// Size of one grid cell in local units; moves, border wraps and block positions are all built
    /// from it.
    /// </summary>
    private float step = 53f;
    /// <summary>
    /// Alternated by the parity of a segment's index, so neighbouring segments differ.
    /// </summary>
    public Sprite[] bodySprites = new Sprite[2];
    /// <summary>
    /// Index 1 is shown while paused; index 0 is set back on resume before the image is hidden.
    /// </summary>
    public Sprite[] pauseSprites = new Sprite[2];
    public Sprite nodieSprites;
    public Sprite quickSprites;
    public Sprite slowSprites;
    public Sprite oppositeSprites;
    public Sprite originSprites;
    private Vector3 headPos;
    private bool isDie = false;
    /// <summary>
    /// Nonzero while that food effect lasts: nodie_effect makes body hits harmless, opposite_effect
    /// inverts direction input; ClearAllEffect sets both to 0.
    /// </summary>
    int nodie_effect = 0, opposite_effect = 0;
    /// <summary>
    /// Foods eaten this level; shown as progress and compared with PublicValue.maxBodyLen to clear
    /// the level.
    /// </summary>
    int text_len = 0;
    /// <summary>
    /// Flipped only by a "pauseBtn" event in Update; while it is true, Update removes the other
    /// queued events instead of acting on them.
    /// </summary>
    bool isPause = false;//游戏之外的暂停

    /// <summary>
    /// Time.timeScale 0 stops FixedUpdate; zeroing time_scale_before_drift as well means a later
    /// drift release restores 0 instead of a running speed.
    /// </summary>
    private void setAllStop()
    {
        Time.timeScale = 0;
        time_scale_before_drift = 0;
    }

    /// <summary>
    /// Builds the current level's obstacles from PublicValue's two-column block tables, where
    /// Length / 2 is the row count and each row is an (x, y) cell; y is shifted by half a cell, so
    /// row (2, -3) lands at (106, -132.5). Levels other than 2 to 9, level 1 included, get no
    /// blocks.
    /// </summary>
    private void setBlock()
    {
        Transform blockRoot = GameObject.Find("Canvas/ControlPanel/GameArea/BlockRoot").transform;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/block");
        int level = PublicValue.level;

        GameObject block;
        Vector3 localPos;

        switch (level)
        {
            case 2:
                for (int i = 0; i < PublicValue.block_level2.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level2[i, 0] * step, PublicValue.block_level2[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            case 3:
                for (int i = 0; i < PublicValue.block_level3.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level3[i, 0] * step, PublicValue.block_level3[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            case 4:
                for (int i = 0; i < PublicValue.block_level4.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level4[i, 0] * step, PublicValue.block_level4[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            case 5:
                for (int i = 0; i < PublicValue.block_level5.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level5[i, 0] * step, PublicValue.block_level5[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            case 6:
                for (int i = 0; i < PublicValue.block_level6.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level6[i, 0] * step, PublicValue.block_level6[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            case 7:
                for (int i = 0; i < PublicValue.block_level7.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level7[i, 0] * step, PublicValue.block_level7[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            case 8:
                for (int i = 0; i < PublicValue.block_level8.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level8[i, 0] * step, PublicValue.block_level8[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            case 9:
                for (int i = 0; i < PublicValue.block_level9.Length / 2; i++)
                {
                    block = Instantiate(prefab);
                    block.transform.SetParent(blockRoot, false);
                    localPos = new Vector3(PublicValue.block_level9[i, 0] * step, PublicValue.block_level9[i, 1] * step + 26.5f, 0);
                    block.transform.localPosition = localPos;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Marks the current level as reached and raises the stored "lock_level" only when it is
    /// higher, so replaying an earlier level never lowers it; passGame calls it after incrementing
    /// the level.
    /// </summary>
    private void update_lock_level()
    {
        PublicValue.lock_level = PublicValue.level;
        int lock_level_before = PlayerPrefs.GetInt("lock_level");
        if (PublicValue.lock_level > lock_level_before)
            PlayerPrefs.SetInt("lock_level", PublicValue.lock_level);
    }
    /// <summary>
    /// Past maxLevel the level wraps to 1, the score is saved and confirming returns to the "start"
    /// scene; otherwise confirming reloads the active scene, whose Start then builds blocks for the
    /// incremented level.
    /// </summary>
    private void passGame()
    {
        PublicValue.level += 1;
        update_lock_level();
        
        Debug.Log(string.Format("leve={0}", PublicValue.level));
        if (PublicValue.level > PublicValue.maxLevel)
        {
            Debug.Log("pass all!");
            PublicValue.level = 1;
            SaveHighScore();
            Debug.Log("OnGameExplainClick");
            Common.MessageBox.Show(MessageSizeType.MessageSizeType_800X400
            , " ——————恭喜通关——————", string.Format("敬请期待维兔的后续更新"), "返回首页");


            Common.MessageBox.confim = () =>
            {
                Debug.Log("Result = " + MessageBox2.Result);
                SceneManager.LoadScene("start");
            };
        }
        else
        {
            Common.MessageBox.Show(MessageSizeType.MessageSizeType_800X400
            , " ——————恭喜过关——————", string.Format("点击进入下一关"), "下一关");


            Common.MessageBox.confim = () =>
            {
                Debug.Log("Result = " + MessageBox2.Result);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            };
        }
    }

    /// <summary>
    /// Keeps a descending top-len table under keys "NO1" to "NOlen": finds the first rank curScore
    /// beats, shifts the lower ranks down one, dropping the last, and writes it there. With 500,
    /// 300, 200, 0, 0 a score of 250 beats NO3, giving 500, 300, 250, 200, 0. A tie goes below the
    /// equal entry, and since absent keys read as 0, a score of 0 is never stored.
    /// </summary>
    private void saveTopX(int len, int curScore)
    {
        for (int i = 1; i <= len; i++)
        {
            int topN = PlayerPrefs.GetInt("NO" + i);
            if (curScore > topN)
            {
                for (int j = len; j > i; j--)
                {
                    PlayerPrefs.SetInt("NO" + j, PlayerPrefs.GetInt("NO" + (j - 1)));
                }
                PlayerPrefs.SetInt("NO" + i, curScore);
                break;
            }
        }
    }

    private void SaveHighScore()
    {
        Debug.Log("SaveHighScore: " + PublicValue.text_score + " " + PublicValue.score_best);
        saveTopX(5, PublicValue.text_score);
    }

    /// <summary>
    /// Writes the score, the eaten count over a fixed 30 and the level into the game-area texts; it
    /// also raises score_best and saves it to PlayerPrefs whenever the current score exceeds it.
    /// </summary>
    private void updateUI()
    {
        GameObject.Find("Canvas/ControlPanel/GameArea/分数").GetComponent<Text>().text = string.Format("{0}", PublicValue.text_score);
        if (PublicValue.text_score > PublicValue.score_best)
        {
            PublicValue.score_best = PublicValue.text_score;
            PlayerPrefs.SetInt("score_best", PublicValue.score_best);
        }
        
        GameObject.Find("Canvas/ControlPanel/GameArea/进度").GetComponent<Text>().text = string.Format("{0}/30", text_len);
        GameObject.Find("Canvas/ControlPanel/GameArea/关卡").GetComponent<Text>().text = string.Format("{0}", PublicValue.level);
    }

    /// <summary>
    /// Resets the shared event list before any input is read, so events left from an earlier scene
    /// do not steer this snake.
    /// </summary>
    private void Awake()
    {
        snackRoot = GameObject.Find("SnackRoot").transform;
        PublicValue.eventListInit();
        // Publishes the head alone, so that the first fruit keeps off it and off an earlier snake.
        PublicValue.posList[0] = this.gameObject.transform.localPosition;
        PublicValue.posListLen = 1;
    }

    /// <summary>
    /// The snake starts heading up (y = step) at the current speed, and the first segment is parked
    /// at local (2000, 2000) until the first step moves it into the head's old cell.
    /// </summary>
    void Start()
    {
        x = 0; y = step;
        Time.timeScale = my_time_scale;
        updateUI();
        setBlock();
        // bodyList is still empty here, so this is always index 0.
        int index = bodyList.Count % 2 == 0 ? 0 : 1;
        GameObject body = Instantiate(bodyPrefab, new Vector3(2000, 2000, 0), Quaternion.identity);
        body.GetComponent<Image>().sprite = bodySprites[index];
        body.transform.SetParent(snackRoot, false);
        bodyList.Add(body.transform);
        PublicValue.AdsTest.LoadAd(PublicValue.AdType);
    }

    /// <summary>
    /// Escape saves the score and returns to the start scene; otherwise Update handles only pause
    /// and drift events, leaving direction events for FixedUpdate.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Debug.Log("system return");
            SaveHighScore();
            SceneManager.LoadScene("start");
        }

        if (PublicValue.eventList.Count > 0)
        {
            // While paused, a "pauseBtn" event resumes at my_time_scale and hides the pause image;
            // any other event met in the loop is removed without effect.
            if (isPause)
            {
                for (int i = 0; i < PublicValue.eventList.Count; i++)
                {
                    if (PublicValue.eventList[i] == "pauseBtn")
                    {
                        PublicValue.eventList.RemoveAt(i);
                        isPause = !isPause;
                        Debug.Log("pause off!");
                        Time.timeScale = my_time_scale;
                        Image pause = GameObject.Find("Canvas/ControlPanel/GameArea/暂停").GetComponent<Image>();
                        pause.sprite = pauseSprites[0];
                        pause.enabled = false;
                    }
                    else
                    {
                        PublicValue.eventList.RemoveAt(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < PublicValue.eventList.Count; i++)
                {
                    if (PublicValue.eventList[i] == "pauseBtn")
                    {
                        PublicValue.eventList.RemoveAt(i);
                        isPause = !isPause;
                        Debug.Log("pause on!");
                        // Stops time only: a drift held through the pause restores its speed on release.
                        Time.timeScale = 0;
                        Image pause = GameObject.Find("Canvas/ControlPanel/GameArea/暂停").GetComponent<Image>();
                        pause.sprite = pauseSprites[1];
                        pause.enabled = true;
                        // Stops scanning once paused; events still queued are handled by the
                        // paused branch on later frames.
                        break;
                    }
                    else if (PublicValue.eventList[i] == "driftdownBtn")
                    {
                        Debug.Log("driftdownBtn!");
                        PublicValue.eventList.RemoveAt(i);
                        // Remembers the speed before adding the drift, so 0.4 becomes 0.6 while
                        // held and goes back to 0.4 on release.
                        time_scale_before_drift = my_time_scale;
                        my_time_scale += time_scale_d_drift;
                        Time.timeScale = my_time_scale;
                    }
                    else if (PublicValue.eventList[i] == "driftupBtn")
                    {
                        Debug.Log("driftupBtn!");
                        PublicValue.eventList.RemoveAt(i);
                        // A food eaten during the drift sets time_scale_before_drift too, so the
                        // release keeps that food's speed rather than the pre-drift one.
                        my_time_scale = time_scale_before_drift;
                        Time.timeScale = my_time_scale;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Swaps the head with the tail segment and reverses the segments between, then points the head
    /// away from its new neighbour bodyList[0]. With 5 segments the loop runs (5 - 1) / 2 = 2
    /// swaps, 0 with 3 and 1 with 2, while index 4 traded places with the head.
    /// </summary>
    private void reverseBody()
    {
        headPos = this.gameObject.transform.localPosition;
        this.gameObject.transform.localPosition = bodyList[bodyList.Count - 1].localPosition;
        bodyList[bodyList.Count - 1].localPosition = headPos;

        for (int i = 0; i < (bodyList.Count - 1) / 2; i++)
        {
            Vector3 tmpPos = bodyList[i].localPosition;
            bodyList[i].localPosition = bodyList[bodyList.Count - i - 2].localPosition;
            bodyList[bodyList.Count - i - 2].localPosition = tmpPos;
        }

        // A gap over 100 means the pair straddles a wrapped border, so the sign flips: head x -265
        // with neighbour x 265 gives -530, so x becomes step and the head keeps moving right
        // through the wrap.
        if (this.gameObject.transform.localPosition.x != bodyList[0].localPosition.x)
        {
            x = this.gameObject.transform.localPosition.x - bodyList[0].localPosition.x;
            if (x > 100)
                x = -step;
            else if (x < -100)
                x = step;
            y = 0;
            // Same facing mapping as FixedUpdate: 0 is up, 180 down, 90 left and -90 right.
            if (x < 0)
                this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            else
                this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
        else if (this.gameObject.transform.localPosition.y != bodyList[0].localPosition.y)
        {
            y = this.gameObject.transform.localPosition.y - bodyList[0].localPosition.y;
            if (y > 100)
                y = -step;
            else if (y < -100)
                y = step;
            x = 0;
            if (y < 0)
                this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            else
                this.gameObject.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Plays the eat sound through SoundCamera.instance, then appends a tail segment parked at
    /// (2000, 2000) until the next step shifts it into the old tail's cell; with 3 segments the new
    /// one has index 3 and gets bodySprites[1].
    /// </summary>
    private void AddBody()
    {
        SoundCamera.instance.playEatSound();
        int index = bodyList.Count % 2 == 0 ? 0 : 1;
        GameObject body = Instantiate(bodyPrefab, new Vector3(2000, 2000, 0), Quaternion.identity);
        body.GetComponent<Image>().sprite = bodySprites[index];
        body.transform.SetParent(snackRoot, false);
        bodyList.Add(body.transform);
    }

    /// <summary>
    /// Stops time and clears queued input before asking the player; choosing to revive shows an ad
    /// and reloads the current scene at the same level, while the other choice saves the score and
    /// returns to the start scene.
    /// </summary>
    private void Die()
    {
        SoundCamera.instance.playDieSound();
        isDie = true;
        setAllStop();
        PublicValue.eventListInit();
        MessageBox2.Show(" ——————游戏结束——————", string.Format("维兔官方送来回血机会\n支持一下，谢谢!"), "原地复活", "结束游戏");

        Common.MessageBox2.confim2 = () =>
        {
            Debug.Log("Result = " + MessageBox2.Result);
            if (Common.MessageBox2.Result == Common.MessageState.MessageState_Sure)
            {
                PublicValue.AdsTest.ShowAd(PublicValue.AdType);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
            else if (Common.MessageBox2.Result == Common.MessageState.MessageState_Cancle)
            {
                Debug.Log("game over return home page");
                SaveHighScore();
                SceneManager.LoadScene("start");
            }
        };
    }
    /// <summary>
    /// Each food tag adds to the score and to text_len, refreshes the UI, grows the body, applies
    /// its effect and spawns the next food. Plain food gives 50 and clears effects; the others give
    /// Random.Range(5, 15) * 10, which is 50 to 140 in steps of 10 because the integer maximum is
    /// excluded.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Food"))
        {
            PublicValue.text_score += 50;  // 一个普通水果是50分
            text_len++;
            updateUI();
            Debug.Log("normal food!");
            Destroy(collision.gameObject);
            AddBody();
            ClearAllEffect();
            FoodCreator.Instance.CreateFood();
        }
        else if (collision.gameObject.CompareTag("food_quick"))
        {
            PublicValue.text_score += Random.Range(5, 15) * 10;
            text_len++;
            updateUI();
            Debug.Log("quick food!");
            Destroy(collision.gameObject);
            AddBody();
            EatFoodQuick();
            FoodCreator.Instance.CreateFood();
        }
        else if (collision.gameObject.CompareTag("food_slow"))
        {
            PublicValue.text_score += Random.Range(5, 15) * 10;
            text_len++;
            updateUI();
            Debug.Log("slow food!");
            Destroy(collision.gameObject);
            AddBody();
            EatFoodSlow();
            FoodCreator.Instance.CreateFood();
        }
        else if (collision.gameObject.CompareTag("food_nodie"))
        {
            PublicValue.text_score += Random.Range(5, 15) * 10;
            text_len++;
            updateUI();
            Debug.Log("nodie food!");
            Destroy(collision.gameObject);
            AddBody();
            EatFoodNodie();
            FoodCreator.Instance.CreateFood();
        }
        else if (collision.gameObject.CompareTag("food_opposite"))
        {
            PublicValue.text_score += Random.Range(5, 15) * 10;
            text_len++;
            updateUI();
            Debug.Log("opposite food!");
            Destroy(collision.gameObject);
            AddBody();
            EatFoodOpposite();
            FoodCreator.Instance.CreateFood();
        }
        else if (collision.gameObject.CompareTag("food_reverse"))
        {
            PublicValue.text_score += Random.Range(5, 15) * 10;
            text_len++;
            updateUI();
            Debug.Log("reverse food!");
            Destroy(collision.gameObject);
            // Reversal comes before AddBody so the new segment is appended at the new tail.
            reverseBody();
            AddBody();
            ClearAllEffect();
            FoodCreator.Instance.CreateFood();
        }
        else if (collision.gameObject.CompareTag("Body"))
        {
            // While the nodie effect is active, touching the body has no effect.
            if (nodie_effect == 0)
            {
                Debug.Log("body!");
                Die();
            }
        }
        else if (collision.gameObject.CompareTag("up"))
        {
            Debug.Log("up boarder!");
            // Mirrors the coordinate through 0 and moves one cell back inward, so y 318 becomes
            // -318 + 53 = -265 on the far side.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, -this.transform.localPosition.y + step, this.transform.localPosition.z);
        }
        else if (collision.gameObject.CompareTag("down"))
        {
            Debug.Log("down boarder!");
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, -this.transform.localPosition.y - step, this.transform.localPosition.z);
        }
        else if (collision.gameObject.CompareTag("left"))
        {
            Debug.Log("left boarder!");
            this.transform.localPosition = new Vector3(-this.transform.localPosition.x - step, this.transform.localPosition.y, this.transform.localPosition.z);
        }
        else if (collision.gameObject.CompareTag("right"))
        {
            Debug.Log("right boarder!");
            this.transform.localPosition = new Vector3(-this.transform.localPosition.x + step, this.transform.localPosition.y, this.transform.localPosition.z);
        }

        // Checked after every trigger, border hits included; the equality holds on the trigger
        // that eats food number maxBodyLen, and passGame then runs with time stopped.
        if (text_len == PublicValue.maxBodyLen)
        {
            setAllStop();
            passGame();
        }
    }

    /// <summary>
    /// A direction equal to the current heading is dropped; any other captured direction shortens
    /// the countdown by speed. Real time per FixedUpdate call grows as timeScale shrinks, so 4
    /// calls at 0.6, 3 at 0.4 and 2 at 0.2 wait about 6.7, 7.5 and 10 fixed timesteps of real time.
    /// </summary>
    void FixedUpdate()
    {
        if (PublicValue.eventList.Count > 0 && catch_event == 0)
        {
            if (PublicValue.eventList[0] == "upBtn" || PublicValue.eventList[0] == "downBtn" || PublicValue.eventList[0] == "leftBtn" || PublicValue.eventList[0] == "rightBtn")
            {
                if ((PublicValue.eventList[0] == "upBtn" && y == step) || (PublicValue.eventList[0] == "downBtn" && y == -step)
                || (PublicValue.eventList[0] == "leftBtn" && x == -step) || (PublicValue.eventList[0] == "rightBtn" && x == step)) {
                    PublicValue.eventList.RemoveAt(0);
                } else {
                    catch_event = 1;
                    if (my_time_scale >= time_scale_quick)
                    {
                        fixedUpdateCount = 4;
                    }
                    else if (my_time_scale <= time_scale_slow)
                    {
                        fixedUpdateCount = 2;
                    }
                    else
                    {
                        fixedUpdateCount = 3;
                    }
                }
            }
        }

        // Without input the snake steps every 10 calls; a turn captured at 3 is decremented to 2
        // in the same call, so the step comes two calls later.
        fixedUpdateCount--;
        if (fixedUpdateCount <= 0)
        {
            fixedUpdateCount = 10; // 最大似乎不能超过10

            int tmpX = 0;
            int tmpY = 0;
            // Turns the captured event into a unit direction and removes it from the queue in the
            // step that applies it.
            if (catch_event > 0 && PublicValue.eventList.Count > 0)
            {
                if (PublicValue.eventList[0] == "upBtn")
                {
                    tmpY = 1;
                }
                else if (PublicValue.eventList[0] == "downBtn")
                {
                    tmpY = -1;
                }
                else if (PublicValue.eventList[0] == "leftBtn")
                {
                    tmpX = -1;
                }
                else if (PublicValue.eventList[0] == "rightBtn")
                {
                    tmpX = 1;
                }
                PublicValue.eventList.RemoveAt(0);
                catch_event = 0;
            }
            // The opposite effect inverts the input after the capture check, so pressing up while
            // the effect is on turns the snake down.
            if (opposite_effect != 0)
            {
                tmpX = -tmpX;
                tmpY = -tmpY;
            }

            // Each turn is refused when it would reverse onto the body, for example up while y is
            // -step.
            if (tmpY > 0 && y != -step)
            {
                this.gameObject.transform.localRotation = Quaternion.identity;
                x = 0;
                y = step;
            }
            if (tmpY < 0 && y != step)
            {
                this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                x = 0;
                y = -step;
            }
            if (tmpX < 0 && x != step)
            {
                this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                x = -step;
                y = 0;
            }
            if (tmpX > 0 && x != -step)
            {
                this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                x = step;
                y = 0;
            }

            headPos = this.gameObject.transform.localPosition; // headPos是一个临时变量，没有什么特殊含义；
            this.gameObject.transform.localPosition = new Vector3(headPos.x + x, headPos.y + y, 0);
            // Runs from the tail forward so each segment copies its predecessor's cell before that
            // cell is overwritten; with 3 segments: [2] gets [1], [1] gets [0], and [0] gets the
            // head's old cell.
            for (int i = bodyList.Count - 2; i >= 0; i--)
            {
                bodyList[i + 1].localPosition = bodyList[i].localPosition;
            }
            bodyList[0].localPosition = headPos;

            // Publishes the head position and the body positions, posListLen entries in all.
            // posList must hold at least bodyList.Count + 1 entries.
            PublicValue.posList[0] = this.gameObject.transform.localPosition;
            for (int i = 0; i < bodyList.Count; i++)
            {
                PublicValue.posList[i + 1] = bodyList[i].localPosition;
            }
            PublicValue.posListLen = bodyList.Count + 1;
        }
    }

    /// <summary>
    /// Returns to base speed 0.4 and also resets the drift base to 0.4, so eating plain food while
    /// a drift is held leaves release at 0.4; both effect flags and the head sprite are reset too.
    /// </summary>
    private void ClearAllEffect()
    {
        my_time_scale = time_scale_origin;
        Time.timeScale = my_time_scale;
        time_scale_before_drift = time_scale_origin;
        nodie_effect = 0; opposite_effect = 0;
        this.gameObject.GetComponent<Image>().sprite = originSprites;
    }
    /// <summary>
    /// Clears any other effect first so only one effect lasts at a time, then sets both the speed
    /// and the drift base to 0.6.
    /// </summary>
    private void EatFoodQuick()
    {
        ClearAllEffect();
        this.gameObject.GetComponent<Image>().sprite = quickSprites;
        my_time_scale = time_scale_quick;
        Time.timeScale = my_time_scale;
        time_scale_before_drift = my_time_scale;
    }
    /// <summary>
    /// Clears any other effect first, then sets both the speed and the drift base to 0.2.
    /// </summary>
    private void EatFoodSlow()
    {
        ClearAllEffect();
        this.gameObject.GetComponent<Image>().sprite = slowSprites;
        my_time_scale = time_scale_slow;
        Time.timeScale = my_time_scale;
        time_scale_before_drift = my_time_scale;
    }
    /// <summary>
    /// Keeps base speed; only body hits are affected until the next effect-clearing food.
    /// </summary>
    private void EatFoodNodie()
    {
        ClearAllEffect();
        this.gameObject.GetComponent<Image>().sprite = nodieSprites;
        nodie_effect = 1;
    }
    /// <summary>
    /// Keeps base speed; FixedUpdate negates every applied direction while this flag is set.
    /// </summary>
    private void EatFoodOpposite()
    {
        ClearAllEffect();
        this.gameObject.GetComponent<Image>().sprite = oppositeSprites;
        opposite_effect = 1;
    }

    /// <summary>
    /// Shows the settings box; only the go-home result saves the score and loads the "start" scene,
    /// and any other result does nothing here.
    /// </summary>
    public void OnGameSettigClick()
    {
        Debug.Log("OnGameSettigClick");
        Common.MessageBoxGameSetting.Show(" ——————游戏设置——————", string.Format("更多游戏设置敬请期待\n欢迎加入官方QQ群: 123456789"), "继续游戏", "游戏主页面");

        Common.MessageBoxGameSetting.confim = () =>
        {
            Debug.Log("Result = " + MessageBoxGameSetting.Result);
            if (Common.MessageBoxGameSetting.Result == Common.GSMessageState.MessageState_GoHome)
            {
                Debug.Log("game setting return home page");
                SaveHighScore();
                SceneManager.LoadScene("start");
            }
        };
    }
    /// <summary>
    /// Shows the instructions box; its confirm handler only logs.
    /// </summary>
    public void OnGameExplainClick()
    {
        Debug.Log("OnGameExplainClick");
        Common.MessageBox.Show(MessageSizeType.MessageSizeType_800X500
        , " ——————游戏说明——————", string.Format("CrazySnake玩法\n穿墙水果: 穿墙不死\n加/减速水果: 加/减速状态\n反向水果: 方向键上下、左右颠倒\n逆转水果: 贪吃蛇首尾对调\n普通水果: 无特效\n--【点击中间游戏区域可以暂停游戏】--"), "继续游戏");


        Common.MessageBox.confim = () =>
        {
            Debug.Log("Result = " + MessageBox2.Result);
        };
    }
}
