using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour
{
    // Set by Next, read and cleared by Main_Menu to open the level panel.
    public static bool OnNextclick;

    public void OnNext_btn()
    {
        OnNextclick = true;
        SceneManager.LoadScene("MainMenu");
    }
}
