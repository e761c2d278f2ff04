namespace BKM1001
{
    /// <summary>
    /// The game's asset loader, reached as BKM1001.Resources so that a bare Resources in the
    /// same files still means UnityEngine.Resources.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : UnityEngine.Object
        {
            return UnityEngine.Resources.Load<T>(path);
        }
    }
}
