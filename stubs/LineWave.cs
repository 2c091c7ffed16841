// Working replacement for LineWave, an asset script that draws a waving line to targetOptional:
// nothing is drawn; while it has a target, lengh is the distance between the two objects.
using UnityEngine;

public class LineWave : MonoBehaviour
{
    public GameObject targetOptional;
    public float lengh;

    void Update()
    {
        if (targetOptional != null)
        {
            lengh = Vector3.Distance(transform.position, targetOptional.transform.position);
        }
    }
}
