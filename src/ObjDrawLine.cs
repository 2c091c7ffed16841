/*
 * Keeps lists of placed marker objects and their child-0 top objects, and chains each one's
 * LineWave target to the next so lines run between consecutive markers. Other scripts reach it
 * through the static Instance; Awake sets it, and Start creates the lists and loads the materials,
 * so calls made before Start would find null lists. DrawCloneObjLine and DelectCloneObj add and
 * remove markers and then relink both chains. SetObjForGjd builds a separate star of links around
 * a checked object, which NeteLineForTest later chains in green and ends at the "Models/fangziObj"
 * object. Each frame, Update shows each marker's floored line length as a label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjDrawLine : MonoBehaviour
{
    public List<GameObject> objList;
    public List<GameObject> topObjList;

    public List<GameObject> gjjdList;
    public List<GameObject> gjjdListTop;

    /// <summary>
    /// Set in Awake; if several instances wake, the last one wins.
    /// </summary>
    public static ObjDrawLine Instance;

    Material matBlue;
    Material matRed;
    Material matGreen;
    /// <summary>
    /// Found in Start and appended as the final link by NeteLineForTest.
    /// </summary>
    private GameObject FZ;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        objList = new List<GameObject>();
        topObjList = new List<GameObject>();
        gjjdList = new List<GameObject>();
        gjjdListTop = new List<GameObject>();

        // Resources.Load returns null when no such asset sits under a Resources folder; these
        // materials only serve as property sources for CopyPropertiesFromMaterial.
        matBlue = Resources.Load<Material>("blue");
        matGreen = Resources.Load<Material>("green");
        matRed = Resources.Load<Material>("red");
        FZ = GameObject.Find("Models/fangziObj");
    }

    void Update()
    {
        DistanceForObj();
    }

    /// <summary>
    /// Records checkedObj and its child 0, clears their own targets and turns the child blue. It
    /// then claims each "xiaoshebei" collider within dis of checkedObj's localPosition, skipping
    /// names that already contain "LinJu" and checkedObj itself.
    /// </summary>
    public void SetObjForGjd(GameObject checkedObj,float dis)
    {
        gjjdList.Add(checkedObj);
        gjjdListTop.Add(checkedObj.transform.GetChild(0).gameObject);
        
        checkedObj.GetComponent<LineWave>().targetOptional = null;
        checkedObj.transform.GetChild(0).GetComponent<LineWave>().targetOptional = null;
        checkedObj.transform.GetChild(0).GetComponent<Renderer>().material.CopyPropertiesFromMaterial(matBlue);

        List<GameObject> objL = new List<GameObject>();
        List<GameObject> objLTop = new List<GameObject>();

        Collider[] coll = Physics.OverlapSphere(checkedObj.transform.localPosition, dis);
        for (int i = 0; i < coll.Length; i++)
        {
            if (coll[i].gameObject.tag == "xiaoshebei")
            {
                if (!coll[i].gameObject.name.Contains("LinJu"))
                {
                    if (coll[i].gameObject.name != checkedObj.name)
                    {
                        checkedObj.GetComponent<LineWave>().lengh = 0;
                        // The rename marks the object as claimed, so the Contains check skips it
                        // in later calls; for example, "B" found near "A" becomes "ALinJu".
                        coll[i].gameObject.name = checkedObj.name + "LinJu";

                        objL.Add(coll[i].gameObject);
                        objLTop.Add(coll[i].transform.GetChild(0).gameObject);
                    }
                }
            }
        }

        // The claimed markers link to the gateway, and their top lines to its top line.
        GJJDNeteLine(objL, checkedObj);
        GJJDNeteLine(objLTop, checkedObj.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Unlike InitNeteLine, this makes every object in the list point at the same obj, giving a
    /// star rather than a chain; a null or empty list does nothing.
    /// </summary>
    public void GJJDNeteLine(List<GameObject> objLS, GameObject obj)
    {
        if (objLS != null && objLS.Count != 0)
        {
            for (int i = 0; i < objLS.Count; i++)
            {
                LineWave lw = objLS[i].GetComponent<LineWave>();

                objLS[i].GetComponent<LineRenderer>().material.CopyPropertiesFromMaterial(matBlue);
                objLS[i].GetComponent<Renderer>().material.shader = Shader.Find("FX/Flare");

                lw.targetOptional = obj;
            }
        }
    }



    /// <summary>
    /// Runs every frame from Update. It floors each marker's lengh and shows it on child 1 with an
    /// "m" suffix, so 12.7 shows "12m"; any length that floors to 0, such as 0.8, hides the label.
    /// </summary>
    public void  DistanceForObj()
    {
        for (int i = 0; i < objList.Count; i++)
        {
            float distanceForNextObj = Mathf.Floor(objList[i].GetComponent<LineWave>().lengh);
            if (distanceForNextObj!=0)
            {
                objList[i].transform.GetChild(1).gameObject.SetActive(true);
                objList[i].transform.GetChild(1).GetComponent<TextMesh>().text = distanceForNextObj + "m";
            }
            else
            {
                objList[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    //抽出公共方法
    public void InitNeteLine(List<GameObject> objLS)
    {
        // Chains the list in order: each item targets the next one and the last targets null. For
        // example, [A,B,C] gives A→B, B→C and C→none.
        if (objLS != null && objLS.Count != 0)
        {
            for (int i = 0; i < objLS.Count; i++)
            {
                LineWave lw = objLS[i].GetComponent<LineWave>();
                if (objLS.Count != i + 1)
                {
                    lw.targetOptional = objLS[i + 1];
                }
                else
                {
                    lw.targetOptional = null;
                }

            }
        }
    }
    //连线

    public void NeteLineForTest()
    {
        // Needs at least two recorded objects before it links anything.
        if (gjjdList.Count > 1)
        {
            if (gjjdList != null)
            {
                // Appending FZ and its child makes the chain end at that object.
                gjjdList.Add(FZ);

                gjjdListTop.Add(FZ.transform.GetChild(0).gameObject);


                NeteLineTest(gjjdList);
                NeteLineTest(gjjdListTop);
            }
        }
    }



    /// <summary>
    /// Uses the same next-item chaining as InitNeteLine, and also recolours each object's Renderer
    /// and LineRenderer green with the FX/Flare shader.
    /// </summary>
    public void NeteLineTest(List<GameObject> objLS)
    {
        if (objLS != null && objLS.Count != 0)
        {
            for (int i = 0; i < objLS.Count; i++)
            {
                LineWave lw = objLS[i].GetComponent<LineWave>();

                objLS[i].GetComponent<Renderer>().material.CopyPropertiesFromMaterial(matGreen);
                objLS[i].GetComponent<LineRenderer>().material.CopyPropertiesFromMaterial(matGreen);
                objLS[i].GetComponent<Renderer>().material.shader = Shader.Find("FX/Flare");

                if (objLS.Count != i + 1)
                {
                    lw.targetOptional = objLS[i + 1];
                }
                else
                {
                    lw.targetOptional = null;                    
                }
            }
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the object can still be removed from the
    /// lists. Relinking afterwards closes the gap: removing B from [A,B,C] makes A target C.
    /// </summary>
    public void DelectCloneObj(GameObject DsObj,GameObject DsTopObj)
    {
        Destroy(DsObj);
        objList.Remove(DsObj);
        topObjList.Remove(DsTopObj);
        
        if (objList.Count == 0)
        {
            objList.Clear();
            topObjList.Clear();
        }

        InitNeteLine(objList);
        InitNeteLine(topObjList);
    }

    /// <summary>
    /// Expects objClone to carry its top-line object as child 0.
    /// </summary>
    public void DrawCloneObjLine(GameObject objClone)
    {
        //获取克隆对象以及顶部线
        GameObject objToplineObj = objClone.transform.GetChild(0).gameObject;

        objList.Add(objClone);
        topObjList.Add(objToplineObj);

        // Relinking makes the previous last marker target the new one.
        InitNeteLine(objList);
        InitNeteLine(topObjList);
    }

    //删除所有克隆对象
    public void DelectAllCloneObj()
    {
        // Each top object added by DrawCloneObjLine is child 0 of a marker, so destroying the
        // markers removes the top objects too; both lists are then cleared.
        if (objList.Count != 0)
        {
            MapResponse.Instance.CloneCount = 0;
            for (int i = 0; i < objList.Count; i++)
            {
                Destroy(objList[i]);
            }

            objList.Clear();
            topObjList.Clear();
        }
    }
}
