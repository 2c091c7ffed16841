using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 小地图：点击地图把Target移到地形上对应的位置；在地形上克隆传感器并编号
/// </summary>
public class MapResponse : MonoBehaviour, IPointerClickHandler
{
    public static MapResponse Instance;

    //已布置的传感器数量，也是下一个克隆物体的名字
    public int CloneCount;

    void Awake()
    {
        Instance = this;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The click is measured from the map's centre; TargetCantrol scales it by the map's size.
        RectTransform rect = GetComponent<RectTransform>();
        Vector2 pos = eventData.position - (Vector2)rect.position;
        TargetCantrol.Instance.Move(pos, rect.sizeDelta);
    }

    //从物体位置向下打射线
    public void RayInMainCamToTerrain(Transform trans)
    {
        RaycastHit hit;
        if (Physics.Raycast(trans.position, Vector3.down, out hit))
        {
            RayInMainCamToTerrain(hit);
        }
    }

    public void RayInMainCamToTerrain(RaycastHit hit)
    {
        // Only a hit on the terrain places a sensor, and only while cloning is on.
        if (!UIMenu.Instance.canClone || hit.transform.name != "Terrain")
        {
            return;
        }
        GameObject objClone = Instantiate(ObjScreenToWorld.Instance.objList[ObjScreenToWorld.Instance.ObjIndex]);
        objClone.SetActive(true);
        // The name is the sensor's number; HJMX taps parse it.
        objClone.name = CloneCount.ToString();
        objClone.transform.position = hit.point;

        ObjDrawLine.Instance.DrawCloneObjLine(objClone);
        ProducrtData.Instance.SetHJMXData(CloneCount);
        ProducrtData.Instance.SetHJMXPosition(CloneCount, hit.point);

        CloneCount++;
        UIMenu.Instance.SetPointNum();
    }
}
