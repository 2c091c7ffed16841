/*
 * Moves its object across the x–z plane by the arrow-key axes, at speed units per second.
 */
using UnityEngine;

/// <summary>
/// 方向键移动主相机；登录后才启用
/// </summary>
public class CameraControll : MonoBehaviour
{
    //每秒移动的距离
    public float speed = 50f;

    void Update()
    {
        transform.position += new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed * Time.deltaTime;
    }
}
