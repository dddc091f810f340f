/*
 * Drives the main menu: switching panels, browsing three cars, storing the chosen car and level in
 * PlayerPrefs and loading the "GamePlay" scene after a short delay. On Start it raises
 * "Lock_level" to at least "Level", unlocks level buttons from it, reopens the level panel when
 * GamePlay.OnNextclick is set and shows a banner ad. The count field is the shared index of the
 * shown car, kept between 0 and 2 by the next and previous buttons and read by car selection.
 * Update hides car unlock buttons from "Car_unlock" every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Main_Menu : MonoBehaviour
{
    public GameObject play_panel, level_panel,selection_panel,loading_panel ;
    public GameObject car1, car1_info, car2, car2_info,car3,car3_info;
    public GameObject[] lock_btns;
    public  Button[] lvl_btns;
    public Slider loading_Slider;
    public GameObject unlock_car2_btn,unlock_car3_btn;
   
    int count = 0;
    bool isloading;
	
	void Start ()
    {
        isloading = false;
        count = 0;

        // Keeps the highest level reached: a saved Level of 5 with Lock_level 3 raises Lock_level
        // to 5.
        if (PlayerPrefs.GetInt("Lock_level") < PlayerPrefs.GetInt("Level"))
        {
            PlayerPrefs.SetInt("Lock_level", PlayerPrefs.GetInt("Level"));
        }
        // This unlocks buttons at indices 0 to Lock_level-2, so Lock_level 3 unlocks the first two. A
        // Lock_level of 0 or 1 unlocks none. Both arrays need at least Lock_level-1 entries.
        for (int i = 0; i < PlayerPrefs.GetInt("Lock_level")-1; i++)
        {
            lvl_btns[i].interactable = true;
            lock_btns[i].SetActive(false);
            
        }
        if(GamePlay.OnNextclick)
        {
            level_panel.SetActive(true);
            // The flag is cleared after use, so it opens the level panel for only one menu load.
            GamePlay.OnNextclick = false;
        }
        AdsManager.Instance.ShowLeftSmallBanner();
    }
	
	void Update ()
    {
        if (isloading)
        {
            // While loading, the slider gains 0.3 per second, about 0.9 over the three-second
            // wait.
            loading_Slider.value += Time.deltaTime * 0.3f;
        }
        // A value of 2 hides only the second car's unlock button and 3 hides both; other values
        // leave them as they are.
        if (PlayerPrefs.GetInt("Car_unlock") == 2)
        {
            unlock_car2_btn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Car_unlock") == 3)
        {
            unlock_car2_btn.SetActive(false);
            unlock_car3_btn.SetActive(false);
        }
	}
    public void OnPlay_btn()
    {
       
        selection_panel.SetActive(true);
        play_panel.SetActive(false);
    }
    public void OnBack_btn()
    {
        play_panel.SetActive(true);
        selection_panel.SetActive(false);
    }
    public void OnLevel_back_btn()
    {
        level_panel.SetActive(false);
        selection_panel.SetActive(true);

    }
    public void OnNext_btn()
    {
        // From 2 nothing happens; from 0 count becomes 1 and car2 with its info is shown.
        if (count < 2)
        {
            count ++;

            if (count == 0)
            {
                car1.SetActive(true);
                car1_info.SetActive(true);
                car2.SetActive(false);
                car2_info.SetActive(false);
                car3.SetActive(false);
                car3_info.SetActive(false);
            }
            if (count == 1)
            {
                car2.SetActive(true);
                car2_info.SetActive(true);
                car1.SetActive(false);
                car1_info.SetActive(false);
                car3.SetActive(false);
                car3_info.SetActive(false);
            }
            if (count == 2)
            {
                car2.SetActive(false);
                car2_info.SetActive(false);
                car1.SetActive(false);
                car1_info.SetActive(false);
                car3.SetActive(true);
                car3_info.SetActive(true);
            }
        }
    }
    public void OnPrevious_btn()
    {
        // Mirrors the next button: at 0 nothing happens, and from 2 count becomes 1 and car2 is
        // shown.
        if (count > 0)
        {
            count--;
            if (count == 0)
            {
                car1.SetActive(true);
                car1_info.SetActive(true);
                car2.SetActive(false);
                car2_info.SetActive(false);
                car3.SetActive(false);
                car3_info.SetActive(false);
            }
            if (count == 1)
            {
                car2.SetActive(true);
                car2_info.SetActive(true);
                car1.SetActive(false);
                car1_info.SetActive(false);
                car3.SetActive(false);
                car3_info.SetActive(false);
            }
            if (count == 2)
            {
                car2.SetActive(false);
                car2_info.SetActive(false);
                car1.SetActive(false);
                car1_info.SetActive(false);
                car3.SetActive(true);
                car3_info.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Index 0, 1 or 2 is stored as Car 1, 2 or 3.
    /// </summary>
    public void OnCarSelection_btn()
    {
        if (count == 0)
        {
            PlayerPrefs.SetInt("Car", 1);
           

        }
       
        if (count == 1)
        {
            PlayerPrefs.SetInt("Car", 2);
        }
        if (count == 2)
        {
            PlayerPrefs.SetInt("Car", 3);
        }
        
        level_panel.SetActive(true);
        selection_panel.SetActive(false);
    }
    public void OnRateus_btn()
    {
        Application.OpenURL("market://details?id=com.meldeno.racing.car.stunt.game");
    }
    public void OnMoregames_btn()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=The+MeldeNo");
    }
    public void OnExit_btn()
    {
        Application.Quit();
    }
    public void OnLevelSelection_btn(int num )
    {
        // The saved Level is what Start later uses to raise Lock_level.
        PlayerPrefs.SetInt("Level", num);
        loading_panel.SetActive(true);
        isloading = true;
        level_panel.SetActive(false);
        // The string must match the onload method name exactly; the scene loads three seconds
        // later while the slider fills.
        StartCoroutine("onload");
       
        AdsManager.Instance.ShowInterstitial();
    }
    IEnumerator onload()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("GamePlay");

    }
}
