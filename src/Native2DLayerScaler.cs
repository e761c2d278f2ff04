using UnityEngine;

/// <summary>
/// Scales its 2D layer so that a layer laid out for the design resolution fits the screen's width.
/// Works only while enabled; the surgery scenes turn it off before the camera zooms.
/// </summary>
public class Native2DLayerScaler : MonoBehaviour
{
    public float designWidth = 1280;
    public float designHeight = 720;

    private Vector3 m_baseScale;

    void Awake()
    {
        m_baseScale = transform.localScale;
    }

    void Update()
    {
        // A screen narrower than the design aspect shrinks the layer; a wider one keeps it.
        float designAspect = designWidth / designHeight;
        float aspect = (float)Screen.width / Screen.height;
        float scale = aspect < designAspect ? aspect / designAspect : 1;
        transform.localScale = m_baseScale * scale;
    }
}
