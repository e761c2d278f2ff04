using UnityEngine;

/// <summary>
/// A view that pop-ups can wait for (BasePopUp.checkViewLoaded). It counts as preloaded once the
/// PreLoadResourcesManager on its object has called back, or at its Start when it has none.
/// </summary>
public class BaseView : MonoBehaviour
{
    private bool m_isPreloaded;

    public bool isPreloaded
    {
        get { return m_isPreloaded; }
        protected set { m_isPreloaded = value; }
    }

    protected virtual void Start()
    {
        PreLoadResourcesManager preLoad = GetComponent<PreLoadResourcesManager>();
        if (preLoad != null)
        {
            preLoad.StartPreLoad(() =>
            {
                m_isPreloaded = true;
            });
        }
        else
        {
            m_isPreloaded = true;
        }
    }
}
