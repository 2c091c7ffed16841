/*
 * Tests placing sensors by tapping the terrain, selecting and deleting them, the door, the submit
 * checks, gateways, monitoring, the point list, the report and camera movement. Place switches
 * cloning on, taps each (x, z) and waits once. Placed sensors appear as top-level objects named
 * "0", "1" and so on. Each sensor and its Top child carry a LineWave whose targetOptional shows
 * the link, so the tests inspect the chain through Wave.
 */
using System;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Placing, selecting, the door, the checks, the network, monitoring, the report and the camera.</summary>
public class PlacingTests : SceneTest
{
    static LineWave Wave(string path) => Get<LineWave>(path);

    [Fact]
    public void PlacedSensorsAreNumberedLinkedAndLabelledInWholeMetres()
    {
        Run("type " + M + "CGQItem/TXSL/InputField 5");
        // The taps are 10 apart on x and 17 apart on z, so √389 ≈ 19.72 is labelled "19m", cut to
        // whole metres rather than rounded; only the sensor that has a link shows its label.
        Place((100, 100), (110, 117));
        Assert.Equal(new Vector3(110, 0, 117), Host.Find("1").transform.position);
        Assert.Same(Host.Find("1"), Wave("0").targetOptional);
        Assert.Same(Host.Find("1/Top"), Wave("0/Top").targetOptional);
        Assert.Equal("19m", Get<TextMesh>("0/Label").text);
        Assert.True(Active("0/Label"));
        Assert.False(Active("1/Label"));
        // With 5 planned and 2 placed, the label reads 3 points still to place.
        Assert.Equal("待布点位：3", Get<Text>(M + "PointCount").text);
    }

    [Fact]
    public void TapsPlaceOnlyOnTheTerrainWhileCloning()
    {
        // Without cloning switched on, a tap places nothing.
        Run("tap 100 100");
        Assert.Null(Host.Find("0"));

        Place((100, 100));
        // Neither tapping the sensor already placed nor tapping after Tog3 is switched on adds a
        // sensor, so the count stays 1.
        Run("tap 100 100", "toggle " + M + "CGQItem/Togs/Tog3 on", "tap 50 50");
        Assert.Equal(1, Get<MapResponse>("Canvas/Map").CloneCount);
    }

    [Fact]
    public void MapClickMovesTargetAndPlacesWhileCloning()
    {
        // A map click only moves Target; once BtnClone is clicked, the same map point places a
        // sensor at that x and z, with y 0.
        Run("click Canvas/Map 40 -20");
        Assert.Equal(new Vector3(350, 15, 200), Host.Find("Target").transform.position);
        Assert.Null(Host.Find("0"));

        Run("click " + M + "CGQItem/FGKZ/BtnClone", "click Canvas/Map 40 -20");
        Assert.Equal(new Vector3(350, 0, 200), Host.Find("0").transform.position);
    }

    [Fact]
    public void SelectedSensorIsHighlightedAndDeleted()
    {
        // Tapping sensor 1 selects it and highlights it in yellow.
        Place((100, 100), (130, 100), (200, 100));
        Run("tap 130 100");
        Highlighter highlighter = Get<Highlighter>("1");
        Assert.True(highlighter.hovered);
        Assert.Equal(Color.yellow, highlighter.hoverColor);

        Run("key Delete");
        Assert.Null(Host.Find("1"));
        Assert.Equal(2, Get<MapResponse>("Canvas/Map").CloneCount);
        // No planned count was typed, so it counts as 0, and 0 − 2 placed shows −2.
        Assert.Equal("待布点位：-2", Get<Text>(M + "PointCount").text);
        // Deleting the middle sensor relinks sensor 0 straight to sensor 2.
        Assert.Same(Host.Find("2"), Wave("0").targetOptional);

        // A second Delete, with nothing selected, removes nothing.
        Run("key Delete");
        Assert.Equal(2, Get<MapResponse>("Canvas/Map").CloneCount);
    }

    [Fact]
    public void DoorIsHighlightedRedOpensClosesAndIsNeverDeleted()
    {
        Place((100, 100));
        // The first tap on the door opens it to 120° about z and highlights it in red; a second
        // tap closes it to 0.
        Run("tap 260 250", "wait 1");
        Assert.Equal(120, Host.Find("Models/fangziObj/Door").transform.localEulerAngles.z);
        Assert.Equal(Color.red, Get<Highlighter>("Models/fangziObj/Door").hoverColor);

        // Delete while the door is selected removes neither the door nor any sensor.
        Run("key Delete");
        Assert.NotNull(Host.Find("Models/fangziObj/Door"));
        Assert.Equal(1, Get<MapResponse>("Canvas/Map").CloneCount);

        Run("tap 260 250", "wait 1");
        Assert.Equal(0, Host.Find("Models/fangziObj/Door").transform.localEulerAngles.z);
    }

    /// <summary>
    /// With spacing option 4 and checklist items 0, 6 and 7, eleven sensors 20 apart still fail the
    /// submit (Los), and the twelfth is added afterwards so callers submit with twelve.
    /// </summary>
    static void PlaceTwelveAt100m()
    {
        Run("toggle " + M + "CGQItem/Togs/Tog2 on", "choose " + M + "CGQItem/CGQJJ/Dropdown 4");
        Place((20, 100), (40, 100), (60, 100), (80, 100), (100, 100), (120, 100), (140, 100), (160, 100), (180, 100), (200, 100), (220, 100));
        Run("toggle " + M + "CGQTogs/0 on", "toggle " + M + "CGQTogs/6 on", "toggle " + M + "CGQTogs/7 on",
            "click " + M + "CGQItem/BtnSub");
        Assert.True(Active(M + "GGItem/Los"));
        Place((240, 100));
    }

    [Fact]
    public void SubmitNeedsTheMinimumCountAndChecklist()
    {
        PlaceTwelveAt100m();
        // Twelve sensors with item 6 unchecked still fail, so both the count and the checklist are
        // required.
        Run("toggle " + M + "CGQTogs/6 off", "click " + M + "CGQItem/BtnSub");
        Assert.True(Active(M + "GGItem/Los"));
        Assert.False(Active(M + "GGItem/Suc"));

        Run("toggle " + M + "CGQTogs/6 on", "click " + M + "CGQItem/BtnSub");
        Assert.True(Active(M + "GGItem/Suc"));
        Assert.False(Active(M + "GGItem/Los"));
    }

    [Fact]
    public void ChecklistAddsRemovesAndClears()
    {
        // CGQXZList keeps the checked items in the order they were switched on and drops unchecked
        // ones: 3, 0, then removing 3 and adding 5 gives [0, 5].
        Run("toggle " + M + "CGQTogs/3 on", "toggle " + M + "CGQTogs/0 on", "toggle " + M + "CGQTogs/3 off", "toggle " + M + "CGQTogs/5 on");
        Assert.Equal(new[] { 0, 5 }, Get<UIMenu>("MainObj").CGQXZList);

        // BtnCloseTogs empties the list and also switches the toggles off.
        Run("click " + M + "BtnCloseTogs");
        Assert.Empty(Get<UIMenu>("MainObj").CGQXZList);
        Assert.False(Get<Toggle>(M + "CGQTogs/0").isOn);
    }

    [Fact]
    public void ResetRemovesEverything()
    {
        Run("toggle " + M + "CGQItem/Togs/Tog1 on", "choose " + M + "CGQItem/CGQXX/Dropdown 1", "type " + M + "CGQItem/TXSL/InputField 5");
        Place((100, 100), (130, 100));
        // Tog6 on the main menu resets everything: sensors, clone count, display model, planned
        // count and the HJMX readings.
        Run("toggle " + M + "Menu/Togs/Tog6 on");
        Assert.Null(Host.Find("0"));
        Assert.Null(Host.Find("1"));
        Assert.Equal(0, Get<MapResponse>("Canvas/Map").CloneCount);
        Assert.False(Active("Models/xiaoshebei_Show/CGQ0"));
        Assert.Equal("", Get<InputField>(M + "CGQItem/TXSL/InputField").text);
        Assert.Empty(Get<ProducrtData>("MainObj").Dic_HJMXData);
    }

    [Fact]
    public void TopologyChoice()
    {
        // Topology option 2 confirmed with Yes passes, and option 1 fails.
        Run("toggle " + M + "TXItem/Tog1 on", "choose " + M + "TXItem/Item1/Dropdown 2", "click " + M + "TXItem/Item4/Yes");
        Assert.True(Active(M + "GGItem/Suc"));

        Run("choose " + M + "TXItem/Item1/Dropdown 1", "click " + M + "TXItem/Item4/Yes");
        Assert.True(Active(M + "GGItem/Los"));
    }

    [Fact]
    public void GatewaysClaimNearSensorsAndChainToTheHouse()
    {
        Run("toggle " + M + "CGQItem/Togs/Tog2 on", "choose " + M + "CGQItem/CGQJJ/Dropdown 2");
        Place((100, 100), (130, 100), (200, 100), (300, 300));
        // Making selected sensor 0 a gateway turns its top blue and adds 0LinJu linked to it, and
        // sensor 2 is kept.
        Run("tap 100 100", "click " + M + "TXItem/Item2/Yes");
        Assert.Equal(Color.blue, Get<Renderer>("0/Top").sharedMaterial.color);
        Assert.Same(Host.Find("0"), Wave("0LinJu").targetOptional);
        Assert.Same(Host.Find("0/Top"), Wave("0LinJu/Top").targetOptional);
        Assert.NotNull(Host.Find("2"));

        // Sensor 3 becomes a gateway too, and Item3 chains them: 0 links to 3, 3 links to the
        // house, and 3 ends green.
        Run("tap 300 300", "click " + M + "TXItem/Item2/Yes", "click " + M + "TXItem/Item3/Yes");
        Assert.Same(Host.Find("3"), Wave("0").targetOptional);
        Assert.Same(Host.Find("Models/fangziObj"), Wave("3").targetOptional);
        Assert.Same(Host.Find("Models/fangziObj/Top"), Wave("3/Top").targetOptional);
        Assert.Equal(Color.green, Get<Renderer>("3").sharedMaterial.color);
    }

    [Fact]
    public void MonitoringShowsTheTappedSensorsReadings()
    {
        Login();
        Place((100, 100), (130, 100));
        // In monitoring mode a tap on empty ground does not open the CGQXXX panel.
        Run("toggle " + M + "Menu/Togs/Tog8 on", "tap 50 50");
        Assert.False(Active(M + "CGQXXX"));

        Run("tap 130 100");
        string[] readings = Get<ProducrtData>("MainObj").Dic_HJMXData[1];
        Assert.True(Active(M + "CGQXXX"));
        // Tapping sensor 1 shows the five readings stored under key 1 of Dic_HJMXData, in order.
        for (int i = 0; i < 5; i++) Assert.Equal(readings[i], Get<Text>(M + "CGQXXX/Texts/#" + i).text);
    }

    [Fact]
    public void PointListRowMovesThePlayer()
    {
        Login();
        Place((100, 100), (130, 140));
        Run("click " + M + "HJMX/BtnCKQBXX");
        Assert.Equal(2, Host.Find(M + "HJMX/List").transform.childCount);
        // List rows are numbered from 1, so row #1 shows "2", and its name is reading 4 of that
        // sensor.
        Assert.Equal("2", Get<Text>(M + "HJMX/List/#1/Num").text);
        Assert.Equal(Get<ProducrtData>("MainObj").Dic_HJMXData[1][4], Get<Text>(M + "HJMX/List/#1/Name").text);

        // BtnDW moves the Player to the sensor's own position.
        Run("click " + M + "HJMX/List/#1/BtnDW");
        Assert.Equal(new Vector3(130, 0, 140), Host.Find("Player").transform.position);
    }

    [Fact]
    public void ReportScoresAndNamesTheChosenSensorsAfterAPassingSubmit()
    {
        Login();
        PlaceTwelveAt100m();
        // Opened before any submit, the report lists no sensors.
        Run("toggle " + M + "Menu/Togs/Tog1 on");
        Assert.Equal("", Get<Text>(M + "SYBG/CGQ").text);

        // The report shows data only after a passing submit, so it is toggled off and on again to
        // refresh.
        Run("click " + M + "CGQItem/BtnSub", "toggle " + M + "Menu/Togs/Tog1 off", "toggle " + M + "Menu/Togs/Tog1 on");
        Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), Get<Text>(M + "SYBG/Time").text);
        // The names follow checklist items 0, 6 and 7, each followed by the list separator.
        Assert.Equal("温湿度传感器、雨量传感器、风速传感器、", Get<Text>(M + "SYBG/CGQ").text);
        Assert.Equal("40", Get<Text>(M + "SYBG/CGQScore").text);
        int monitoring = int.Parse(Get<Text>(M + "SYBG/HJDJScore").text);
        // The monitoring score is only bounded to 54–57, and the total must equal 40 plus that
        // value.
        Assert.InRange(monitoring, 54, 57);
        Assert.Equal((40 + monitoring).ToString(), Get<Text>(M + "SYBG/Score").text);
        Assert.Equal(12, Host.Find(M + "SYBG/List").transform.childCount);
    }

    [Fact]
    public void ArrowsMoveTheCameraAfterLoginAndTapsFollowIt()
    {
        // Before login, arrow keys leave the camera at (0, 100, 0).
        Run("key RightArrow 10");
        Assert.Equal(new Vector3(0, 100, 0), Host.Find("Main Camera").transform.position);

        Login();
        Run("key RightArrow 10", "key UpArrow 4");
        Assert.Equal(new Vector3(10, 100, 4), Host.Find("Main Camera").transform.position);
        Place((100, 100));
        // Taps go through the camera, so after it moves by (10, 4) the tap at (100, 100) places at
        // (110, 0, 104).
        Assert.Equal(new Vector3(110, 0, 104), Host.Find("0").transform.position);
    }
}
