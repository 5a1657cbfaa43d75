/*
 * Maps an integer script type to a new BuffScriptLogic subclass instance. The Type enum uses three
 * numbered ranges: 0–11, 101–123 and 501–524. Create casts the integer straight to Type and
 * switches on it, so any number without a case gets a plain BuffScriptLogic whose hooks do
 * nothing. Each call returns a fresh, unbound object; the shown subclasses read the bound role in
 * OnStart, so OnBind has to run before OnStart.
 */
namespace War.BuffScript
{
	/// <summary>
	/// buffer实现对象工厂
	/// </summary>
	public class BuffScriptLogicFactory
	{
		/// <summary>
		/// Create receives the raw integer, so renumbering a member changes which script any caller
		/// passing the old number gets; numbers such as 12–100 and 505–509 have no member.
		/// </summary>
		public enum Type
		{
			SET_ROLE_STATE = 0, //设置角色状态
			ADD_ROLE_SPEED = 1, //加角色速度
			FEIGN_DEATH = 2, //假死
			REPEL = 3, //击飞
			DART = 4, //飞镖特效
			CHARGE = 5, //战争机器冲撞
			BEETLE_FLY = 6, //甲虫飞行
			BEETLE_NORMAL_DOWN = 7, //甲虫普通落地
			BEETLE_HIT_DOWN = 8, //甲虫重击落地
			HORNET_JUMP = 9, //大黄蜂机翼
			DUST_DAMAGE = 10,
			
			SUB_ROLE_SPEED = 11,//减少角色速度
            INFECT = 101,//感染
			ADD_HP = 102,//加血
			TRANSMIT_BOMB = 103,//飞行器投弹
			THUNDER_STORM = 104,//雷劈
			UNLUCKY_TRANSMIT_BOMB = 105,//倒霉投弹
			ADD_BUFF = 106,//添加buff模块
			PULL_PEOPLE = 107,//强弱性吸人
			HIT_AWAKE = 108,//被击唤醒

			SILENT_DAMAGE = 109,//静音伤害
			PETRIFACTION = 110,//石化
			DESTROY_TRAP = 111,//销毁陷井

			ADD_TERRAIN_ITEM = 112,//添加地图元素
			ADD_SPEED_AND_DEFENCE = 113,//加速度同时加防御力

			CRICKET = 114,//蟋蟀移动光环
			TRANSFIGURATION = 115,//转变
			HOLY_SHIELD = 116,//神圣光盾
			COBWEB = 117,//蜘蛛网
			SOUL_LINK = 118,//灵魂链接
			WATERMELON = 119,//吃西瓜触发的buffer
			WATERMELON_COMMON_BUFF = 120,//普通淘气小西瓜附带的buffer

			TRANSLATE_POINT_BUFF = 121,//瞬移 
			SNEAK_BUFF = 122,//草丛中隐身
			SHOW_SNEAK_BUFF = 123,//攻击除了队友的其余角色恢复
			//天赋开始
			ADD_CRIT_PERCENT = 501,//天赋加暴击
			ADD_DAMAGE_DERATE = 502,//天赋 降低目标伤害
			ADD_DART_ATTACK_RAGE = 503,//天赋 增加飞镖攻击范围
			ADD_DART_DAMAGE = 504,//天赋 增加飞镖伤害

			KILL_PLAYER_ADD_CRIT_PERCENT = 510,//击杀一个玩家，增加暴击
			DART_ENEMY_SUB_HERO_SKILL_CD = 511,//击中敌方减少血量减少cd
			KILL_PLAYER_ADD_HP_BUFF = 512,//击杀一个玩家可以加血
			ADD_DART_DISTANCE = 513,//飞镖距离增加
			ADD_DART_RANGE = 514,//飞镖范围增加
			SUB_DART_CD = 515,//飞镖cd减少

			DART_TEAM_ADD_HP_BUFF = 516,//飞镖打击到队友群体  血量增加
			DART_ENEMY_RANGE = 517,
			FIRE_ITEM_SKILL_DART = 518,//飞镖开道具的时候
			DART_FAIL_ADD_BUFF = 519,//飞镖失败回复血量

			DARTTED_ADD_BUFF = 520,//巧妙防卫----飞镖防守的条件

			DART_ENEMY_ADD_HP = 521,//增加目标血量

			HP_PERCENT_ADD_DART_ATTACK = 522,//血量百分比增加飞镖攻击力
			REVERNGE = 523,//反杀
			SCALE_ITEM_CD_TIME = 524,//成比例减CD的时间
		};

		/// <summary>
		/// 创建逻辑实体对象
		/// </summary>
		/// <param name="type">类型</param>
		/// <returns>scirrpt对象逻辑实体</returns>
		public static BuffScriptLogic Create(int type)
		{
			BuffScriptLogic buff = null;
			// Casting an int to an enum never throws in C#, so unknown numbers reach the default
			// branch.
			switch ((Type)type)
			{
				// Every member of Type has exactly one case below; a member added without a case
				// falls through to default.
				case Type.SET_ROLE_STATE:
					buff = new SetRoleStateScript();
					break;
				case Type.ADD_ROLE_SPEED:
					buff = new AddRoleSpeedScript();
					break;
				case Type.FEIGN_DEATH:
					buff = new FeignDeathScript();
					break;
				case Type.REPEL:
					buff = new RepelStateScript();
					break;
				case Type.INFECT:
					buff = new InfectScript();
					break;
				case Type.DART:
					buff = new DartScript();
					break;
				case Type.CHARGE:
					buff = new ChargeScript();
					break;
				case Type.BEETLE_FLY:
					buff = new BeetleFlyScript();
					break;
				case Type.BEETLE_NORMAL_DOWN:
					buff = new BeetleNormalDownScript();
					break;
				case Type.BEETLE_HIT_DOWN:
					buff = new BeetleHitDownScript();
					break;
				case Type.HORNET_JUMP:
					buff = new HornetScript();
					break;
				case Type.DUST_DAMAGE:
					buff = new DustDamageScript();
					break;
				// SUB_ROLE_SPEED has its own SubRoleSpeedScript and does not reuse
				// AddRoleSpeedScript.
				case Type.SUB_ROLE_SPEED:
					buff = new SubRoleSpeedScript();
					break;
				case Type.ADD_HP:
					buff = new AddHPScript();
					break;
				case Type.TRANSMIT_BOMB:
					buff = new TransmitBombScript();
					break;
				case Type.THUNDER_STORM:
					buff = new ThunderstormScript();
					break;
				case Type.UNLUCKY_TRANSMIT_BOMB:
					buff = new UnLuckyTransmitBombScript();
					break;
				case Type.ADD_BUFF:
					buff = new AddBuffScript();
					break;
				case Type.ADD_CRIT_PERCENT:
					buff = new AddCritPercentScript();
					break;
				case Type.ADD_DAMAGE_DERATE:
					// Several classes here are written with the Talent qualifier, while the
					// ADD_CRIT_PERCENT and ADD_DART_DAMAGE cases use unqualified class names.
					buff = new Talent.AddDamageDerateScript();
					break;
				// ADD_DART_ATTACK_RAGE and ADD_DART_RANGE (514) both build
				// Talent.AddDartAttackRangeScript, so both numbers give the same script class.
				case Type.ADD_DART_ATTACK_RAGE:
					buff = new Talent.AddDartAttackRangeScript();
					break;
				case Type.ADD_DART_DAMAGE:
					buff = new AddDartDamageScript();
					break;
				case Type.PULL_PEOPLE:
					buff = new PullPeopleScript();
					break;
				case Type.HIT_AWAKE:
					buff = new HitAwakeScript();
					break;
				case Type.SILENT_DAMAGE:
					buff = new SilentDamageScript();
					break;
				case Type.PETRIFACTION:
					buff = new PetrifactionScript();
					break;
				case Type.DESTROY_TRAP:
					buff = new DestroyTrapScript();
					break;
				case Type.ADD_TERRAIN_ITEM:
					buff = new AddTerrainItemScript();
					break;
				// ADD_SPEED_AND_DEFENCE sits in the 101–123 range but creates a class under the
				// Talent qualifier.
				case Type.ADD_SPEED_AND_DEFENCE:
					buff = new Talent.AddSpeedAndDefence();
					break;
				case Type.CRICKET:
					buff = new CricketScript();
					break;
				case Type.TRANSFIGURATION:
					buff = new TransfigurationScript();
					break;
				case Type.HOLY_SHIELD:
					buff = new HolyShieldScript();
					break;
				case Type.COBWEB:
					buff = new CobwebScript();
					break;
				case Type.SOUL_LINK:
					buff = new SoulLinkScript();
					break;
				case Type.WATERMELON:
					buff = new WatermelonScript();
					break;
				case Type.WATERMELON_COMMON_BUFF:
					buff = new WatermelonCommonAttackScript();
					break;
				case Type.TRANSLATE_POINT_BUFF:
					buff = new TranslateActionScript();
					break;
				case Type.SNEAK_BUFF:
					buff = new GrassAreaSneakScript();
					break;

				case Type.SHOW_SNEAK_BUFF:
					buff = new SneakShowScript();
					break;

				//天赋开始
				case Type.KILL_PLAYER_ADD_CRIT_PERCENT:
					buff = new Talent.KillPlayerCritPercentScript();
					break;
				case Type.DART_ENEMY_SUB_HERO_SKILL_CD:
					buff = new Talent.DartTargetSubSkillCDScript();
					break;
				case Type.KILL_PLAYER_ADD_HP_BUFF:
					buff = new Talent.KillPlayerAddBuffScript();
					break;
				case Type.ADD_DART_DISTANCE:
					buff = new Talent.AddDartAttackDistanceScript();
					break;
				case Type.ADD_DART_RANGE:
					buff = new Talent.AddDartAttackRangeScript();
					break;
				case Type.SUB_DART_CD:
					buff = new Talent.SubDartCDScript();
					break;
				case Type.DART_TEAM_ADD_HP_BUFF:
					buff = new Talent.HitTeamAddHPScript();
					break;
				case Type.DART_ENEMY_RANGE:
					buff = new Talent.DartEnemyRangeScript();
					break;
				case Type.FIRE_ITEM_SKILL_DART:
					buff = new Talent.FireItemSkillScript();
					break;
				case Type.DART_FAIL_ADD_BUFF:
					buff = new Talent.DartFailAddBuffScript();
					break;
				case Type.DARTTED_ADD_BUFF:
					buff = new Talent.DarttedAddBuffScript();
					break;
				case Type.DART_ENEMY_ADD_HP:
					buff = new Talent.DartEnemyAddHPScript();
					break;
				case Type.HP_PERCENT_ADD_DART_ATTACK:
					buff = new Talent.HPPercentAddDartAttackScript();
					break;
				case Type.REVERNGE:
					buff = new Talent.RevengeScript();
					break;
				case Type.SCALE_ITEM_CD_TIME:
					buff = new Talent.ScaleItemCDScript();
					break;
				// This branch is reached by negative numbers, numbers in the gaps and any other
				// unmatched value. The base object it returns accepts every lifecycle call, so an
				// unmatched number gives a buff with no script effect instead of an error.
				default:
					buff = new BuffScriptLogic();
					break;
			}

			// The result is never null, because every branch assigns a new object.
			return buff;
		}
	}
}
