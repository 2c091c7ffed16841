/*
 * Handles left clicks in the 3D view for the Camera on this GameObject. It raycasts from the
 * cursor, attaches RoteMen to "men" doors and counts those clicks, and remembers the last
 * "xiaoshebei" or "men" hit as dsObj. It also passes every hit to MapResponse and, in UIMenu's
 * isHJMXState, opens a sensor panel. The Delete key removes dsObj through ObjDrawLine and lowers
 * MapResponse's CloneCount, and a selected object is hover-highlighted every frame. The
 * MapResponse, UIMenu and ObjDrawLine singletons must exist before any click.
 */
using HighlightingSystem;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ObjScreenToWorld : MonoBehaviour
{
    public List<GameObject> objList = new List<GameObject>();
    public List<GameObject> objSList = new List<GameObject>();
    /// <summary>
    /// Update picks index 0 (yellow) for "xiaoshebei" and index 1 (red) for "men".
    /// </summary>
    public List<Color> colors = new List<Color>();

    private GameObject objClone;
    private GameObject mainObj;
    private GameObject showObj;
    public GameObject dsObj;

    //门的点击次数
    public int ClickNum;
    //是否旋转
    public bool isRote;
    //克隆出来的物体的下标
    public int ObjIndex;

    public static ObjScreenToWorld Instance;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // GameObject.Find only finds active objects; if it returns null, the child loops below
        // throw.
        mainObj = GameObject.Find("Models/xiaoshebei");
        showObj = GameObject.Find("Models/xiaoshebei_Show");

        colors.Add(Color.yellow);
        colors.Add(Color.red);
        colors.Add(Color.blue);
        colors.Add(Color.green);

        for (int i = 0; i < showObj.transform.childCount; i++)
        {
            objSList.Add(showObj.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < mainObj.transform.childCount; i++)
        {
            objList.Add(mainObj.transform.GetChild(i).gameObject);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Skips clicks that land on UI elements, so pressing a panel button does not also
            // select a scene object.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                RaycastHit hit;
                if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit))
                {
                    print(hit.transform.name);
                    if (hit.transform.tag=="men")
                    {
                        //如果门有的话  别加组件
                        if (hit.transform.gameObject.GetComponent<RoteMen>()==null)
                        {
                            hit.transform.gameObject.AddComponent<RoteMen>();
                            ClickNum++;
                        }
                        
                        //激活门旋转
                        isRote = true;

                        print("ClickNum:" + ClickNum);
                    }

                    if (hit.transform.gameObject.tag == "xiaoshebei" || hit.transform.gameObject.tag == "men")
                    {
                        // Clicks on objects with other tags leave the previous selection in place.
                        dsObj = hit.transform.gameObject;
                    }
                    MapResponse.Instance.RayInMainCamToTerrain(hit);
                    print(UIMenu.Instance.isHJMXState);
                    // In this state only a hit whose name is an integer string (a sensor's number)
                    // opens its panel.
                    if (UIMenu.Instance.isHJMXState && int.TryParse(hit.transform.name, out int index))
                    {
                        //开启右侧面板
                        UIMenu.Instance.ShowHJMXXXUI(index);
                    }
                }
            }
        }



        if (Input.GetKeyDown(KeyCode.Delete))
        {
            // Doors cannot be deleted. Returning here also skips the highlight step for this
            // frame.
            if (dsObj == null || dsObj.tag == "men")
            { 
                return; 
            }
            // Keeps CloneCount from dropping below zero.
            if (MapResponse.Instance.CloneCount!=0)
            {
                MapResponse.Instance.CloneCount--;
                UIMenu.Instance.SetPointNum();
            }
            // After Destroy runs, Unity's overloaded null comparison makes dsObj equal null, so
            // the highlight block below stops.
            ObjDrawLine.Instance.DelectCloneObj(dsObj, dsObj.transform.GetChild(0).gameObject);
        }

        if (dsObj!=null)
        {
            // GetComponentInParent searches dsObj and then its ancestors; Hover is reapplied every
            // frame while the object stays selected.
            Highlighter highlighter = dsObj.transform.GetComponentInParent<Highlighter>();
            switch (dsObj.tag)
            {
                case "xiaoshebei":
                    highlighter.Hover(colors[0]);
                    break;
                case "men":
                    highlighter.Hover(colors[1]);
                    break;
                default:
                    break;
            }
        }
    }
}
