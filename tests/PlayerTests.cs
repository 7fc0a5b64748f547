/*
 * xUnit checks that build a Player from phone words and step it 0.375 s per frame. They read back
 * the ad countdown and the ads shown, and which camera the thermal view plays with its scale and
 * turn. They also check the message shown without a camera or permission.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, as the stand-in's statics are shared.
public class PlayerTests
{
    /// <summary>
    /// 0.375 is exact in binary, so eight frames make exactly 3 s and three more make 4.125 s.
    /// </summary>
    static Player Play(Player player, int frames)
    {
        for (int n = 0; n < frames; ++n) player.Step(0.375f);
        return player;
    }

    [Theory]
    [InlineData("ad", 1)]
    [InlineData("deny", 0)]
    public void AdCountsDownThenHidesItsPanelAndShowsAReadyAdOnce(string phone, int ads)
    {
        Player player = new Player(phone);
        Assert.Equal("4", player.ad.countdown.text);
        Assert.Equal("1", Play(player, 8).ad.countdown.text); // 3 s: overshoots are kept
        // With "ad" one ad is shown when the countdown ends. With "deny" no ad is ready, so none
        // is shown, yet the panel still hides.
        Assert.Equal(("0", false, ads), (Play(player, 3).ad.countdown.text, player.ad.gameObject.activeSelf, Advertisement.shown));
        Assert.Equal(("0", ads), (Play(player, 16).ad.countdown.text, Advertisement.shown)); // Update has stopped
    }

    /// <summary>
    /// In the second case both cameras face front, so the first one listed, "Selfie", plays.
    /// </summary>
    [Theory]
    [InlineData("Back Camera", "front:Front Camera", "Back Camera")]
    [InlineData("Selfie", "front:Selfie", "front:Other")]
    public void ThermalViewPlaysTheFirstBackElseTheFirstCameraFitsAndTurnsWithTheFeed(string playing, params string[] phone)
    {
        Player player = Play(new Player(phone), 2); // the permission, then the first frame
        ThermalConverter view = player.thermal;
        Assert.Equal((playing, false), (((WebCamTexture)view.material.mainTexture).deviceName, view.text.gameObject.activeSelf));
        Assert.Equal("(1280, 720, 1) (1280, 720, 1) (640, 0, -5) 360", $"{view.image.transform.localScale} "
            + $"{view.image2.transform.localScale} {view.image2.transform.position} {Camera.main.orthographicSize}");
        // The angle is static, so the feed already playing reports 90 from the next frame on.
        WebCamTexture.reportedAngle = 90;
        Play(player, 1);
        // A 90-degree turn about z is the sine and cosine of 45 degrees, rounded to 0.71 by the
        // stub's format.
        Assert.Equal("(0, 0, 0.71, 0.71) (0, 0, 0.71, 0.71)", $"{view.image.transform.rotation} {view.image2.transform.rotation}");
    }

    [Theory]
    [InlineData("No camera found on device")]
    [InlineData("Permission to use camera not granted", "deny", "Back Camera")]
    public void WithoutACameraOrItsPermissionTheMessageShows(string message, params string[] phone)
    {
        ThermalConverter view = Play(new Player(phone), 2).thermal;
        Assert.Equal((message, true, null), (view.text.text, view.text.gameObject.activeSelf, view.material.mainTexture));
    }
}
