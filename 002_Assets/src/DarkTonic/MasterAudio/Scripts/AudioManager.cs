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
    }
}
