/*
 * Runs the start screen: it merges the saved unlock level into PublicValue, starts ad setup after
 * a short delay, and only then makes its button open level select. A second handler shows the five
 * saved top scores in a MessageBox, and Escape quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MyPublic;
using UnityEngine.Events;
using AudioToolkit;

using Common;

public class home_start : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(initAd());
        int  lock_level_save = PlayerPrefs.GetInt("lock_level");
        // Keeps the larger of the in-memory and saved values, so returning to this screen never
        // lowers progress; a missing key reads as 0.
        PublicValue.lock_level = PublicValue.lock_level > lock_level_save?PublicValue.lock_level:lock_level_save;
        
    }

    IEnumerator initAd()
    {
        // Ad init and the click listener both wait 0.2 s, so presses made before then do nothing.
        yield return new WaitForSeconds(0.2f);
        PublicValue.AdsTest.InitAd(PublicValue.AdType);
        GetComponent<Button>().onClick.AddListener(OnClick);
    }     


    void OnClick()
    {
        PublicValue.level =1;
        PublicValue.text_score = 0;
        SceneManager.LoadScene("select_level");
    }

    public void OnHighScoreClick()
    {
        // Scores come from keys NO1 to NO5, and any missing key is shown as 0.
        MessageBox.Show(Common.MessageSizeType.MessageSizeType_800X500, " ——————最高分——————", "\nNO1  "+ PlayerPrefs.GetInt("NO1").ToString() +
                                                                                                "\nNO2  "+ PlayerPrefs.GetInt("NO2").ToString() +
                                                                                                "\nNO3  "+ PlayerPrefs.GetInt("NO3").ToString() +
                                                                                                "\nNO4  "+ PlayerPrefs.GetInt("NO4").ToString() +
                                                                                                "\nNO5  "+ PlayerPrefs.GetInt("NO5").ToString() + "\n", "返回");
        MessageBox.confim = () => {
			Debug.Log("Result = " + MessageBox2.Result);
		};
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
