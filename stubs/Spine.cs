// Stand-in for the Spine runtime (Spine, Spine.Unity): records the animation that is played, nothing more.
using UnityEngine;

namespace Spine
{
    /// <summary>The skeleton of a SkeletonAnimation; posing is not modelled.</summary>
    public class Skeleton
    {
        internal Skeleton()
        {
        }

        public void SetToSetupPose()
        {
        }
    }

    /// <summary>The entry that SetAnimation returns.</summary>
    public class TrackEntry
    {
        public readonly int trackIndex;
        public readonly string animationName;
        public readonly bool loop;

        internal TrackEntry(int trackIndex, string animationName, bool loop)
        {
            this.trackIndex = trackIndex;
            this.animationName = animationName;
            this.loop = loop;
        }
    }

    /// <summary>The animation state: records the animation last set (current) and whether it loops.</summary>
    public class AnimationState
    {
        internal object owner;

        /// <summary>Name of the animation last set, null after ClearTracks.</summary>
        public string current;
        public bool loop;

        internal AnimationState(object owner)
        {
            this.owner = owner;
        }

        public void ClearTracks()
        {
            current = null;
            loop = false;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = animationName;
            this.loop = loop;
            return new TrackEntry(trackIndex, animationName, loop);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        Spine.Skeleton m_skeleton;
        Spine.AnimationState m_state;

        public Spine.Skeleton skeleton
        {
            get
            {
                if (m_skeleton == null) m_skeleton = new Spine.Skeleton();
                return m_skeleton;
            }
        }

        /// <summary>Made per component (a copied component gets its own state).</summary>
        public Spine.AnimationState state
        {
            get
            {
                if (m_state == null || m_state.owner != (object)this) m_state = new Spine.AnimationState(this);
                return m_state;
            }
        }
    }
}
