// Stand-in for the MMD and UnityToolbag libraries: CacheBehaviour, the plain generic Singleton<T> and ExtendImage.
using System;
using UnityEngine;

namespace MMD
{
    /// <summary>Only keeps the namespace MMD in existence (the scripts import it, and use nothing from it).</summary>
    public static class MmdNamespacePlaceholder
    {
    }
}

namespace UnityToolbag
{
    public abstract class CacheBehaviour : MonoBehaviour
    {
        /// <summary>The object's transform as a RectTransform (null on a plain Transform).</summary>
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                if (!ReferenceEquals(rt, null)) return rt;
                return GetComponent<RectTransform>();
            }
        }
    }
}

namespace UnityToolbag.Singleton
{
    /// <summary>
    /// A plain (non-MonoBehaviour) singleton: Instance is made on first use, also through a private
    /// constructor, and dropped when the host resets.
    /// </summary>
    public class Singleton<T>
    {
        static T s_instance;
        static bool s_made;

        static Singleton()
        {
            Host.Resetting += () =>
            {
                s_instance = default(T);
                s_made = false;
            };
        }

        protected Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (!s_made)
                {
                    s_made = true;
                    try
                    {
                        s_instance = (T)Activator.CreateInstance(typeof(T), true);
                    }
                    catch
                    {
                        s_made = false;
                        throw;
                    }
                }
                return s_instance;
            }
        }
    }
}

namespace UnityToolbag.UI
{
    public class ExtendImage : UnityEngine.UI.Image
    {
    }
}
