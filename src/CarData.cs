[System.Serializable]
public class CarData
{
    public string Name;
    public int CarNum;
    public int Cost;
    /// <summary>
    /// True while the car is not bought.
    /// </summary>
    public bool lo;
    public int Upgrade_0_Level;
    public int Upgrade_1_Level;
    public int Upgrade_2_Level;
    public int Upgrade_3_Level;
    public int Upgrade_4_Level;
}
