public class UniqueID
{
    /// <summary>
    /// A new id at each call, fit for a file name.
    /// </summary>
    public static string getID()
    {
        return System.Guid.NewGuid().ToString("N");
    }
}
