/*
 * Gives views a shared start-up. Start runs Init and then the ViewEffect show, either right away
 * or, when this object has a PreLoadResourcesManager, inside the preload completion callback.
 * Subclasses therefore override Init and run after any preload.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SoundView : MonoBehaviour {

    protected ViewEffect viewEffect;

    protected virtual void Start()
    {
        viewEffect = this.GetComponent<ViewEffect>();
        if (GetComponent<PreLoadResourcesManager>() != null)
        {
            PreLoadResourcesManager.Instance.StartPreLoad(delegate ()
            {
                Init();
                if (viewEffect != null)
                {
                    viewEffect.show();
                }
            });
        }
        else
        {
            Init();
            if (viewEffect != null)
            {
                viewEffect.show();
            }
        }

    }


    protected virtual void Init()
    {
    }
    /// <summary>
    /// Plays the pop-up open and close keys from SoundConfig.
    /// </summary>
    protected void playOpenSound()
    {
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Pop_Up_Open);  //播放音效
    }
    protected void playCloseSound()
    {
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Pop_Up_Close);  //播放音效
    }
}
