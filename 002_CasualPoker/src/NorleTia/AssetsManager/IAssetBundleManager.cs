namespace NorleTia.AssetsManager
{
    /// <summary>
    /// Gives the bundles by name.
    /// </summary>
    public interface IAssetBundleManager
    {
        AssetBundleCatalog allBundles { get; }
    }
}
