[System.Serializable]
public class UpGradeableData
{
    /// <summary>
    /// The cost of the next level, indexed by the car's current level.
    /// </summary>
    public int[] UpgradeCost;
}
