/// <summary>
/// Declares a sync completion query plus a readable and writable completion flag.
/// </summary>
public interface ISyncManager
{
    bool SyncDone();
    bool IsSyncDone { get; set; }
}
