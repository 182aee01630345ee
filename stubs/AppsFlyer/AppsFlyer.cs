// Stand-in for the AppsFlyer analytics SDK (global namespace): no tracking service here, so there is no install id.
public class AppsFlyer
{
    /// <summary>The AppsFlyer install id; empty, as off a device, since nothing is registered.</summary>
    public static string getAppsFlyerId()
    {
        return string.Empty;
    }
}
