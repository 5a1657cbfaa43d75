/*
 * UI node exposing three Text references: textDes, textDesNowCount and textUpCount.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class TreePropertyEntry : PFUI.UINode
    {
        public Text textDes;
        public Text textDesNowCount;
        public Text textUpCount;
    }
}
