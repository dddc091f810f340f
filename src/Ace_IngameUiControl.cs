using UnityEngine;

/// <summary>
/// The in-game UI. Other scripts reach the active instance through Static.
/// </summary>
public class Ace_IngameUiControl : MonoBehaviour
{
    public static Ace_IngameUiControl Static;
    // The nitrous left; full is 1.
    public float nitrousEnergy;

    void Start()
    {
        Static = this;
    }
}
