// Stand-in for the Bones2D plug-in (namespace Bones2D): an Armature whose animator records the animation played.
using UnityEngine;

namespace Bones2D
{
    public class Armature : MonoBehaviour
    {
        /// <summary>The Animator on the same GameObject, added if missing.</summary>
        public Animator animator
        {
            get
            {
                Animator a = GetComponent<Animator>();
                if (a == null) a = gameObject.AddComponent<Animator>();
                return a;
            }
        }
    }
}
