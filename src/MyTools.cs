using UnityEngine;

public class MyTools
{
    /// <summary>
    /// current as a percentage of start, kept within 0 to 100.
    /// </summary>
    public static float PercentToDisplay(float start, float current)
    {
        return Mathf.Clamp(current / start * 100f, 0f, 100f);
    }
}
