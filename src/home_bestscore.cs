using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MyPublic;
using UnityEngine.Events;
using AudioToolkit;

using Common;

/// <summary>
/// Reads saved values when the scene starts; PlayerPrefs returns 0 for a key that was never set.
/// </summary>
public class home_bestscore : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        PublicValue.score_best = PlayerPrefs.GetInt("score_best");
        PublicValue.lock_level = PlayerPrefs.GetInt("lock_level");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
