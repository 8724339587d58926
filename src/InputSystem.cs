/*
 * Reads the keyboard every frame into keyboardInputData and raises WeaponButtonClickEvent on the
 * frame the A key goes down. The public steer, brake, gas, boost and pitch fields are not set in
 * this class.
 */
using UnityEngine;

public class InputSystem : SingletonMonoBehaviour<InputSystem>
{
    #region Events
    public delegate void WeaponButtonClickEventHandler();
    public static event WeaponButtonClickEventHandler WeaponButtonClickEvent = () => { };
    #endregion

    public float steer;
    public float brake;
    public float gas;
    public float boost;
    public float pitch;

    public InputData keyboardInputData;
    
    void Update()
    {
        //set keyboard input
        keyboardInputData = new InputData(Input.GetAxis("Vertical"), Mathf.Clamp01(-Input.GetAxis("Vertical")),
            Input.GetAxis("Horizontal"),
           Input.GetKey(KeyCode.F) ? 1f : 0f, GetPitchInput());

        if (Input.GetKeyDown(KeyCode.A))
        {
            WeaponButtonClickEvent();
        }
    }

    float GetPitchInput()
    {
        float pitchUp = Input.GetKey(KeyCode.Keypad8) ? 1 : 0;
        float pitchDown = Input.GetKey(KeyCode.Keypad2) ? -1 : 0;

        // Keypad 8 gives 1 and keypad 2 gives -1; holding both gives 0.
        return pitchUp + pitchDown;
    }
}
