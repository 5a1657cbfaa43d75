/*
 * Holds only inspector references: an icon, name and number texts, and an Animator.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HeroPeopertyUI : MonoBehaviour
{
	public Image img_Icon;
	public TextMeshProUGUI txt_Name;
	public TextMeshProUGUI txt_Num;
	public Animator ani_this;
}
