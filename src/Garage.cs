/*
 * Runs the garage screen where the player browses, buys and upgrades cars. On start it loads the
 * per-car records saved under the current slot, or writes the defaults if none exist, then shows
 * one car. The previous and next buttons wrap CurrentShowedCar around the prefab array, and every
 * change goes through ShowSpecificCar to rebuild the UI. Buying a car or an upgrade takes cash
 * from GlobalsData and then resaves every car plus the player totals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class Garage : MonoBehaviour
{
    public string SaveSlot = "_B";

    /// <summary>
    /// LoadCarsData reads back this many records into existing CarDatas slots, so it must not
    /// exceed CarDatas.Count.
    /// </summary>
    public int CarNum;
    public int CurrentShowedCar;
    public GameObject[] CarsPrefabs;
    [SerializeField]
    public List<CarData> CarDatas = new List<CarData>(); //All cars references     
    public List<UpGradeableData> UpGrades = new List<UpGradeableData>();
    int MaxCars;
    public GameObject BuyBt;
    public GameObject SelectCarAndPlay;
    public GameObject UpGradeCanvas;
    Text CarNameField;


    // Use this for initialization
    void Start()
    {
        GlobalsData.SaveSlot = SaveSlot;
        MaxCars = CarsPrefabs.Length;
        CarNameField = GameObject.Find("CarName").GetComponent<Text>();

        // The first car's key marks an existing save; with slot "_B" that key is "Car_0_B".
        if (ES2.Exists("Car_0" + SaveSlot))
        {
            LoadCarsData();
        }
        else
        {
            SaveCarsData();
        }

        ShowSpecificCar();
    }

    #region Buttons

    public void ShowPrevCar()
    {
        CurrentShowedCar--;
        if (CurrentShowedCar < 0)
        {
            // Wraps backwards; with 5 prefabs, index -1 becomes 4.
            CurrentShowedCar = MaxCars - 1;
        }

        ShowSpecificCar();
    }

    public void ShowNextCar()
    {
        CurrentShowedCar++;
        if (CurrentShowedCar > MaxCars - 1)
        {
            CurrentShowedCar = 0;
        }

        ShowSpecificCar();
    }

    #endregion



    public void ShowSpecificCar()
    {
        // A car with lo set shows only its price and the buy button; otherwise the play button and
        // upgrade panel appear.
        if (CarDatas[CurrentShowedCar].lo == true)
        {
            UpGradeCanvas.SetActive(false);
            BuyBt.SetActive(true);
            SelectCarAndPlay.SetActive(false);
            GameObject.Find("CarCost").GetComponent<Text>().text = CarDatas[CurrentShowedCar].Cost + " $";
        }
        else
        {
            SelectCarAndPlay.SetActive(true);
         
            UpGradeCanvas.SetActive(true);
            // The canvas is reset to y -140 and then tweened to -65 over 0.45 s, so it slides in
            // on every car change.
            UpGradeCanvas.transform.localPosition = new Vector3(0, -140, 0);
            UpGradeCanvas.transform.DOLocalMoveY(-65, 0.45f);
            BuyBt.SetActive(false);
        }

        if (GlobalDatas.UnlockedAllCars)
        {
            SelectCarAndPlay.SetActive(true);
            UpGradeCanvas.SetActive(true);
            UpGradeCanvas.transform.localPosition = new Vector3(0, -140, 0);
            UpGradeCanvas.transform.DOLocalMoveY(-65, 0.45f);
            BuyBt.SetActive(false);
        }

        // Only the prefab at the shown index stays active, so CarsPrefabs and CarDatas must list
        // cars in the same order.
        foreach (GameObject ob in CarsPrefabs)
        {
            ob.gameObject.SetActive(false);         
        }
      
        CarsPrefabs[CurrentShowedCar].gameObject.SetActive(true);
      

        GameObject[] UpgradePanels = GameObject.FindGameObjectsWithTag("UpGradePanel");
        foreach (GameObject panel in UpgradePanels)
        {
            panel.SendMessage("UpdateDatas");
        }

        CarNameField.text = CarDatas[CurrentShowedCar].Name;
    }

    #region SaveAndLoad

    public void SaveCarsData()
    {
        // Keys follow list position; with slot "_B", the third car is saved as "Car_2_B", which is
        // the key LoadCarsData reads.
        int i = 0;
        foreach (CarData car in CarDatas)
        {
            ES2.Save(car, "Car_" + i + SaveSlot);
            i++;
        }

        // The three player totals are packed into one Vector3, so they are stored as floats under
        // one key.
        Vector3 PlayerData = new Vector3(GlobalsData.PlayerCash, GlobalsData.Ticketleft, GlobalsData.CurrentWinnedLevel);
        ES2.Save(PlayerData, "PC_" + SaveSlot);
    }

    public void LoadCarsData()
    {
        for (int i = 0; i < CarNum; i++)
        {
            CarDatas[i] = ES2.Load<CarData>("Car_" + i + SaveSlot);
        }
    }
    #endregion

    public void TryToPurchaseCar()
    {
        if (CarDatas[CurrentShowedCar].Cost <= GlobalsData.PlayerCash)
        {
            // Clearing lo unlocks the car, and the unlock is saved together with the reduced cash.
            CarDatas[CurrentShowedCar].lo = false;
            GlobalsData.PlayerCash -= CarDatas[CurrentShowedCar].Cost;
            Debug.Log("Cash après achat voiture " + GlobalsData.PlayerCash);
            ShowSpecificCar();
            GameObject.Find("MenuManager").SendMessage("UpdateCashLabel");
            SaveCarsData();
        }
        else
        {
            GetComponent<AudioSource>().Play();
        }
    }


    public void SendCarDatasToGlobal()
    {
        GlobalsData.CurrentVehicle = CarDatas[CurrentShowedCar].CarNum;
        GlobalsData.C_Upgrade_0_Level = CarDatas[CurrentShowedCar].Upgrade_0_Level;
        GlobalsData.C_Upgrade_1_Level = CarDatas[CurrentShowedCar].Upgrade_1_Level;
        GlobalsData.C_Upgrade_2_Level = CarDatas[CurrentShowedCar].Upgrade_2_Level;
        GlobalsData.C_Upgrade_3_Level = CarDatas[CurrentShowedCar].Upgrade_3_Level;
        GlobalsData.C_Upgrade_4_Level = CarDatas[CurrentShowedCar].Upgrade_4_Level;
    }

    public void TryPurchaseItem(int itemnum, GameObject PanelCont)
    {

        // The level is read by reflection from the field named Upgrade_<itemnum>_Level, so itemnum
        // must match one of those fields.
        int Level = (int)CarDatas[CurrentShowedCar].GetType().GetField("Upgrade_" + itemnum + "_Level").GetValue(CarDatas[CurrentShowedCar]);
        // The current level indexes the cost table: an item at level 2 costs UpgradeCost[2], and
        // buying it raises the level to 3.
        int UpgradeCost = UpGrades[itemnum].UpgradeCost[Level];
        if (UpgradeCost <= GlobalsData.PlayerCash)
        {
            CarDatas[CurrentShowedCar].GetType().GetField("Upgrade_" + itemnum + "_Level").SetValue(CarDatas[CurrentShowedCar], Level + 1);
            PanelCont.SendMessage("UpdateDatas");
            GlobalsData.PlayerCash -= UpgradeCost;
            GameObject.Find("CashLabel").GetComponent<Text>().text = GlobalsData.PlayerCash + " $";
            SaveCarsData();

        }
        else
        {
            GetComponent<AudioSource>().Play();
        }

    }


}
