using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: one-shot effects, one background track and looping music by id.
/// Every playing sound has its own AudioSource on the "[AudioManager]" object, which lives across
/// scenes. Paths are loaded as given with Resources.Load&lt;AudioClip&gt;; an empty path is ignored.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Effect sources kept at most; when all are busy the oldest one is taken over.
    /// </summary>
    private const int MaxEffectSources = 16;

    private static AudioManager m_instance;

    private float m_volume = 1f;
    private AudioSource m_bgSource;
    private string m_bgPath = string.Empty;
    private List<AudioSource> m_effectSources = new List<AudioSource>();
    private Dictionary<string, AudioSource> m_musicSources = new Dictionary<string, AudioSource>();
    private Dictionary<string, string> m_musicPaths = new Dictionary<string, string>();

    /// <summary>
    /// Created on first use, and again if the object was destroyed. The instance is stored here
    /// rather than in Awake, so it is usable even when Awake is deferred by a scene build.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject obj = new GameObject("[AudioManager]");
                DontDestroyOnLoad(obj);
                m_instance = obj.AddComponent<AudioManager>();
            }
            return m_instance;
        }
    }

    private void Awake()
    {
        // A second manager (placed in a scene, say) removes itself so only one plays.
        if (m_instance != null && m_instance != this)
        {
            Destroy(gameObject);
            return;
        }
        m_instance = this;
    }

    /// <summary>
    /// 0 mutes every current and later sound, 1 unmutes them.
    /// </summary>
    public float volume
    {
        get { return m_volume; }
        set
        {
            m_volume = value;
            if (m_bgSource != null)
            {
                m_bgSource.mute = isMuted;
            }
            foreach (AudioSource source in m_effectSources)
            {
                if (source != null)
                {
                    source.mute = isMuted;
                }
            }
            foreach (AudioSource source in m_musicSources.Values)
            {
                if (source != null)
                {
                    source.mute = isMuted;
                }
            }
        }
    }

    private bool isMuted
    {
        get { return m_volume <= 0f; }
    }

    /// <summary>
    /// Plays a sound once, after delay seconds (scaled time) when delay is above 0. The last flag
    /// is accepted for the callers and does not change how the sound plays.
    /// </summary>
    public void PlaySoundEffect(string path, float volume = 1f, float delay = 0f, bool isUISound = false)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        if (delay > 0f)
        {
            StartCoroutine(PlaySoundEffectLater(path, volume, delay));
        }
        else
        {
            PlayEffect(path, volume);
        }
    }

    private IEnumerator PlaySoundEffectLater(string path, float volume, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayEffect(path, volume);
    }

    private void PlayEffect(string path, float volume)
    {
        AudioClip clip = LoadClip(path);
        if (clip == null)
        {
            return;
        }
        AudioSource source = GetEffectSource();
        source.clip = clip;
        source.volume = volume;
        source.loop = false;
        source.mute = isMuted;
        source.Play();
    }

    /// <summary>
    /// An idle effect source if there is one, else a new one, else the oldest busy one. The
    /// list is kept in play order: the source handed out goes to its end.
    /// </summary>
    private AudioSource GetEffectSource()
    {
        AudioSource found = null;
        for (int i = 0; i < m_effectSources.Count; i++)
        {
            AudioSource source = m_effectSources[i];
            if (source != null && !source.isPlaying)
            {
                found = source;
                break;
            }
        }
        if (found == null)
        {
            m_effectSources.RemoveAll(s => s == null);
            if (m_effectSources.Count < MaxEffectSources)
            {
                found = gameObject.AddComponent<AudioSource>();
            }
            else
            {
                found = m_effectSources[0];
                found.Stop();
            }
        }
        m_effectSources.Remove(found);
        m_effectSources.Add(found);
        return found;
    }

    public void PlayBgMusic(string path)
    {
        PlayBgMusic(path, true, true);
    }

    /// <summary>
    /// Replaces the background track. With keepIfPlaying the same track already playing goes on
    /// without restarting (the map pages share one track).
    /// </summary>
    public void PlayBgMusic(string path, bool loop, bool keepIfPlaying)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        PlayBg(path, LoadClip(path), loop, keepIfPlaying);
    }

    public void PlayBgMusic(AudioClip clip, bool loop)
    {
        if (clip == null)
        {
            return;
        }
        PlayBg(clip.name, clip, loop, true);
    }

    private void PlayBg(string path, AudioClip clip, bool loop, bool keepIfPlaying)
    {
        if (clip == null)
        {
            return;
        }
        if (m_bgSource == null)
        {
            m_bgSource = gameObject.AddComponent<AudioSource>();
        }
        else if (keepIfPlaying && m_bgPath == path && m_bgSource.isPlaying)
        {
            m_bgSource.loop = loop;
            return;
        }
        m_bgSource.Stop();
        m_bgPath = path;
        m_bgSource.clip = clip;
        m_bgSource.volume = 1f;
        m_bgSource.loop = loop;
        m_bgSource.mute = isMuted;
        m_bgSource.Play();
    }

    /// <summary>
    /// Starts a sound on its own source and returns its id for StopMusicByGUID, or an empty
    /// string when nothing was played. The two last flags are accepted for the callers.
    /// </summary>
    public string PlayMusic(string path, float volume, bool loop, bool fadeIn, bool isUISound)
    {
        if (string.IsNullOrEmpty(path))
        {
            return string.Empty;
        }
        AudioClip clip = LoadClip(path);
        if (clip == null)
        {
            return string.Empty;
        }
        RemoveFinishedMusic();
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.mute = isMuted;
        source.Play();
        string id = Guid.NewGuid().ToString();
        m_musicSources[id] = source;
        m_musicPaths[id] = path;
        return id;
    }

    public void StopMusicByGUID(string id)
    {
        if (string.IsNullOrEmpty(id) || !m_musicSources.ContainsKey(id))
        {
            return;
        }
        StopMusic(id);
    }

    /// <summary>
    /// Stops every sound started by PlayMusic with this path.
    /// </summary>
    public void StopMusicByPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        List<string> ids = new List<string>();
        foreach (KeyValuePair<string, string> pair in m_musicPaths)
        {
            if (pair.Value == path)
            {
                ids.Add(pair.Key);
            }
        }
        foreach (string id in ids)
        {
            StopMusic(id);
        }
    }

    private void StopMusic(string id)
    {
        AudioSource source = m_musicSources[id];
        m_musicSources.Remove(id);
        m_musicPaths.Remove(id);
        if (source != null)
        {
            source.Stop();
            Destroy(source);
        }
    }

    /// <summary>
    /// Sources of music that ended by itself (not looping) are let go before a new one is added.
    /// </summary>
    private void RemoveFinishedMusic()
    {
        List<string> ids = new List<string>();
        foreach (KeyValuePair<string, AudioSource> pair in m_musicSources)
        {
            if (pair.Value == null || (!pair.Value.loop && !pair.Value.isPlaying))
            {
                ids.Add(pair.Key);
            }
        }
        foreach (string id in ids)
        {
            StopMusic(id);
        }
    }

    private AudioClip LoadClip(string path)
    {
        return Resources.Load<AudioClip>(path);
    }
}
