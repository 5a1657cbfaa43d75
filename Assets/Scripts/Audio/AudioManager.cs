/*
 * Lazily created single holder of the music and sound effect volumes, read from the PlayerPrefs
 * keys mv_k and sev_k with a default of 1 when a key is unset. AddSoundEffect plays no audio and
 * only logs the resource.
 */
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// 音频管理: 背景音乐与音效音量(0-1), 初值取自设置(mv_k / sev_k)
    /// </summary>
    public class AudioManager
    {
        private static AudioManager sm_instance;

        public static AudioManager instance
        {
            get
            {
                if (sm_instance == null)
                    sm_instance = new AudioManager();
                return sm_instance;
            }
        }

        public float musicVolume { get; set; }
        public float soundEffectVolume { get; set; }

        private AudioManager()
        {
            musicVolume = PlayerPrefs.GetFloat("mv_k", 1f);
            soundEffectVolume = PlayerPrefs.GetFloat("sev_k", 1f);
        }

        /// <summary>
        /// 播放音效（res 为 "资源包#资源名"），音效音量为0时不播；没有音频设备，只记日志；不循环的音效播完调用 callback
        /// </summary>
        public void AddSoundEffect(string res, bool isLoop, System.Action callback)
        {
            // With a volume of 0 or below it returns before the callback, so even a non-looping
            // callback is never called in that case.
            if (soundEffectVolume <= 0f) return;
            Debug.Log("sound " + res);
            // Looping effects never call back; non-looping ones call back at once, before
            // AddSoundEffect returns.
            if (!isLoop && callback != null) callback();
        }
    }
}
