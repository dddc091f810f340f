/*
 * Fills a loading slider over time and switches to the "MainMenu" scene five seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{


    public Slider loading_Slider;
    bool isFilled;

    void Start()
    {
        isFilled= false;
        StartCoroutine("OnLoad");
    }

    void Update()
    {
        if(!isFilled)
        {
            // At 0.3 per second, a bar starting at 0 reaches 0.95 in about 3.2 seconds, before the
            // load fires.
            loading_Slider.value += Time.deltaTime*0.3f;
            if(loading_Slider.value >= 0.95f)
            {
                isFilled = true;
            }
        }
    }

    IEnumerator OnLoad()
    {
        yield return new WaitForSeconds(5);
        Application.LoadLevel("MainMenu");
    }
}
