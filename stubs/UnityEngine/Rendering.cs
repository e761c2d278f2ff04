// Stand-in for the Unity engine (UnityEngine.Rendering): one harmless placeholder so that the namespace exists; not the real engine.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }
}
