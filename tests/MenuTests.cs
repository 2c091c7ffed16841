/*
 * Tests the entry flow and the main menu's choices. Each test sends host commands (click, type,
 * toggle, choose, wait, key) and then reads objects' active state and component fields by their
 * path. SceneTest calls Host.Start in its constructor, so every test begins from the freshly
 * started scene. Most tests that need the main menu reach it through the shared Login helper,
 * which enters admin and 123.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The login, the main menu's choices, the narration, quitting and the display model.</summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void StartAndBtnLoadUIShowTheLogin()
    {
        // BtnStart only opens the login panel over the load menu; the main menu stays hidden until
        // a login succeeds.
        Run("click Canvas/LoadMenu/BtnStart");
        Assert.True(Active("Canvas/LoadMenu") && Active("Canvas/LoadPanel"));
        Assert.False(Active("Canvas/MainMenu"));

        Login();
        // After a login, BtnLoadUI brings the login panel back and hides the main menu again.
        Run("click " + M + "Menu/BtnLoadUI");
        Assert.True(Active("Canvas/LoadPanel"));
        Assert.False(Active("Canvas/MainMenu"));
    }

    [Fact]
    public void AccountLoginEntersTheMainMenu()
    {
        Login();
        Assert.True(Active("Canvas/MainMenu"));
        // A login also closes both load screens, and the object named Fire must be inactive.
        Assert.False(Active("Canvas/LoadMenu") || Active("Canvas/LoadPanel") || Active("Fire"));
        Assert.Equal("admin", Get<Text>(M + "Menu/UserName").text);
        // Camera control is switched on by a successful login; the wrong-password test checks that
        // it stays off.
        Assert.True(Get<CameraControll>("Main Camera").enabled);
    }

    [Fact]
    public void WrongPasswordStaysOnTheLogin()
    {
        // This is the Login helper's sequence with the password 124 instead of 123.
        Run("click Canvas/LoadMenu/BtnStart", "type Canvas/LoadPanel/inputName admin",
            "type Canvas/LoadPanel/inputPassword 124", "click Canvas/LoadPanel/BtnLoad");
        Assert.True(Active("Canvas/LoadPanel"));
        Assert.False(Active("Canvas/MainMenu"));
        Assert.False(Get<CameraControll>("Main Camera").enabled);
    }

    [Fact]
    public void RememberedPasswordIsFilledIn()
    {
        Login();
        // A plain login stores nothing under the user name's key.
        Assert.False(PlayerPrefs.HasKey("admin"));

        // Logging in again with remPasswd on stores the password under a key equal to the user
        // name.
        Run("click " + M + "Menu/BtnLoadUI", "toggle Canvas/LoadPanel/remPasswd on", "click Canvas/LoadPanel/BtnLoad");
        Assert.Equal("123", PlayerPrefs.GetString("admin"));

        // After cancelling and starting again, typing just the name fills in the remembered
        // password and switches the toggle on.
        Run("click " + M + "Menu/BtnLoadUI", "click Canvas/LoadPanel/BtnCancel", "click Canvas/LoadMenu/BtnStart",
            "type Canvas/LoadPanel/inputName admin");
        Assert.Equal("123", Get<InputField>("Canvas/LoadPanel/inputPassword").text);
        Assert.True(Get<Toggle>("Canvas/LoadPanel/remPasswd").isOn);
        // The edits still hold after a wait, so the fill-in follows the name being typed rather
        // than repeating each frame.
        Run("type Canvas/LoadPanel/inputPassword 999", "toggle Canvas/LoadPanel/remPasswd off", "wait 1");
        Assert.Equal("999", Get<InputField>("Canvas/LoadPanel/inputPassword").text);
        Assert.False(Get<Toggle>("Canvas/LoadPanel/remPasswd").isOn);
    }

    [Fact]
    public void GuestAndExpertEntry()
    {
        // The guest and expert buttons skip the login panel, and each puts its own fixed label in
        // UserName.
        Run("click Canvas/LoadMenu/BtnYKLoad");
        Assert.True(Active("Canvas/MainMenu"));
        Assert.Equal("其他用户", Get<Text>(M + "Menu/UserName").text);

        Run("click Canvas/LoadMenu/BtnPSLoad");
        Assert.Equal("评审专家", Get<Text>(M + "Menu/UserName").text);
    }

    [Fact]
    public void CancelHidesAndEmptiesTheLogin()
    {
        // Cancel hides the panel and also clears the name, the password and the remember toggle.
        Run("click Canvas/LoadMenu/BtnStart", "type Canvas/LoadPanel/inputName someone", "type Canvas/LoadPanel/inputPassword 1",
            "toggle Canvas/LoadPanel/remPasswd on", "click Canvas/LoadPanel/BtnCancel");
        Assert.False(Active("Canvas/LoadPanel"));
        Assert.Equal("", Get<InputField>("Canvas/LoadPanel/inputName").text);
        Assert.Equal("", Get<InputField>("Canvas/LoadPanel/inputPassword").text);
        Assert.False(Get<Toggle>("Canvas/LoadPanel/remPasswd").isOn);
    }

    [Fact]
    public void InstructionsOpenTheAddress()
    {
        // Opening the instructions is observed through console output, so Console.Out is swapped
        // for a StringWriter and restored in finally, even if Run throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Run("click Canvas/LoadMenu/BtnShuoMing"); }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL www.baidu.com", output.ToString());
    }

    [Fact]
    public void SensorTypeShowsItsDisplayModel()
    {
        // Tog1 shows the sensor-type item; its dropdown holds 16 options and its caption starts as
        // the prompt text.
        Run("toggle " + M + "CGQItem/Togs/Tog1 on");
        Dropdown drop = Get<Dropdown>(M + "CGQItem/CGQXX/Dropdown");
        Assert.Equal(16, drop.options.Count);
        Assert.Equal("请查看传感器类型", drop.captionText.text);

        // Option 9 shows the display model CGQ2 and sets ObjIndex to 2, so option numbers are not
        // model numbers.
        Run("choose " + M + "CGQItem/CGQXX/Dropdown 9");
        Assert.True(Active("Models/xiaoshebei_Show/CGQ2"));
        Assert.Equal(2, Get<ObjScreenToWorld>("Main Camera").ObjIndex);

        // Option 0 leaves none of the models reached by #0 to #7 active.
        Run("choose " + M + "CGQItem/CGQXX/Dropdown 0");
        for (int i = 0; i < 8; i++) Assert.False(Active("Models/xiaoshebei_Show/#" + i));
    }

    [Fact]
    public void SpacingIsChosen()
    {
        // Option 3 of the five spacing options gives disTanceF 75.
        Run("toggle " + M + "CGQItem/Togs/Tog2 on", "choose " + M + "CGQItem/CGQJJ/Dropdown 3");
        Assert.Equal(5, Get<Dropdown>(M + "CGQItem/CGQJJ/Dropdown").options.Count);
        Assert.Equal(75, Get<UIMenu>("MainObj").disTanceF);
    }

    [Fact]
    public void PlannedCountIsShownAndEmptyIsZero()
    {
        // The count typed before Tog4 is shown appears in the PointCount label.
        Run("type " + M + "CGQItem/TXSL/InputField 42", "toggle " + M + "CGQItem/Togs/Tog4 on");
        Assert.Equal("待布点位：42", Get<Text>(M + "PointCount").text);

        // A type command with no text empties the field, and the count then reads 0.
        Run("type " + M + "CGQItem/TXSL/InputField");
        Assert.Equal(0, Get<UIMenu>("MainObj").CGQCount);
    }

    [Fact]
    public void NarrationPlaysAtStart()
    {
        // The narration plays with the first clip of myMusicArray without any command.
        AudioSource audio = Get<AudioSource>("MainObj");
        Assert.True(audio.isPlaying);
        Assert.Same(Get<UIMenu>("MainObj").myMusicArray[0], audio.clip);
    }

    [Fact]
    public void EscapeQuits()
    {
        // Host.Run returns true while the scene keeps running; Escape makes it return false, which
        // counts as quitting.
        Assert.True(Host.Run("wait 1"));
        Assert.False(Host.Run("key Escape"));
    }

    [Fact]
    public void DisplayModelTurns20DegreesASecond()
    {
        // The expected 20 degrees is checked to three decimal places, so it depends on exactly
        // wait 49 after the choose.
        Run("toggle " + M + "CGQItem/Togs/Tog1 on", "choose " + M + "CGQItem/CGQXX/Dropdown 1", "wait 49");
        Assert.Equal(20, Host.Find("Models/xiaoshebei_Show/CGQ0").transform.localEulerAngles.y, 3);
    }
}
