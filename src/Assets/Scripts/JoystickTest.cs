using UnityEngine;

public class JoystickTest : MonoBehaviour
{
    Vector3 oPos;
    // Use this for initialization
    void Start ()
    {
        oPos = transform.position;
    }
	
    // Update is called once per frame
    void Update ()
    {
        Vector3 joystick = new Vector3 ();
        joystick.x = Input.GetAxis ("Horizontal0");
        joystick.y = Input.GetAxis ("Vertical0");
        // The offset is taken from the start position each frame rather than added up, so
        // releasing the stick returns the object to oPos.
        transform.position = new Vector3(oPos.x + joystick.x, oPos.y + joystick.y, oPos.z);
    }
}
