/*
 * A two-button variant: Start copies MessageBox2's title, content and both button labels into the
 * dialog and routes Sure and Cancle clicks to MessageBox2's handlers. The values are read once, so
 * later changes to the static strings are not shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Common;

public class UIMessage2 : MonoBehaviour
{

    public Text Title;
    public Text Content;
    public Button Sure;
    public Button Cancle;
    public Text SureText;
    public Text CancleText;
    // Start is called before the first frame update
    void Start()
    {
        Sure.onClick.AddListener(MessageBox2.Sure);
        Cancle.onClick.AddListener(MessageBox2.Cancle);
        Title.text = MessageBox2.TitleStr2;
        Content.text = MessageBox2.ContentStr2;
        SureText.text = MessageBox2.SureStr2;
        CancleText.text = MessageBox2.CancleStr2;
    }
}
