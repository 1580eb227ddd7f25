/*
 * Drives the level-select screen: it finds nine level buttons under Canvas/ControlPanel by path,
 * wires their clicks, and paints each one as locked or unlocked from PublicValue.lock_level. Level
 * 1 is always open; level n (2 to 9) is open only when lock_level is greater than n, and every
 * open level loads the same scene, level1, after storing its number in PublicValue.level. Start
 * must run before updateImg, because it assigns the button fields and publishes the inspector
 * sprites to PublicValue, which updateImg reads back. The ad button can raise lock_level to 4 and
 * saves it to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MyPublic;

public class home_select_level : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector; Start copies them into PublicValue, and updateImg then reloads these
    /// fields from PublicValue.
    /// </summary>
    public Sprite lockSprites = null;
    public Sprite unlockSprites = null;

    /// <summary>
    /// Filled by Start from scene paths; updateImg dereferences them, so it must not run before
    /// Start.
    /// </summary>
    private GameObject level1btnObj;
    private GameObject level2btnObj;
    private GameObject level3btnObj;
    private GameObject level4btnObj;
    private GameObject level5btnObj;
    private GameObject level6btnObj;
    private GameObject level7btnObj;
    private GameObject level8btnObj;
    private GameObject level9btnObj;

    /// <summary>
    /// Repaints all nine buttons, setting both the sprite and the rich-text colour of the label.
    /// With lock_level 4, levels 1 to 3 get the unlock sprite and black numbers, and levels 4 to 9
    /// get the lock sprite and grey numbers.
    /// </summary>
    void updateImg()
    {
        lockSprites = PublicValue.lockSprites;
        unlockSprites = PublicValue.unlockSprites;

        Image btnImagePic;
        Text btnText;
        
        // Level 1 has no lock check and is always shown as unlocked.
        btnImagePic = level1btnObj.GetComponent<Image>(); 
        // Labels are looked up by path on each call, so if a button or its Text child is renamed
        // in the hierarchy, Find returns null and GetComponent throws.
        btnText = GameObject.Find("Canvas/ControlPanel/1/Text").GetComponent<Text>();
        btnImagePic.sprite = unlockSprites;
        btnText.text = "<color=#000000>" + "1" + "</color>"; 

        btnImagePic = level2btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/2/Text").GetComponent<Text>();
        // The test is strict: lock_level 2 leaves level 2 locked, and 3 opens it.
        if (PublicValue.lock_level >2)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "2" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"2"+ "</color>";
        }


        btnImagePic = level3btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/3/Text").GetComponent<Text>();
        if (PublicValue.lock_level >3)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "3" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"3"+ "</color>";
        }


        btnImagePic = level4btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/4/Text").GetComponent<Text>();
        if (PublicValue.lock_level >4)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "4" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"4"+ "</color>";
        }


        btnImagePic = level5btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/5/Text").GetComponent<Text>();
        if (PublicValue.lock_level >5)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "5" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"5"+ "</color>";
        }


        btnImagePic = level6btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/6/Text").GetComponent<Text>();
        if (PublicValue.lock_level >6)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "6" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"6"+ "</color>";
        }


        btnImagePic = level7btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/7/Text").GetComponent<Text>();
        if (PublicValue.lock_level >7)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "7" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"7"+ "</color>";
        }


        btnImagePic = level8btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/8/Text").GetComponent<Text>();
        if (PublicValue.lock_level >8)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "8" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"8"+ "</color>";
        }


        btnImagePic = level9btnObj.GetComponent<Image>();
        btnText = GameObject.Find("Canvas/ControlPanel/9/Text").GetComponent<Text>();
        // Level 9 opens only when lock_level is 10 or more.
        if (PublicValue.lock_level >9)
        {
            btnImagePic.sprite = unlockSprites;
            btnText.text = "<color=#000000>" + "9" + "</color>";
        }else{
            btnImagePic.sprite = lockSprites;
            btnText.text = "<color=#A8A8A8>" +"9"+ "</color>";
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        //图片传递
        PublicValue.lockSprites = lockSprites;
        // Published before updateImg runs, because updateImg reads the sprites back from
        // PublicValue.
        PublicValue.unlockSprites = unlockSprites;        
        //按键
        level1btnObj = GameObject.Find("Canvas/ControlPanel/1");
        // Each button is found by its name under ControlPanel and kept for updateImg; a missing
        // path makes GetComponent throw here.
        level1btnObj.GetComponent<Button>().onClick.AddListener(Level1BtnOnClick);
        level2btnObj = GameObject.Find("Canvas/ControlPanel/2");
        level2btnObj.GetComponent<Button>().onClick.AddListener(Level2BtnOnClick);
        level3btnObj = GameObject.Find("Canvas/ControlPanel/3");
        level3btnObj.GetComponent<Button>().onClick.AddListener(Level3BtnOnClick);
        level4btnObj = GameObject.Find("Canvas/ControlPanel/4");
        level4btnObj.GetComponent<Button>().onClick.AddListener(Level4BtnOnClick);
        level5btnObj = GameObject.Find("Canvas/ControlPanel/5");
        level5btnObj.GetComponent<Button>().onClick.AddListener(Level5BtnOnClick);
        level6btnObj = GameObject.Find("Canvas/ControlPanel/6");
        level6btnObj.GetComponent<Button>().onClick.AddListener(Level6BtnOnClick);
        level7btnObj = GameObject.Find("Canvas/ControlPanel/7");
        level7btnObj.GetComponent<Button>().onClick.AddListener(Level7BtnOnClick);
        level8btnObj = GameObject.Find("Canvas/ControlPanel/8");
        level8btnObj.GetComponent<Button>().onClick.AddListener(Level8BtnOnClick);
        level9btnObj = GameObject.Find("Canvas/ControlPanel/9");
        level9btnObj.GetComponent<Button>().onClick.AddListener(Level9BtnOnClick);
        //回主页按钮
        GameObject.Find("Canvas/ControlPanel/home").GetComponent<Button>().onClick.AddListener(HomeBtnOnClick);
        //解锁
        GameObject.Find("Canvas/ControlPanel/ad").GetComponent<Button>().onClick.AddListener(AdBtnOnClick);
        

        
        //更新图标
        updateImg();

        // 初始化一些广告
        PublicValue.AdsTest.LoadAd(PublicValue.AdType);
        // The ad for PublicValue.AdType is requested when the screen opens, before the ad button
        // can show it, and the event list is initialised after that.
        PublicValue.eventListInit();
    }

    /// <summary>
    /// Every level button loads the same scene, level1; the chosen level is passed through
    /// PublicValue.level, so it has to be set before LoadScene.
    /// </summary>
    private void Level1BtnOnClick()
    {
        PublicValue.level = 1;
        SceneManager.LoadScene("level1");
    }
    private void Level2BtnOnClick()
    {
        // Repeats the rule from updateImg, so clicks on a button painted as locked do nothing.
        if (PublicValue.lock_level>2)
        {
            PublicValue.level = 2;
            SceneManager.LoadScene("level1");
        }
    }
    private void Level3BtnOnClick()
    {
        if (PublicValue.lock_level>3)
        {
            PublicValue.level = 3;
            SceneManager.LoadScene("level1");
        }
    }
    private void Level4BtnOnClick()
    {
        if (PublicValue.lock_level>4)
        {
            PublicValue.level = 4;
            SceneManager.LoadScene("level1");
        }
    }
    private void Level5BtnOnClick()
    {
        if (PublicValue.lock_level>5)
        {
            PublicValue.level = 5;
            SceneManager.LoadScene("level1");
        }
    }
    private void Level6BtnOnClick()
    {
        if (PublicValue.lock_level>6)
        {
            PublicValue.level = 6;
            SceneManager.LoadScene("level1");
        }
    }
    private void Level7BtnOnClick()
    {
        if (PublicValue.lock_level>7)
        {
            PublicValue.level = 7;
            SceneManager.LoadScene("level1");
        }
    }
    private void Level8BtnOnClick()
    {
        if (PublicValue.lock_level>8)
        {
            PublicValue.level = 8;
            SceneManager.LoadScene("level1");
        }
    }
    private void Level9BtnOnClick()
    {
        if (PublicValue.lock_level>9)
        {
            PublicValue.level = 9;
            SceneManager.LoadScene("level1");
        }
    }

    private void HomeBtnOnClick()
    {
        SceneManager.LoadScene("start");
    }

    /// <summary>
    /// Unlocks levels 2 and 3 once: when lock_level is below 4, it calls ShowAd, then sets
    /// lock_level to 4 right after that call returns, saves it and repaints. At 4 or above, the
    /// button does nothing.
    /// </summary>
    private void AdBtnOnClick()
    {
        if (PublicValue.lock_level<4)
        {
            PublicValue.AdsTest.ShowAd(PublicValue.AdType);
            PublicValue.lock_level = 4;
            // Saved under the key that home_start and home_bestscore read, so the unlock survives
            // a restart.
            PlayerPrefs.SetInt ("lock_level",PublicValue.lock_level);
            updateImg();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Escape, which Unity also reports for the Android back button, returns to the start
        // scene.
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("start");
        }
        
    }
}
