/*
 * Fills a one-button dialog from MessageBox's static title, content and button strings and wires
 * the button to MessageBox.Sure. The strings must be set before this Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Common;

public class UIMessage : MonoBehaviour
{
    public Text Title;
    public Text Content;
    public Button Sure;
    public Text SureText;
    // Start is called before the first frame update
    void Start()
    {
        Sure.onClick.AddListener(MessageBox.Sure);
        Title.text = MessageBox.TitleStr;
        Content.text = MessageBox.ContentStr;
        SureText.text = MessageBox.SureStr;
    }
}
