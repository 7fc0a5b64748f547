/*
 * Runs the AdPrepare and ThermalConverter scripts outside Unity on a pretend phone. The
 * constructor turns the command-line words into the stub's static cameras, permission, reported
 * turn and ad readiness, then starts each script. Step plays one frame. Main steps in real time
 * for five seconds, printing the countdown once a second and then the camera view's final state.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// The start: builds the scene and plays it as the Unity player does.
public class Player
{
    public AdPrepare ad = new AdPrepare { countdown = new Text() };
    public ThermalConverter thermal =
        new ThermalConverter { image = new Renderer(), image2 = new Renderer(), material = new Material(), text = new Text() };

    public Player(params string[] phone)
    {
        // Every word that is not a switch becomes a camera, in order: "front:Selfie" gives a
        // front-facing camera named "Selfie", and "Back Camera" gives a back one.
        WebCamTexture.devices = phone.Where(a => a != "deny" && a != "ad" && !a.StartsWith("turn=")).Select(a =>
            new WebCamDevice { name = a.Substring(a.StartsWith("front:") ? 6 : 0), isFrontFacing = a.StartsWith("front:") }).ToArray();
        // The last turn= word wins, so "turn=0 turn=90" gives 90. With none the angle is 0, and a
        // non-number makes int.Parse throw.
        WebCamTexture.reportedAngle = int.Parse(phone.LastOrDefault(a => a.StartsWith("turn="))?.Substring(5) ?? "0");
        Application.userGrantsWebCam = !phone.Contains("deny");
        Advertisement.ready = phone.Contains("ad");
        // Reset here because the count is static and outlives earlier Player instances.
        Advertisement.shown = 0;
        Camera.main = new Camera();
        foreach (MonoBehaviour behaviour in Behaviours)
        {
            // Only a non-public instance Start is found. One that returns IEnumerator runs at once
            // up to its first yield, and Step resumes it.
            if (Call(behaviour, "Start") is IEnumerator start) behaviour.StartCoroutine(start);
        }
    }

    /// <summary>
    /// A new array on each call, always ad before thermal, which fixes the order the two scripts
    /// run in within a frame.
    /// </summary>
    MonoBehaviour[] Behaviours => new MonoBehaviour[] { ad, thermal };

    /// <summary>
    /// Gives null when the method is missing or returns void. Public methods are not found.
    /// </summary>
    static object Call(MonoBehaviour behaviour, string method) =>
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);

    static string Shows(Component part) => part.gameObject.activeSelf ? "shown" : "hidden";

    // One frame on each behaviour whose object is active.
    public void Step(float seconds)
    {
        Time.deltaTime = seconds;
        // Counted before any script runs, so a feed played in the previous frame already reports
        // an update.
        Time.frameCount++;
        // An inactive object gets neither Update nor coroutine resumes, so a script that hides its
        // own object stops itself. FixedUpdate runs once per frame with the same deltaTime.
        foreach (MonoBehaviour behaviour in Behaviours.Where(b => b.gameObject.activeSelf))
        {
            Call(behaviour, "FixedUpdate");
            Call(behaviour, "Update");
            behaviour.ResumeCoroutines();
        }
    }

    static void Main(string[] args)
    {
        Player player = new Player(args);
        DateTime start = DateTime.Now;
        // Each pass steps by the real time since the previous pass, and the first pass counts from
        // start. At most one line prints per step, so a late second prints on a later step. The
        // loop ends after the 5 s line.
        for (float last = 0, now, second = 1; second <= 5; last = now)
        {
            Thread.Sleep(10);
            player.Step((now = (float)(DateTime.Now - start).TotalSeconds) - last);
            if (now >= second) Console.WriteLine(
                $"{second++}s: countdown {player.ad.countdown.text}, ad panel {Shows(player.ad)}, ads shown {Advertisement.shown}");
        }
        ThermalConverter view = player.thermal;
        Transform one = view.image.transform, two = view.image2.transform;
        // Shows none when the material holds no WebCamTexture.
        Console.WriteLine($"message \"{view.text.text}\" {Shows(view.text)}, camera playing: "
            + $"{(view.material.mainTexture as WebCamTexture)?.deviceName ?? "none"}, sleep timeout {Screen.sleepTimeout}");
        Console.WriteLine($"images scaled {one.localScale} {two.localScale}, turned {one.rotation} {two.rotation}, "
            + $"image2 at {two.position}, orthographic size {Camera.main.orthographicSize}");
    }
}
