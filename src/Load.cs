/*
 * Runs a login screen that either checks a typed name and password or lets two other buttons enter
 * without a check, then switches from the login panels to the main menu. Start wires every button
 * and turns camera control off. Each frame, Update fills in a password stored in PlayerPrefs when
 * the typed name changes to a saved one. Every successful path sets UIMenu.Instance.UserName and
 * calls GoMainSecene(false), which enables camera control.
 */
using UnityEngine;
using UnityEngine.UI;

public class Load : MonoBehaviour
{
    /// <summary>
    /// UserName and PassWord are parallel arrays: index i of one pairs with index i of the other.
    /// </summary>
    private string[] UserName = { "admin", "test", "demo1" };
    private int[] PassWord = { 123, 123, 123 };

    public Button BtnStart;
    public Button BtnShuoMing;
    public Button BtnLoadUI;
    public Button BtnLoad;
    public Button BtnCancel;
    public Button BtnYKLoad;
    public Button BtnPSLoad;

    public InputField inputName;
    public InputField inputPassword;

    public Toggle remPasswd;

    public GameObject LoadPanel;
    public GameObject MainMenu;
    public GameObject LoadMenu;
    public GameObject ModelCam;
    public GameObject FireObj;

    // Start is called before the first frame update
    void Start()
    {
        remPasswd.isOn = false;                                                                    // 记住密码按钮开始时设为false
        BtnStart.onClick.AddListener(StartLoad);                                                   // 事件监听按钮 
        BtnLoad.onClick.AddListener(UserLoad);                                                    // 事件监听按钮 
        BtnYKLoad.onClick.AddListener(OpenYKMainMenu);                                                    // 事件监听按钮
        BtnPSLoad.onClick.AddListener(OpenPSMainMenu);                                                    // 事件监听按钮
        BtnCancel.onClick.AddListener(CancelOnClick);
        BtnLoadUI.onClick.AddListener(LoadUIOnClick);
        BtnShuoMing.onClick.AddListener(ShuoMingOnClick);

        // Camera control stays off until GoMainSecene(false) turns it on.
        ModelCam.GetComponent<CameraControll>().enabled = false;

    }

    /// <summary>
    /// Starts as null, so a saved name already in the field on the first frame still triggers
    /// autofill.
    /// </summary>
    private string lastName;                                                                     // 上一帧的用户名

    // Update is called once per frame
    void Update()
    {
        // Comparing with last frame's name fills the password once per change, so the user can
        // still edit it afterwards.
        if (inputName.text.Trim() != lastName && PlayerPrefs.HasKey(inputName.text.Trim()))        // 用户名刚改成有储存密码的用户名
        {
            inputPassword.text = PlayerPrefs.GetString(inputName.text.Trim());                    // 直接获取储存密码
            remPasswd.isOn = true;                                                                // 记住密码开关打开

        }
        lastName = inputName.text.Trim();

    }
    void StartLoad()
    {
        GoMainSecene(true);                                    // 进入登录界面

    }
    void OpenPSMainMenu()
    {
        GoMainSecene(false);                                    // 进入主界面
        UIMenu.Instance.UserName = "评审专家";
    }
    void OpenYKMainMenu()
    {
        GoMainSecene(false);                                    // 进入主界面
        UIMenu.Instance.UserName = "其他用户";
    }

    void UserLoad()
    {
        for (int i = 0; i < UserName.Length; i++)
        {
            // Both inputs are trimmed, and the password is compared as text against the int's
            // ToString, so "123" matches but "0123" does not.
            if (inputName.text.Trim() == UserName[i] && inputPassword.text.Trim() == PassWord[i].ToString())
            {
                if (remPasswd.isOn)                                                                 // 如果记住密码选项打开
                {
                    SavePwd();                                                                      // 记住账号密码
                }
                UIMenu.Instance.UserName = inputName.text.Trim();
                GoMainSecene(false);
            }
        }
    }

    void CancelOnClick()
    {
        LoadPanel.SetActive(false);
        CleanLoad();

    }

    void LoadUIOnClick()
    {
        GoMainSecene(true);
    }

    void ShuoMingOnClick()
    {
        Application.OpenURL("www.baidu.com");

    }

    void CleanLoad()
    {
        inputName.text = "";
        inputPassword.text = "";
        remPasswd.isOn = false;
    }
    /// <summary>
    /// True shows the login menu and panel and hides the main menu; false does the reverse, also
    /// enabling camera control and hiding FireObj, which true does not undo.
    /// </summary>
    void GoMainSecene(bool val)                                                                   // 进入不同界面
    {
        LoadMenu.SetActive(val);
        LoadPanel.SetActive(val);
        MainMenu.SetActive(!val);

        if (!val)
        { 
            ModelCam.GetComponent<CameraControll>().enabled = true;
            FireObj.SetActive(false);
        }
    }

    void SavePwd()                                                                               // 保存密码方法
    {
        // Saves only when no value exists under this name, so a password already stored for it is
        // never overwritten.
        if (!PlayerPrefs.HasKey(inputName.text.Trim()))                                          // 没有此用户名
        {
            PlayerPrefs.SetString(inputName.text.Trim(), inputPassword.text.Trim());             // 保存此用户名密码
        }

    }

}
