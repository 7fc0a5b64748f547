/*
 * Asks for camera permission, opens the first back-facing camera (or the first camera if none
 * faces back) at a requested 1280x720, and feeds it into one shared material that both renderers
 * display. Start runs as a coroutine and hands the chosen device to SetupWebcam, which starts
 * UpdateSize to resize everything once real frame dimensions are known. FixedUpdate keeps both
 * renderers turned to match the video's rotation angle. If permission or a camera is missing, the
 * reason is written to text instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ThermalConverter : MonoBehaviour
{
    public Renderer image;
    public Renderer image2;
    public Material material;
    public Text    text;

    private WebCamTexture   webTexture;
    private Quaternion      baseRotation;
    /// <summary>
    /// Starting at int.MaxValue means no real angle can match it, so the first FixedUpdate with a
    /// texture always applies a rotation.
    /// </summary>
    private int             lastVideoRotationAngle = int.MaxValue;
    private Vector3         temp;

    IEnumerator Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        baseRotation = image.transform.rotation;
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);

        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            WebCamDevice[]  devices = WebCamTexture.devices;
            bool            added   = false;

            if (devices.Length > 0)
            {
                for (int n = 0; n < devices.Length; ++n)
                {
                    if (!devices[n].isFrontFacing)
                    {
                        added = true;
                        SetupWebcam(devices[n]);
                        break;
                    }
                }

                if (!added)
                {
                    SetupWebcam(devices[0]);
                }
            }
            else
            {
                text.text = "No camera found on device";
            }
        }
        else
        {
            text.text = "Permission to use camera not granted";
        }
    }

    void FixedUpdate()
    {
        // FixedUpdate runs while Start is still waiting on permission, so it does nothing until a
        // texture exists.
        if (null == webTexture) return;
        
        if (lastVideoRotationAngle != webTexture.videoRotationAngle)
        {
            image.transform.rotation  =
                baseRotation * Quaternion.AngleAxis(webTexture.videoRotationAngle, Vector3.forward);
            image2.transform.rotation =
                baseRotation * Quaternion.AngleAxis(webTexture.videoRotationAngle, Vector3.forward);

            lastVideoRotationAngle = webTexture.videoRotationAngle;
        }
    }

    //============================================================================
    private void SetupWebcam(WebCamDevice device)
    {
        // Have to hide this as webcam texture display will cover all GUI text,
        // even when rendering to an image.
        text.gameObject.SetActive(false);

        webTexture          = new WebCamTexture(device.name, 1280, 720);
        material.mainTexture = webTexture;
		
        if (null != webTexture)
        {
            webTexture.Play();
            StartCoroutine(UpdateSize());
        }
    }

    private IEnumerator UpdateSize()
    {
        // Width and height are only real once a frame has arrived, so this checks once per frame
        // and stops after sizing once.
        while (true)
        {
            if (webTexture.didUpdateThisFrame)
            {
                temp.Set(webTexture.width, webTexture.height, 1.0f);
                image.transform.localScale  = temp;
                image2.transform.localScale = temp;

                // Integer division: a 1280-wide feed puts image2 at x = 640.
                temp.Set(webTexture.width / 2, 0.0f, -5.0f);
                image2.transform.position     = temp;

                // A 720-high feed gives size 360, so the 720-unit-tall quad fills the view
                // vertically.
                Camera.main.orthographicSize = webTexture.height / 2;
                break;
            }
            else yield return null;
        }
    }
}
