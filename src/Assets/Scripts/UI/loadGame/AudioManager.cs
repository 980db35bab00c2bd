/*
 * Uses the same lazy persistent setup as SoundManager, but the source loops and Play sets its clip
 * and restarts it, so a new track replaces the old one. A name that fails to load leaves the
 * current track playing, and setAllowPlay(false) blocks new tracks without stopping the current
 * one.
 */
using UnityEngine;

/// <summary>
/// 背景音乐播放器：第一次使用时创建，切换场景不销毁
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;

    private AudioSource audioSource;
    private bool allowPlay = true;

    public static AudioManager getInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("AudioManager");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<AudioManager>();
            instance.audioSource = obj.AddComponent<AudioSource>();
            instance.audioSource.loop = true;
        }
        return instance;
    }

    public void setAllowPlay(bool allow)
    {
        allowPlay = allow;
    }

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    public void Play(string name)
    {
        if (!allowPlay)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (clip != null)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }
    }

    public void Stop()
    {
        audioSource.Stop();
    }
}
