/*
 * Forwards a UI button's click to every subscriber of onLevelButtonOnClick, passing this
 * component's id so one handler can tell several level buttons apart. Start registers
 * ButtonOnclick on the Button found through BtnLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelButtonEvent : MonoBehaviour
{
    /// <summary>
    /// 按钮的唯一标识
    /// </summary>
    public int id;
    private Button btnLevel;
    /// <summary>
    /// 按钮单击事件回调
    /// </summary>
    public event System.Action<int> onLevelButtonOnClick;

    public Button BtnLevel
    {
        get
        {
            // Falls back to the Button on this same GameObject whenever the field is null.
            return btnLevel ?? GetComponent<Button>();
        }
    }
    void Start()
    {
        BtnLevel.onClick.AddListener(ButtonOnclick);
    }
    /// <summary>
    /// 按钮单击事件回调
    /// </summary>
    public void ButtonOnclick()
    {
        // With no subscribers the click is silently ignored.
        if (onLevelButtonOnClick != null)
        {
            onLevelButtonOnClick.Invoke(id);
        }
    }
}
