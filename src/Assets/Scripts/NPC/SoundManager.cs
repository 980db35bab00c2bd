/*
 * Lazily makes one persistent object with an AudioSource. Play loads the named clip from Resources
 * on each call and uses PlayOneShot, so overlapping effects layer, and a clip that fails to load
 * is skipped. setAllowPlay(false) only blocks new calls.
 */
using UnityEngine;

/// <summary>
/// 音效播放器：第一次使用时创建，切换场景不销毁
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    private AudioSource audioSource;
    private bool allowPlay = true;

    public static SoundManager getInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("SoundManager");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<SoundManager>();
            instance.audioSource = obj.AddComponent<AudioSource>();
        }
        return instance;
    }

    public void setAllowPlay(bool allow)
    {
        allowPlay = allow;
    }

    public void Play(string name)
    {
        if (!allowPlay)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (clip != null)
        {
            audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 停掉正在播放的音效
    /// </summary>
    public void Clean()
    {
        audioSource.Stop();
    }
}
