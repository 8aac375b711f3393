using UnityEngine;
using UnityEngine.UI;

public class UpGradePanel : MonoBehaviour
{
    public int ItemNum;
    public Text Label;

    // Garage sends this to every panel tagged UpGradePanel once the shown car is set.
    void UpdateDatas()
    {
        Garage g = GameObject.Find("Garage").GetComponent<Garage>();
        CarData car = g.CarDatas[g.CurrentShowedCar];
        int level = (int)car.GetType().GetField("Upgrade_" + ItemNum + "_Level").GetValue(car);
        int[] costs = g.UpGrades[ItemNum].UpgradeCost;
        Label.text = "Level " + level + " : " + (level < costs.Length ? costs[level] + " $" : "Max");
    }

    public void BuyUpgrade()
    {
        GameObject.Find("Garage").GetComponent<Garage>().TryPurchaseItem(ItemNum, gameObject);
    }
}
