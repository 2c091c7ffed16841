/*
 * Turns its door once, driven by ObjScreenToWorld's shared isRote flag and ClickNum. At count 1 it
 * rotates 120° about local z; at count 2 it rotates back and resets the count. It then removes
 * itself.
 */
using UnityEngine;

public class RoteMen : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        //旋转门120°
        if (ObjScreenToWorld.Instance.isRote && ObjScreenToWorld.Instance.ClickNum == 1)
        {

            transform.Rotate(0, 0, 120);
            ObjScreenToWorld.Instance.isRote = false;
            Destroy(GetComponent<RoteMen>());
        }
        //把门转回原来的角度
        if (ObjScreenToWorld.Instance.isRote && ObjScreenToWorld.Instance.ClickNum == 2)
        {

            transform.Rotate(0, 0, -120);
            ObjScreenToWorld.Instance.isRote = false;
            ObjScreenToWorld.Instance.ClickNum = 0;
            Destroy(GetComponent<RoteMen>());
        }
    }
}
