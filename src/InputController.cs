/*
 * Turns keyboard keys, on-screen button press and release events and, in joystick mode, a
 * cross-platform joystick axis into steering and throttle values plus brake, booster and wings
 * flags. On enable, a stored "selectionMode" preference picks whether the joystick or the button
 * UI is shown. All input paths write TargetHorizontal and TargetVerical through the small setter
 * methods. Each Update then copies TargetHorizontal into HorizontalAxis and sets VerticalAxis to 1
 * or -1 from the brake flag alone. Other scripts reach the instance through the static Static
 * field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    public float HorizontalAxis, VerticalAxis;
    /// <summary>
    /// Assigned only in Start, so any script reading it before this component's Start runs gets
    /// null.
    /// </summary>
    public static InputController Static;
    [SerializeField]
    private float AxisSpeed;
    [Range(-1,1)]
    public float TargetHorizontal;
    [Range(-1, 1)]
    public float TargetVerical;
    public bool isBrakesOn;
    public bool isbooster;
    private bool isJoyStickMode;

    public bool isWingsActive;
    public GameObject JoyStick_mode;
    public GameObject Button_mode;

    void OnEnable()
    {

        // Mode 1 shows the joystick and 2 shows the buttons; any other value, including 0 when the
        // key was never saved, leaves both objects and isJoyStickMode unchanged.
        if (PlayerPrefs.GetInt("selectionMode") == 1)
        {
            JoyStick_mode.SetActive(true);
            Button_mode.SetActive(false);

            isJoyStickMode = true;
            // Halves AxisSpeed, so 10 becomes 5; it halves again on every later enable in joystick
            // mode.
            AxisSpeed = AxisSpeed - (AxisSpeed / 2);

        }
        else if (PlayerPrefs.GetInt("selectionMode") == 2)
        {
            JoyStick_mode.SetActive(false);
            Button_mode.SetActive(true);
            isJoyStickMode = false;
        }

        // Handlers are added on enable and removed in OnDisable, so a disabled controller stops
        // reacting to button events.
        OnpointerDown.buttonDown += onButtonDown;
        OnpointerDown.buttonUp += onButtonUp;
    }


    void OnDisable()
    {
        OnpointerDown.buttonDown -= onButtonDown;
        OnpointerDown.buttonUp -= onButtonUp;
    }


    void onButtonDown(object obj, EventArgs args)
    {
        // Buttons are matched by the exact, case-sensitive text of obj.ToString(); unknown names
        // fall through and change nothing.
        switch (obj.ToString())
        {
            case "Forward":
                SetVerticalAxisToOne();
                break;
            case "backWard":
                SetVerticalAxisToMinuesOne();
                break;
            case "Left":
                SetHorizontalAxisToMinuesOne();
                break;
            case "Right":
                SetHorizontalAxisToOne();
                break;
            case "Brake":
                // The brake flag is what Update reads to force VerticalAxis to -1; the -1 target
                // is set as well.
                isBrakesOn = true;
                SetVerticalAxisToMinuesOne();
                break;
            case "Booster":
                // Booster turns on only when nitrous energy is above 0.2; its release always
                // clears it.
                if (Ace_IngameUiControl.Static.nitrousEnergy > 0.2f)
                {
                    isbooster = true;
                }
                break;
        }
    }
    void onButtonUp(object obj, EventArgs args)
    {
        switch (obj.ToString())
        {
            case "Forward":
                SetVerticalAxisToZero();
                break;
            case "backWard":
                SetVerticalAxisToZero();
                break;
            case "Left":
                SetHorizontalAxisToZero();
                break;
            case "Right":
                SetHorizontalAxisToZero();
                break;
            case "Brake":
                isBrakesOn = false;
                break;
            // Only cleared here; no code in this class sets it to true.
            case "Wings":
                isWingsActive = false;
                break;
            case "Booster":
                isbooster = false;
                break;

        }
    }

    void Start()
    {
        Static = this;
    }

    void Update()
    {
        Inputkeys();
        // Only the sign of the joystick axis counts, so 0.3 gives 1 and -0.01 gives -1, and this
        // overrides any key or button steering every frame.
        if (isJoyStickMode)
        {
            if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") > 0)
            {
                SetHorizontalAxisToOne();
            }
            else if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") < 0)
            {
                SetHorizontalAxisToMinuesOne();
            }
            else
            {
                SetHorizontalAxisToZero();
            }
        }

        HorizontalAxis = TargetHorizontal;
        // VerticalAxis depends only on isBrakesOn, not on TargetVerical.
        if (!isBrakesOn)
        {
            VerticalAxis = 1;
        }
        else
        {
            VerticalAxis = -1;
        }
    }

    public void SetVerticalAxisToOne()
    {
        TargetVerical = 1;
    }
    public void SetVerticalAxisToZero()
    {
        TargetVerical = 0;
    }

    public void SetVerticalAxisToMinuesOne()
    {
        TargetVerical = -1;
    }
    public void SetHorizontalAxisToOne()
    {
        TargetHorizontal = 1;
    }
    public void SetHorizontalAxisToMinuesOne()
    {
        TargetHorizontal = -1;
    }
    public void SetHorizontalAxisToZero()
    {
        TargetHorizontal = 0;
    }

    void Inputkeys()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
            SetVerticalAxisToOne();
        }
        // Releasing either key zeroes the vertical target even while the opposite key is still
        // held.
        if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W))
        {
            SetVerticalAxisToZero();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            SetVerticalAxisToMinuesOne();
        }
        if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S))
        {
            SetVerticalAxisToZero();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
        {
            SetHorizontalAxisToMinuesOne();
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A))
        {
            SetHorizontalAxisToZero();
        }


        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
        {
            SetHorizontalAxisToOne();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D))
        {
            SetHorizontalAxisToZero();
        }
    }


}
