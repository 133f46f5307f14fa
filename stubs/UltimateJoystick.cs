// Stand-in for the on-screen joystick asset (a device): the host sets the axes where a finger would move the stick.
using UnityEngine;

public class UltimateJoystick : MonoBehaviour {
    public string joystickName;
    public float horizontalAxis;
    public float verticalAxis;

    static UltimateJoystick Find(string name) {
        foreach (UltimateJoystick joystick in FindObjectsOfType<UltimateJoystick>()) {
            if (joystick.joystickName == name) {
                return joystick;
            }
        }
        return null;
    }

    /// <summary>The horizontal axis of the joystick of that name, 0 where there is none.</summary>
    public static float GetHorizontalAxis(string name) => Find(name)?.horizontalAxis ?? 0f;

    public static float GetVerticalAxis(string name) => Find(name)?.verticalAxis ?? 0f;
}
