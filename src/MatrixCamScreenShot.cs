/*
 * Follows the object named Police after a two-second delay. The A key or a public call runs a
 * coroutine that hides the canvas, sets hard shadows and slows time. It then enables each camera
 * in turn to save one screenshot per camera, and finally restores everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatrixCamScreenShot : MonoBehaviour
{
    Transform PoliceCar;
    public Camera[] Cams;
    public float TimeBetween;
    public bool Activated;
    public GameObject Canvas;
    public Light Sun;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        PoliceCar = GameObject.Find("Police").transform;
        Activated = true;
    }


    void Update()
    {
        if (Activated)
        {
            transform.position = PoliceCar.transform.position;
            transform.rotation = PoliceCar.transform.rotation;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartCoroutine("DoScreens");
        }
    }

    public void MakeSomeCoolScreenShots()
    {
        StartCoroutine("DoScreens");
    }

    IEnumerator DoScreens()
    {
        Canvas.gameObject.SetActive(false);
        Sun.shadows = LightShadows.Hard;
        Time.timeScale = 0.15f;
        string id = UniqueID.getID();
        for (int i = 0; i < Cams.Length; i++)
        {
            // WaitForSeconds uses scaled time, so at a 0.15 scale a TimeBetween of 0.3 waits about
            // 2 real seconds.
            yield return new WaitForSeconds(TimeBetween);
            Cams[i].enabled = true;
            string Path = "Screnshots/" + id + "_"  + i + ".png";
            Debug.Log("Captured at" + Path);
            Application.CaptureScreenshot(Path);
            yield return new WaitForSeconds(TimeBetween);
            // The previous camera is switched off only after the next one is enabled and captured,
            // so a camera stays on between captures.
            if (i > 0)
            {
                Cams[i - 1].enabled = false;
            }
        }
        for (int i = 0; i < Cams.Length; i++)
        {
            Cams[i].enabled = false;
        }
        Time.timeScale = 1f;
        Sun.shadows = LightShadows.None;
        Canvas.gameObject.SetActive(true);
    }
}
