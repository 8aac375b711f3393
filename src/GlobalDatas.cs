/*
 * Holds game progress as static fields and stores each one under its own key, built from a prefix
 * plus saveSlot. LoadData reads every key, and any key not yet stored is written from the current
 * in-memory default, so the first run seeds storage. SaveData writes every key; other code sets
 * fields and then calls it.
 */
using UnityEngine;

public class GlobalDatas : MonoBehaviour {
    /// <summary>
    /// Appended to every key, so changing it switches all reads and writes to a different set of
    /// saves.
    /// </summary>
    public static string saveSlot = "_A";
    public static int BestScore = 0;
    public static int NbPlay = 0;
    /// <summary>
    /// One entry per car; UnlockAllCars marks every entry with 1.
    /// </summary>
    public static int[] unlockedCars = new int[100];
    public static int[] unlockedLevels = new int[100];

    public static bool NoAds = false;

    public static bool UnlockedAllCars = false;
    public static bool UnlockedAllLevels = false;

    /// <summary>
    /// Not saved; it holds the current run's score, which the share message reads.
    /// </summary>
    public static int curScore = 0;


    public static void LoadData() {
        // The arrays load before the unlock-all flags, so a true flag can overwrite them with 1s.
        // Reversing the order would let the stored array undo the flag's effect.
        LoadUnlockedCar();
        LoadUnlockedLevel();
        LoadBestScore();
        LoadNbPlay();
        LoadUnlockedAllLevels();
        LoadUnlockedAllCars();
        LoadNoAds();
    }

    public static void SaveData() {
        SaveUnlockedCars();
        SaveUnlockedLevels();
        SaveBestScore();
        SaveNbPlay();
        SaveUnlockedAllLevels();
        SaveUnlockedAllCars();
        SaveNoAds();
    }

    public static void SaveNoAds() {
        ES2.Save(NoAds, "na" + saveSlot);
    }

    public static void SaveUnlockedAllLevels() {
        ES2.Save(UnlockedAllLevels, "uals" + saveSlot);
    }

    public static void SaveUnlockedAllCars() {
        ES2.Save(UnlockedAllCars, "uacs" + saveSlot);
    }

    public static void SaveUnlockedCars() {
        ES2.Save(unlockedCars, "uc" + saveSlot);
    }

    public static void SaveUnlockedLevels() {
        ES2.Save(unlockedLevels, "ul" + saveSlot);
    }

    public static void SaveBestScore() {
        ES2.Save(BestScore, "bs" + saveSlot);
    }
     
    public static void SaveNbPlay() {
        ES2.Save(NbPlay, "np" + saveSlot);
    }

    public static void LoadNoAds() {
        string _tag = "na" + saveSlot;
        if (ES2.Exists(_tag)) {
            NoAds = ES2.Load<bool>(_tag);
        } else {
            SaveNoAds();
        }
    }

    public static void LoadUnlockedAllLevels() {
        string _tag = "uals" + saveSlot;
        if (ES2.Exists(_tag)) {
            UnlockedAllLevels = ES2.Load<bool>(_tag);
            // While the flag is true, every load refills and resaves the levels array, so the
            // stored array stays fully unlocked.
            if (UnlockedAllLevels) {
                UnlockAllLevels();
                SaveUnlockedLevels();
            }
        } else {
            SaveUnlockedAllLevels();
        }
    }

    public static void LoadUnlockedAllCars() {
        string _tag = "uacs" + saveSlot;
        if (ES2.Exists(_tag)) {
            UnlockedAllCars = ES2.Load<bool>(_tag);
            if (UnlockedAllCars) {
                UnlockAllCars();
                SaveUnlockedCars();
            }
        } else {
            SaveUnlockedAllCars();
        }
    }

    public static void LoadUnlockedCar() {
        string _tag = "uc" + saveSlot;
        if (ES2.Exists(_tag)) {
            unlockedCars = ES2.LoadArray<int>(_tag);
        } else {
            SaveUnlockedCars();
        }
    }

    public static void LoadUnlockedLevel() {
        string _tag = "ul" + saveSlot;
        if (ES2.Exists(_tag)) {
            unlockedLevels = ES2.LoadArray<int>(_tag);
        } else {
            SaveUnlockedLevels();
        }
    }

    public static void LoadBestScore() {
        string _tag = "bs" + saveSlot;
        if (ES2.Exists(_tag)) {
            BestScore = ES2.Load<int>(_tag);
        } else {
            SaveBestScore();
        }
    }
    public static void LoadNbPlay() {
        string _tag = "np" + saveSlot;
        if (ES2.Exists(_tag)) {
            NbPlay = ES2.Load<int>(_tag);
        } else {
            SaveNbPlay();
        }
    } 

    public static void UnlockAllCars() {
        // Uses the array's current length, which after loading is whatever length was saved, not
        // necessarily 100.
        for (int i = 0; i < unlockedCars.Length; i++)
            unlockedCars[i] = 1;
    }

    public static void UnlockAllLevels() {
        for (int i = 0; i < unlockedLevels.Length; i++)
            unlockedLevels[i] = 1;
    }
}
