/*
 * Holds static game state shared across scenes: cash, tickets, level progress, the chosen car and
 * its upgrade levels. Garage fills in these values and saves some of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalsData : MonoBehaviour
{

    #region Globals

    public static string SaveSlot = "_fsta";
    public static int SelectedCar = 0;
    public static int WinnedThisRound = 0;
    public static int CurrentWinnedLevel = 0;
    /// <summary>
    /// Statics last only while the app runs; Garage saves cash, tickets and the won level under the
    /// "PC_" key.
    /// </summary>
    public static int PlayerCash = 9500;
    public static bool AllCarsUnlocked = false;
    public static bool NoAds = false;
    public static int Ticketleft = 3;
    public static int CurrentVehicle = 13;
    public static bool shadows = false;
    public static int MyQualityLevel = 0;
    public static int MaxLevel = 0;
    public static int NbLevel = 0;
    public static int NbPartie = 0;
    public static int CumulatedPlay = 0;
    public static int C_Upgrade_0_Level = 0;
    public static int C_Upgrade_1_Level = 0;
    public static int C_Upgrade_2_Level = 0;
    public static int C_Upgrade_3_Level = 0;
    public static int C_Upgrade_4_Level = 0;
    public static string RateUrl = "market://details?id=com.example.policevsthief3";
    public static string DevUrl = "https://play.google.com/store/apps/dev?id=DEVELOPER_ID";
    public static List<int> LevelList = new List<int>();

    #endregion

    #region OwnGlobals
    void OnApplicationQuit()
    {
        // Stores the quit time as a DateTime.ToBinary value in string form under "sysString".
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());

    }

    #endregion
}
