using UnityEngine;

/// <summary>
/// 把克隆的物体移动到map对应的位置上
/// </summary>
public class TargetCantrol : MonoBehaviour
{
    public static TargetCantrol Instance;

    Vector3 OldPos;

    //其实是对应图上的坐标
    public Vector3 pointPos;

    void Awake()
    {
        Instance = this;
        // Captured once so the height offset is measured from the starting position rather than
        // accumulating across moves.
        OldPos = transform.localPosition;
    }
    void Start()
    {

    }
    void Update()
    {
    }

    //相当于设置位置
    public void Move(Vector3 mapPos,Vector2 mapSize)
    {
        // Maps map coordinates onto a 500-unit span centred at 250. For example mapSize.x=1000 and
        // mapPos.x=200 give 350. mapSize components must be nonzero.
        pointPos = new Vector3(500 / mapSize.x * mapPos.x + 250, OldPos.y+15, 500 / mapSize.y * mapPos.y + 250);

        transform.localPosition = pointPos;
        MapResponse.Instance.RayInMainCamToTerrain(transform);
    }
}
