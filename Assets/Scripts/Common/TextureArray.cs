/*
 * Holds a texture array filled in the Inspector; no logic of its own.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 一组可切换的贴图
    /// </summary>
    public class TextureArray : MonoBehaviour
    {
        public Texture[] textures;
    }
}
