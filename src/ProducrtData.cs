/*
 * Keeps per-index sample data. SetHJMXData picks one DataStr entry at random and stores its
 * comma-split fields under the given index, and SetHJMXPosition stores a position per index. Both
 * add new keys and overwrite existing ones, and ClearAllData empties both maps.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProducrtData : MonoBehaviour
{
    public string[] DataStr = { "10,57,0.3,0.1,3", "10.5,55,1,0.1,3", "10.4,57,0.1,0.1,3", "10.6,55,0.9,0.1,2", "10.7,54,0.6,0.1,2", "11,54,0.2,0.1,2", "11.1,54,0,0.1,2", "11,55,1.5,0.1,3", "11.1,56,0.1,0.1,3", "10.4,60,0.4,0.1,3", "10.4,66,0.3,0.1,3", "10.6,66,0.1,0.1,3", "10.5,74,0.6,0.1,4", "10.5,72,0.6,0.1,4", "12,70,1.3,0.1,4", "12,69,0.7,0.1,4", "12.6,72,1.5,0.1,4", "12.4,79,0,0.1,4" };
    public Dictionary<int, string[]> Dic_HJMXData = new Dictionary<int, string[]>();
    public Dictionary<int, Vector3> Dic_HJMXPos = new Dictionary<int, Vector3>();
    public static ProducrtData Instance;
    
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Calling this again for the same index replaces the stored fields with a new random pick;
    /// each entry splits into five strings.
    /// </summary>
    public void SetHJMXData(int index)
    {
        // The integer max is exclusive, so this covers every entry.
        int indexS = Random.Range(0, DataStr.Length);
        string[] str = DataStr[indexS].Split(',');
        if (Dic_HJMXData.ContainsKey(index))
        {
            Dic_HJMXData[index] = str;
            return;
        }
        Dic_HJMXData.Add(index, str);
    }

    /// <summary>
    /// Uses add-or-replace, so a repeated index keeps only the latest position.
    /// </summary>
    public void SetHJMXPosition(int index,Vector3 v)
    {
        if (Dic_HJMXPos.ContainsKey(index))
        {
            Dic_HJMXPos[index] = v;
            return;
        }

        Dic_HJMXPos.Add(index, v);
    }

    public void ClearAllData()
    {
        Dic_HJMXData.Clear();
        Dic_HJMXPos.Clear();
    }

}
