namespace NorleTia.AssetsManager
{
    /// <summary>
    /// What the bundle list says of one bundle: its name, its size in bytes and its metadata JSON
    /// (empty when it has none).
    /// </summary>
    public class AssetBundleInfo
    {
        public readonly string name;
        public readonly long size;
        public readonly string meta;

        public AssetBundleInfo(string name, long size, string meta)
        {
            this.name = name;
            this.size = size;
            this.meta = meta;
        }
    }
}
