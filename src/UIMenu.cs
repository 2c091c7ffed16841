/*
 * Drives a menu of toggles, dropdowns and buttons. Start finds them by path under MainMenu and
 * wires each to a handler, so the hierarchy names must match. Toggles refill dropdowns and rebind
 * their handlers. Dropdown picks write shared state (disTanceF,
 * ObjScreenToWorld.Instance.ObjIndex, isSuc) that later buttons read. CGQSubFuc passes when
 * MapResponse.Instance.CloneCount reaches a minimum for the chosen distance and three selection
 * toggles are on, then shows SucItem or LosItem. SetSYBG builds a scored report from CGQXZList and
 * the ProducrtData rows. Awake publishes the component as Instance for other scripts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIMenu : MonoBehaviour 
{
    public GameObject MainObj;
    public GameObject MainMenu;
    GameObject CGQMenu;
    GameObject CGQXXMenu;
    GameObject CGQJJ;
    GameObject CGQTXSL;
    GameObject CGQFGKZ;

    /// <summary>
    /// Update shows a non-empty value in UserTxt and then clears it, so a name set from elsewhere
    /// is written once on the next frame.
    /// </summary>
    public string UserName = "";

    GameObject TXMenu;
    Dropdown dropCGQXX;
    Dropdown dropDis;
    Dropdown dropTBJG;
    InputField CountInput;
    GameObject CGQTogs;
    GameObject MenuTogs;
    GameObject ZJJDTogs;
    Text UserTxt;

    /// <summary>
    /// Index 0 is a prompt; DropCGQXXOnClick maps each index 1 to 15 to an object slot, so this
    /// order must match its switch.
    /// </summary>
    string[] CGQNames = { "请查看传感器类型","百叶箱","DS18B20","热敏传感器","红外温度传感器","DHT11","DHT12", 
                              "DHT22","BEM280","485风速传感器","PG210雨量计","翻斗式雨量计","光照度传感器","烟雾传感器","火焰传感器","大气压力传感器"};
    /// <summary>
    /// DropCGQJLOnClick turns these indices into 0, 25, 50, 75 and 100; the prompt's 0 matches no
    /// case in CGQSubFuc, so a submit then fails.
    /// </summary>
    string[] DisNames = { "请选择传感器间距", "25m", "50m", "75m", "100m" };
    /// <summary>
    /// DropWLTBOnClick sets isSuc true only for indices 2 and 3.
    /// </summary>
    string[] TBJGNames = { "请选择拓扑结构","星型结构", "网型结构" ,"树型结构"};

    /// <summary>
    /// Assigned in Awake, so it is ready before any Start runs; with several instances the last
    /// Awake wins.
    /// </summary>
    public static UIMenu Instance; 
    /// <summary>
    /// Set by either clone button and cleared on any section or main toggle change, and by
    /// LosSubFuc in step 1.
    /// </summary>
    public bool canClone;

    public float disTanceF;
    public int CGQCount;

    /// <summary>
    /// Shared pass flag, written both by the topology dropdown and by CGQSubFuc; ZWTestBtnClick
    /// shows whichever value was written last.
    /// </summary>
    public bool isSuc;

    /// <summary>
    /// Stays 0 until main Tog6 or Tog7 turns on; LosSubFuc acts only when it is 1.
    /// </summary>
    int StepNum;

    GameObject SucItem,LosItem;

    public AudioClip[] myMusicArray;
    public Transform CGQXXTextItem;
    public Transform HJMXParentTrans;
    public Transform CGQTogsItem;

    public GameObject HJMXItem;
    public GameObject Player;
    public GameObject CGQXXXItem;

    /// <summary>
    /// True only after main Tog8 turns on, because every main toggle change first resets it.
    /// </summary>
    public bool isHJMXState;

    void Awake() { Instance = this; } 
    /// <summary>
    /// Each Find path must exist, or a NullReferenceException stops the rest of the wiring;
    /// PlayAudio(0) also needs a non-empty myMusicArray and an AudioSource on MainObj.
    /// </summary>
    void Start () 
	{
		UserTxt = MainMenu.transform.Find ("Menu/UserName").GetComponent<Text> ();
		MenuTogs = MainMenu.transform.Find ("Menu/Togs").gameObject;
		
		TXMenu = MainMenu.transform.Find ("TXItem").gameObject;
		
		CGQMenu = MainMenu.transform.Find ("CGQItem").gameObject;
		CGQXXMenu = CGQMenu.transform.Find ("CGQXX").gameObject;
		CGQJJ = CGQMenu.transform.Find ("CGQJJ").gameObject;
		CGQTXSL = CGQMenu.transform.Find ("TXSL").gameObject;
		CGQFGKZ = CGQMenu.transform.Find ("FGKZ").gameObject;
		
		dropCGQXX = CGQXXMenu.transform.Find ("Dropdown").GetComponent<Dropdown> ();
		dropDis = CGQJJ.transform.Find ("Dropdown").GetComponent<Dropdown> ();
		CountInput = CGQTXSL.transform.Find ("InputField").GetComponent<InputField> ();
		// CGQCount changes only when editing ends, not on each keystroke.
		CountInput.onEndEdit.AddListener(CountInputChanged);
		
		CGQFGKZ.transform.Find ("BtnClone").GetComponent<Button> ().onClick.AddListener (BtnCloneOnClick);
		CGQFGKZ.transform.Find ("BtnCloneAll").GetComponent<Button> ().onClick.AddListener (BtnCloneALLOnClick);
		
		CGQTogs = CGQMenu.transform.Find ("Togs").gameObject;
		ChangeCGQTogs ();

		ChangeMainTogs ();


		PlayAudio (0);

		CGQMenu.transform.Find ("BtnSub").GetComponent<Button> ().onClick.AddListener (CGQSubFuc);


		SucItem = MainMenu.transform.Find ("GGItem/Suc").gameObject;
		LosItem = MainMenu.transform.Find ("GGItem/Los").gameObject;
		LosItem.transform.Find ("BtnSub").GetComponent<Button> ().onClick.AddListener (LosSubFuc);



		TXMenu.transform.Find ("Item2/Yes").GetComponent<Button> ().onClick.AddListener (SetGJJDBtnClick);


		TXMenu.transform.Find ("Item4/Yes").GetComponent<Button> ().onClick.AddListener (ZWTestBtnClick);

		dropTBJG = TXMenu.transform.Find ("Item1/Dropdown").GetComponent<Dropdown> ();


		// Refills the topology dropdown only when the toggle turns on.
		TXMenu.transform.Find ("Tog1").GetComponent<Toggle> ().onValueChanged.AddListener ((bool value) => {TBJGTogValueChanged (value);});


		ChangeCGQXZTogs ();

	}
	void Update()
	{
		if (UserName != "") 
		{
			UserTxt.text = UserName;
			UserName = "";
		}
		// GetKey is true on every frame while the key is held.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	void TBJGTogValueChanged(bool isOn)
	{
		if (isOn) {
			InitDropDwon (dropTBJG, TBJGNames, 2);
		}
	}

    /// <summary>
    /// An empty field gives 0; text that is not a whole number within int range makes int.Parse
    /// throw, leaving CGQCount unchanged.
    /// </summary>
    void CountInputChanged(string val)
    {
        if (val != "")
        {
            CGQCount = int.Parse(val);
        }
        else
        {
            CGQCount = 0;
        }
    }

    void ChangeCGQTogs()
    {
        for (int i = 0; i < CGQTogs.transform.childCount; i++)
		{
			Toggle m_Toggle = CGQTogs.transform.GetChild (i).GetComponent<Toggle>();
			// m_Toggle is declared inside the loop, so each delegate captures its own toggle
			// rather than the last one.
			m_Toggle.onValueChanged.AddListener (delegate (bool value) {ToggleValueChangedCGQ (m_Toggle,value);});
		}
    }

    void ToggleValueChangedCGQ(Toggle tog, bool isOn)
    {
        // Any change, on or off, cancels clone mode before the tab's own action runs.
        canClone = false;
        if (isOn)
        {
            // Matches by GameObject name, so renamed children lose their action; Tog3 does
            // nothing.
            switch (tog.name)
            {
                case "Tog1":
                    InitDropDwon(dropCGQXX, CGQNames, 0);
                    break;
                case "Tog2":
                    InitDropDwon(dropDis, DisNames, 1);
                    break;
                case "Tog3":
                    break;
                case "Tog4":
                    SetPointNum();
                    break;
            }
        }
    }

    void ChangeMainTogs()
    {
        for (int i = 0; i < MenuTogs.transform.childCount; i++)
        {
            Toggle m_Toggle = MenuTogs.transform.GetChild(i).GetComponent<Toggle>();
            m_Toggle.onValueChanged.AddListener(delegate (bool value) { ToggleValueChangedMain(m_Toggle, value); });
        }
    }

    void ToggleValueChangedMain(Toggle tog, bool isOn)
    {
        canClone = false;
        isHJMXState = false;
        if (isOn)
        {
            switch (tog.name)
            {
                case "Tog1":
                    SetSYBG ();
                    break;
                case "Tog2":
                    break;
                case "Tog3":
                    break;
                case "Tog4":
                    break;
                case "Tog5":
                    break;
                case "Tog6":
                    // Step 1 makes LosSubFuc clear clones, hide objects and reset data straight
                    // away.
                    StepNum = 1;
                    LosSubFuc ();
                    break;
                case "Tog7":
                    StepNum = 2;
                    break;
                case "Tog8":
                    isHJMXState = true;
                    break;
            }
        }
    }
    /// <summary>
    /// indexFuc picks the handler: 0 for sensor type, 1 for distance, 2 for topology; any other
    /// value leaves the dropdown with no handler. names must not be empty, because names[0] fills
    /// the caption.
    /// </summary>
    public void InitDropDwon(Dropdown drop, string[] names, int indexFuc)
    {
        drop.options.Clear();
        Dropdown.OptionData tip;
        for (int i = 0; i < names.Length; i++)
        {
            //创建Optiondata对象  对象有两个变量 text  和  image
            tip = new Dropdown.OptionData();
            //覆盖Optiondata中text的值
            tip.text = names[i];
            //把 对象添加到Option集合中
            drop.options.Add(tip);
        }

        drop.value = 0;
        drop.captionText.text = names[0];


        // The tab may be turned on again, so the handler from the last time is taken off first.
        drop.onValueChanged.RemoveAllListeners();
        switch (indexFuc)
        {
            case 0:
                drop.onValueChanged.AddListener (DropCGQXXOnClick);
                break;
            case 1:
                drop.onValueChanged.AddListener (DropCGQJLOnClick);
                break;
            case 2:
                drop.onValueChanged.AddListener (DropWLTBOnClick);
                break;
        }

        drop = null;
    }
    void DropWLTBOnClick(int index)
    {
        switch (index)
        {
            case 0:
                isSuc = false;
                break;
            case 1:
                isSuc = false;
                break;
            case 2:
                print(11111111);
                isSuc = true;
                break;
            case 3:
                isSuc = true;
                break;
        }
    }
    void DropCGQXXOnClick(int index)
    {
        // Hides every object first, so at most one slot is active afterwards.
        for (int i = 0; i < ObjScreenToWorld.Instance.objSList.Count; i++)
        {
            ObjScreenToWorld.Instance.objSList[i].SetActive(false);
        }

        switch (index)
        {
            case 0:
                // The prompt leaves everything hidden and keeps the previous ObjIndex.
                return;
            case 1:
                ObjScreenToWorld.Instance.ObjIndex = 0;
                break;
            // Several choices share a slot: indices 2 to 8 all use slot 1, and 10 and 11 both use
            // slot 3.
            case 2:
                ObjScreenToWorld.Instance.ObjIndex = 1;
                break;
            case 3:
                ObjScreenToWorld.Instance.ObjIndex = 1;
                break;
            case 4:
                ObjScreenToWorld.Instance.ObjIndex = 1;
                break;
            case 5:
                ObjScreenToWorld.Instance.ObjIndex = 1;
                break;
            case 6:
                ObjScreenToWorld.Instance.ObjIndex = 1;
                break;
            case 7:
                ObjScreenToWorld.Instance.ObjIndex = 1;
                break;
            case 8:
                ObjScreenToWorld.Instance.ObjIndex = 1;
                break;
            case 9:
                ObjScreenToWorld.Instance.ObjIndex = 2;
                break;
            case 10:
                ObjScreenToWorld.Instance.ObjIndex = 3;
                break;
            case 11:
                ObjScreenToWorld.Instance.ObjIndex = 3;
                break;
            case 12:
                ObjScreenToWorld.Instance.ObjIndex = 4;
                break;
            case 13:
                ObjScreenToWorld.Instance.ObjIndex = 5;
                break;
            case 14:
                ObjScreenToWorld.Instance.ObjIndex = 6;
                break;
            case 15:
                ObjScreenToWorld.Instance.ObjIndex = 7;
                break;
        }

        // objSList needs at least 8 entries, since slots go up to 7.
        ObjScreenToWorld.Instance.objSList[ObjScreenToWorld.Instance.ObjIndex].SetActive(true);
    }
    /// <summary>
    /// Example: picking "50m" at index 2 sets disTanceF to 50, which CGQSubFuc and SetGJJDBtnClick
    /// read.
    /// </summary>
    void DropCGQJLOnClick(int index)
    {
        switch (index)
        {
            case 0:
                disTanceF = 0;
                break;
            case 1:
                disTanceF = 25;
                break;
            case 2:
                disTanceF = 50;
                break;
            case 3:
                disTanceF = 75;
                break;
            case 4:
                disTanceF = 100;
                break;
        }
    }
    void BtnCloneOnClick()
    {
        canClone = true;
    }
    void BtnCloneALLOnClick()
    {
        canClone = true;
    }

    public bool isCloneHJMXText;

    /// <summary>
    /// The switch compares the float exactly with 25, 50, 75 and 100, needing 168, 42, 20 or 12
    /// clones. Example: at 50 with CloneCount 41 the submit fails; at 42 it passes only if
    /// CheckCGQXZSuc is true. Any other distance, including 0, fails.
    /// </summary>
    public void CGQSubFuc()
    {
        isSuc = false;
        switch (disTanceF)
        {
            case 25:
                if (MapResponse.Instance.CloneCount >= 168)
                {
                    isSuc = CheckCGQXZSuc();
                }
                break;
            case 75:
                if (MapResponse.Instance.CloneCount >= 20)
                {
                    isSuc = CheckCGQXZSuc();
                }
                break;
            case 50:
                if (MapResponse.Instance.CloneCount >= 42)
                {
                    isSuc = CheckCGQXZSuc();
                }
                break;
            case 100:
                if (MapResponse.Instance.CloneCount >= 12)
                {
                    isSuc = CheckCGQXZSuc ();
                }
                break;
        }

        // Lets the next SetSYBG write the sensor list once after a passing submit.
        isCloneHJMXText = isSuc;
        ShowSucItem(isSuc);
    }

    /// <summary>
    /// Exactly one of the two result panels is visible afterwards.
    /// </summary>
    void ShowSucItem(bool val)
    {
        SucItem.SetActive(val);
        LosItem.SetActive(!val);
    }
    /// <summary>
    /// Runs from the LosItem button and from main Tog6. Only step 1 resets anything: it deletes
    /// clones, hides the sensor objects, empties the count field and clears ProducrtData.
    /// </summary>
    void LosSubFuc()
    {
        switch (StepNum)
        {
            case 1:
                ObjDrawLine.Instance.DelectAllCloneObj();
                for (int i = 0; i < ObjScreenToWorld.Instance.objSList.Count; i++)
                {
                    ObjScreenToWorld.Instance.objSList[i].SetActive(false);
                }
                CountInput.text = "";
                canClone = false;
                ProducrtData.Instance.ClearAllData();
                break;
            case 2:
                break;
        }
    }
    /// <summary>
    /// Does nothing until ObjScreenToWorld has a dsObj, and passes the current distance choice.
    /// </summary>
    void SetGJJDBtnClick()
    {
        if (ObjScreenToWorld.Instance.dsObj != null)
        {
            ObjDrawLine.Instance.SetObjForGjd(ObjScreenToWorld.Instance.dsObj, disTanceF);
        }
    }
    void ZWTestBtnClick()
    {
        ShowSucItem(isSuc);
    }

    //播放音频
    public void PlayAudio(int index)
    {
        // Stop then Play restarts the clip even when the same one is already playing; index must
        // be within myMusicArray.
        MainObj.GetComponent<AudioSource>().clip = myMusicArray[index];
        MainObj.GetComponent<AudioSource>().Stop();
        MainObj.GetComponent<AudioSource>().Play();
    }


	void ChangeCGQXZTogs()
	{
		for (int i = 0; i < CGQTogsItem.childCount; i++)
		{
			Toggle m_Toggle = CGQTogsItem.GetChild (i).GetComponent<Toggle>();
			m_Toggle.onValueChanged.AddListener (delegate (bool value) {ToggleValueChangedCGQXZ (m_Toggle,value);});
		}
	}

	/// <summary>
	/// Toggle names must be integers for int.Parse. The list keeps each number once, in the order
	/// the toggles were turned on, and SetSYBG prints it in that order.
	/// </summary>
	void ToggleValueChangedCGQXZ(Toggle tog, bool isOn)
	{
		if (isOn) 
		{
			if (!CGQXZList.Contains (int.Parse (tog.name))) 
			{
				CGQXZList.Add(int.Parse (tog.name));
			}
		}
		else
		{
			if (CGQXZList.Contains (int.Parse (tog.name))) 
			{
				CGQXZList.Remove (int.Parse (tog.name));
			}
		}
	}
    public List<GameObject> ItemCloneList = new List<GameObject>();

	public List<int> CGQXZList = new List<int>();

	/// <summary>
	/// Reads the live state of children 0, 6 and 7 rather than CGQXZList, so CGQTogsItem needs at
	/// least 8 children.
	/// </summary>
	public bool CheckCGQXZSuc()
	{
        Toggle tog1 = CGQTogsItem.GetChild(0).GetComponent<Toggle>();
        Toggle tog2 = CGQTogsItem.GetChild(6).GetComponent<Toggle>();
        Toggle tog3 = CGQTogsItem.GetChild(7).GetComponent<Toggle>();

        if (tog1.isOn && tog2.isOn && tog3.isOn)
        {
            return true;
        }
        return false;
	}

	/// <summary>
	/// Setting isOn to false fires each toggle's onValueChanged when it changes, so
	/// ToggleValueChangedCGQXZ also empties CGQXZList.
	/// </summary>
	public void CloseALLCGQXZTogs()
	{
		for (int i = 0; i < CGQTogsItem.childCount; i++) {
			CGQTogsItem.GetChild (i).GetComponent<Toggle> ().isOn = false;
		}
	}
    /// <summary>
    /// Unknown indices are ignored; CGQXXTextItem needs at least as many children as the row has
    /// strings.
    /// </summary>
    public void ShowHJMXXXUI(int index)
    {
        if (!ProducrtData.Instance.Dic_HJMXData.ContainsKey(index))
            return;

        CGQXXXItem.SetActive (true);

        string[] strArray = ProducrtData.Instance.Dic_HJMXData[index];

        for (int i = 0; i < strArray.Length; i++) {
            CGQXXTextItem.GetChild(i).GetComponent<Text>().text = strArray[i];
        }
    }
    /// <summary>
    /// Destroys the previous rows and then builds one per entry. Keys are looked up as 0 to
    /// Count-1, so Dic_HJMXData keys must run from 0 with no gaps; element 4 of each row is shown.
    /// </summary>
    public void BtnCKQBXXClick()
    {
        if (ItemCloneList.Count > 0)
        {
            for (int i = 0; i < ItemCloneList.Count; i++)
            {
                Destroy(ItemCloneList[i]);
            }
            ItemCloneList.Clear();
        }

        for (int i = 0; i < ProducrtData.Instance.Dic_HJMXData.Count; i++)
        {
            GameObject tmpItem = Instantiate(HJMXItem, HJMXParentTrans);
            tmpItem.transform.localScale = Vector3.one;
            ItemCloneList.Add(tmpItem);
            tmpItem.SetActive(true);

            tmpItem.transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
            tmpItem.transform.GetChild(1).GetComponent<Text>().text = ProducrtData.Instance.Dic_HJMXData[i][4];

            LevelButtonEvent tmpEle = tmpItem.transform.GetChild(2).GetComponent<LevelButtonEvent>();
            tmpEle.id = i;
            // Each instance is new, so its button gets the handler once and reports its row number
            // i to BtnDWClick.
            tmpEle.onLevelButtonOnClick += BtnDWClick;
        }


    }

    /// <summary>
    /// Moves Player only when a position is stored for that row.
    /// </summary>
    public void BtnDWClick(int index)
    {
        if (ProducrtData.Instance.Dic_HJMXPos.ContainsKey(index))
        {
            Player.transform.localPosition = ProducrtData.Instance.Dic_HJMXPos[index];
        }
    }
    public int CGQScore;
    public Text CGQText;
    public Text ScoreText;
    public Text CGQSocreText;
    public Text HJDJScoreText;
    public Text TimeText;
    /// <summary>
    /// The starting 20 is replaced whenever SetSYBG runs.
    /// </summary>
    public int HJDJScore = 20;
    public GameObject SYBGItem;
    public List<GameObject> SYBGItemCloneList = new List<GameObject>();
    public GameObject SYBGParentTrans;

    /// <summary>
    /// Scores are chained: 0 must be selected before 6 counts, and 6 before 7. Each step adds 20 or
    /// 10 to CGQScore and 18 or 19 to HJDJScore, since Random.Range's int maximum is exclusive.
    /// Example: {0,6} gives 30 plus 36 to 38, a total of 66 to 68. Without 0, or with no data rows,
    /// every score is 0 and no rows are built.
    /// </summary>
    public void SetSYBG()
    {
        // Shows the current local date as year/month/day, zero-padded to 4, 2 and 2 digits.
        TimeText.text = string.Format("{0:D4}/{1:D2}/{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

        if (SYBGItemCloneList.Count > 0)
        {
            for (int i = 0; i < SYBGItemCloneList.Count; i++)
            {
                Destroy(SYBGItemCloneList[i]);
            }
            SYBGItemCloneList.Clear();
        }

        CGQScore = 0;
        HJDJScore = 0;

        if (CGQXZList.Count > 0 && ProducrtData.Instance.Dic_HJMXData.Count > 0)
        {
            if (CGQXZList.Contains(0))
            {
                CGQScore += 20;
                HJDJScore += UnityEngine.Random.Range(18, 20);

                if (CGQXZList.Contains(6))
                {
                    CGQScore += 10;
                    HJDJScore += UnityEngine.Random.Range(18, 20);

                    if (CGQXZList.Contains(7))
                    {
                        CGQScore += 10;
                        HJDJScore += UnityEngine.Random.Range(18, 20);
                    }
                }
            }

            // CGQXZList values index these 8 entries, so selection toggle names must be 0 to 7.
            string[] cgqArry = { "温湿度传感器", "烟雾传感器", "光照传感器", "火焰传感器", "大气压力传感器", "风向传感器", "雨量传感器", "风速传感器" };

            // The list text is rewritten once per passing submit; otherwise the earlier text
            // stays.
            if (isCloneHJMXText)
            {
                CGQText.text = "";
                for (int j = 0; j < CGQXZList.Count; j++)
                {
                    // Adds a separator after every entry, including the last.
                    CGQText.text += cgqArry[CGQXZList[j]] + "、";
                }
                isCloneHJMXText = false;
            }

            for (int i = 0; i < ProducrtData.Instance.Dic_HJMXData.Count; i++)
            {
                GameObject tmpItem = Instantiate(SYBGItem, SYBGParentTrans.transform);
                tmpItem.transform.localScale = Vector3.one;
                SYBGItemCloneList.Add(tmpItem);
                tmpItem.SetActive(true);

                tmpItem.transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
                tmpItem.transform.GetChild(1).GetComponent<Text>().text = ProducrtData.Instance.Dic_HJMXData[i][4];
            }
        }

        CGQSocreText.text = CGQScore.ToString();
        HJDJScoreText.text = HJDJScore.ToString();

        ScoreText.text = (CGQScore + HJDJScore).ToString();
    }
    public Text pointCountText;
    public void SetPointNum()
    {
        // Example: CGQCount 20 with CloneCount 12 shows 8; it goes negative once more points are
        // placed than entered.
        pointCountText.text = "待布点位：" + (CGQCount - MapResponse.Instance.CloneCount);
    }
}
