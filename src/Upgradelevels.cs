/*
 * Holds empty Start, Update and button click methods that do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgradelevels : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
	
    public void OnbuttonClick(string buttonname)
    {
    }
}
