/*
 * Captures a timestamped screenshot at game over and later shares it with the current score
 * through the native Android share sheet.
 */
using UnityEngine;

public class fakeLevelManager : MonoBehaviour {

    string shareImgPath = string.Empty;
    string shareMsg = string.Empty;
    private void GameOver() {

        // The name is kept in shareImgPath so ShareScreenShot can find the file later.
        shareImgPath = "Screenshot" + System.DateTime.Now.ToString("hh:mm:ss") + ".jpg";
        Application.CaptureScreenshot(shareImgPath);
    }


    public void ShareScreenShot() {
        Debug.Log("Share");
        GoogleAnalytics.Client.SendEventHit("click", "share", string.Empty, -1);

        // If GameOver has not run, no file name is set and the path names only the folder.
        string msgPath = Application.persistentDataPath + "/" + shareImgPath;
        shareMsg = "Bet you can't beat my score of " + GlobalDatas.curScore + " at Risky Road https://play.google.com/store/apps/details?id=com.lorrelix.risky_road by @lorrelix";

        Prime31.EtceteraAndroid.shareWithNativeShareIntent(shareMsg, shareMsg, shareMsg, msgPath); 

    }
}
