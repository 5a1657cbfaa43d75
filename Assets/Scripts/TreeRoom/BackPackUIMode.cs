/*
 * Switches the tree room backpack between hero, skill and item tabs. When its toggle turns on,
 * each handler destroys the other tabs' panels and the main panel's face skin panel. It then
 * instantiates its own prefab under panelBackPack if that panel is not already there, and turning
 * a toggle off does nothing. Start opens the hero tab, and onBackClick restores the main panel's
 * head buttons.
 */
using UnityEngine;
using Logic;
using Home;
using UnityEngine.UI;

namespace TreeRoom
{
	public class BackPackUIMode : MonoBehaviour
	{
		public GameObject panelBackPack;
		public GameObject scrollBoxItem;


		public HomeSystem System;
		public Image imgUp;
		public Image imgDown;
		GameObject panelHeroUI;
		GameObject panelBackPackUI;
		GameObject panel_SkillPack;

		void Start()
		{
			System = GameRoot.instance.currentGameState as HomeSystem;
			OnValueChanged_Hero(true);
		}

		public void OnValueChanged_Hero(bool Check)
		{
			if (Check)
			{
				// Unity's null check treats destroyed objects as null, so a tab panel that was
				// destroyed is rebuilt the next time its tab opens.
				if (panelBackPackUI != null)
				{
					Destroy(panelBackPackUI);
				}
				if (panel_SkillPack != null)
				{
					Destroy(panel_SkillPack);
				}

				if (System.mainPannel.panelRoleFaceSkin != null)
				{
					Destroy(System.mainPannel.panelRoleFaceSkin);
				}

				if (panelHeroUI == null)
				{
					// The up and down images show on the hero and item tabs and are hidden on the
					// skill tab.
					imgUp.gameObject.SetActive(true);
					imgDown.gameObject.SetActive(true);
					panelHeroUI = Instantiate(Resources.Load(CommStaticVariable.UI_TreeRoom+"PanelHeroUI")) as GameObject;
					HeroUIMode HUIM = panelHeroUI.GetComponent<HeroUIMode>();
					panelHeroUI = HUIM.gameObject;
					panelHeroUI.transform.SetParent(panelBackPack.transform, false);

					var level = GameRoot.instance.gamePlayer.heroLv;
					// At level 50 or above, the level and experience texts keep the prefab's
					// values. Below 50 they show the level and the player's exp over exp1 from
					// that level's config, e.g. 120/300.
					if (level >= 50)
					{
						Debug.Log("达到满级了");
					}
					else
					{
						HUIM.heroLv = level;
						HUIM.textLv1.text = level.ToString();
						var heroExpConfig = GameRoot.instance.gamePlayer.itemManager.GetHeroExpModel(level);
						var heroExp = GameRoot.instance.gamePlayer.heroExp;
						string str = CommMethod.GetStrLanguage(130208);
						HUIM.textNumber.text = str + heroExp +"/"+ heroExpConfig.exp1;

					}

				}

			}
		}

		public void OnValueChanged_Skill(bool Check)
		{
			if (Check)
			{
				if (panelBackPackUI != null)
				{
					Destroy(panelBackPackUI);
				}
				if (panelHeroUI != null)
				{
					Destroy(panelHeroUI);
				}
				if (System.mainPannel.panelRoleFaceSkin != null)
				{
					Destroy(System.mainPannel.panelRoleFaceSkin);
				}
				if (panel_SkillPack == null)
				{
					imgUp.gameObject.SetActive(false);
					imgDown.gameObject.SetActive(false);

					panel_SkillPack = Instantiate(Resources.Load(CommStaticVariable.UI_TreeRoom + "Panel_SkillPack")) as GameObject;
					panel_SkillPack.transform.SetParent(panelBackPack.transform, false);
				}
			}
		}

		public void OnValueChanged_Box(bool Check)
		{
			if (Check)
			{
				if (System.mainPannel.panelRoleFaceSkin != null)
				{
					Destroy(System.mainPannel.panelRoleFaceSkin);
				}
				if (panelHeroUI != null)
				{
					Destroy(panelHeroUI);
				}
				if (panel_SkillPack != null)
				{
					Destroy(panel_SkillPack);
				}
				if (panelBackPackUI == null)
				{
					imgUp.gameObject.SetActive(true);
					imgDown.gameObject.SetActive(true);

					panelBackPackUI = Instantiate(Resources.Load(CommStaticVariable.UI_TreeRoom + "PanelBackPackUI")) as GameObject;
					panelBackPackUI.transform.SetParent(panelBackPack.transform, false);
				}
			}


		}

		/// <summary>
		/// Has no effect whether checked or not.
		/// </summary>
		public void OnValueChanged_Emoticon(bool Check)
		{
			if (Check)
			{
			}

		}

		public void onBackClick()
        {
            // Destroy takes effect at the end of the frame, so the steps below still run. They
            // reset the head UI, toggles and buttons and flag the red dots for refresh.
            Destroy(this.gameObject);            
            System.mainPannel.playerHeadUI.panelButton.SetActive(true);
            System.mainPannel.playerHeadUI.panelButton1.SetActive(false);
            System.mainPannel.playerHeadUI.panelSkin.SetActive(false);
            System.mainPannel.ResetToggle();
            System.mainPannel.ResetButton();
            RedDotModel.Single.IsRefRedDot = true;
        }
	}
}
