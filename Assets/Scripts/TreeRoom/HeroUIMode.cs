/*
 * Holds the hero level and the text fields for the bag's hero page; this class sets none of them
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TreeRoom
{
    /// <summary>
    /// 背包的英雄页: 英雄等级与经验
    /// </summary>
    public class HeroUIMode : MonoBehaviour
    {
        public int heroLv;
        public Text textLv1;
        public Text textNumber;
    }
}
