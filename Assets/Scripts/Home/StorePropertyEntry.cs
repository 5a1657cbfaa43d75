/*
 * MonoBehaviour that only exposes the textNextDes Text reference for inspector assignment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class StorePropertyEntry : MonoBehaviour
    {
        public Text textNextDes;
    }
}
