using UnityEngine;
using Common;
using UnityEngine.UI;

public class home_moregame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    /// <summary>
    /// Opens the page outside the app, in the system browser.
    /// </summary>
    private void OnClick()
    {
        Debug.Log("load scence easy");
        Application.OpenURL("https://moregames.example/developer");
    }
}
