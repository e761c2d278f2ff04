/// <summary>
/// Where streamed assets come from: BasePopUp and PreLoadResourcesManager load
/// streamingAssetPath + path with WWW.
/// </summary>
public static class ResManager
{
    public static string streamingAssetPath
    {
        get { return "file://StreamingAssets/"; }
    }
}
