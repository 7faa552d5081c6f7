/*
 * Holds two static camera slots. Init records this camera's starting local position and
 * orthographic size, and needs a Camera on the same object.
 */
using UnityEngine;

public class BattleCamera : MonoBehaviour
{
    public static BattleCamera left_1_camera;
    public static BattleCamera right_2_camera;

    Vector3 start_position;
    float start_orthographic_size;

    public void Init()
    {
        start_position = transform.localPosition;
        start_orthographic_size = GetComponent<Camera>().orthographicSize;
    }
}
