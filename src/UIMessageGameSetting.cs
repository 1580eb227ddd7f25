/*
 * Sets up the in-game settings dialog: Start copies the title, content and button labels from
 * MessageBoxGameSetting and routes Continue and home clicks to its static handlers. The strings
 * are read once at Start, so they must be assigned before the dialog appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Common;

public class UIMessageGameSetting : MonoBehaviour
{
    public Text Title;
    public Text Content;
    public Button ContinueBtn;
    public Toggle MusicToggle;
    public Toggle SoundToggle;
    public Button HomeBtn;
    public Text ContinueBtnText;
    public Text HomeBtnText;
    // Start is called before the first frame update
    void Start()
    {
        ContinueBtn.onClick.AddListener(MessageBoxGameSetting.Continue);
        HomeBtn.onClick.AddListener(MessageBoxGameSetting.GoHomePage);
        Title.text = MessageBoxGameSetting.TitleStr;
        Content.text = MessageBoxGameSetting.ContentStr;
        ContinueBtnText.text = MessageBoxGameSetting.ContinueStr;
        HomeBtnText.text = MessageBoxGameSetting.GoHomeStr;
    }
}
