/*
 * Names the resource paths of bullet pattern assets as string constants, all under the patterns
 * folder. Inside namespace k this class hides UnityEngine.Resources, so code here must write the
 * full UnityEngine.Resources name to load an asset. The values are const, so the compiler copies
 * them into calling code, and any assembly using them must be rebuilt after a path changes.
 */
using UnityEngine;

namespace k
{
    public static class Resources 
	{
		/// <summary>
		/// Each value takes the form Resources.Load expects: a path relative to a Resources folder,
		/// with no file extension. Renaming or moving an asset means changing its string here too.
		/// </summary>
		public const string CRUISER_1 = "patterns/Cruiser_1";
		public const string CRUISER_2_1 = "patterns/Cruiser_2_1";
		public const string CRUISER_2_2 = "patterns/Cruiser_2_2";
		public const string DODONPACHI_HIBACHI = "patterns/Dodonpachi_hibachi";
		public const string DODONPACHI_KITIKU_3 = "patterns/Dodonpachi_kitiku_3";
		public const string FIGHTER_1 = "patterns/Fighter_1";
		public const string FIGHTER_2 = "patterns/Fighter_2";
		public const string FIGHTER_3 = "patterns/Fighter_3";
		public const string FIGHTER_4 = "patterns/Fighter_4";
		public const string FRIGATE_1 = "patterns/Frigate_1";
		public const string FRIGATE_2 = "patterns/Frigate_2";
		public const string FRIGATE_3 = "patterns/Frigate_3";
		public const string FRIGATE_4 = "patterns/Frigate_4";
		public const string GATE_REACTOR = "patterns/Gate_Reactor";
		public const string GATE_TURRET_BODY = "patterns/Gate_Turret_Body";
		public const string GATE_TURRET_BOT = "patterns/Gate_Turret_Bot";
		public const string GATE_TURRET_BOT_2 = "patterns/Gate_Turret_Bot_2";
		public const string GATE_TURRET_CORE = "patterns/Gate_Turret_Core";
		public const string GATE_TURRET_TOP = "patterns/Gate_Turret_Top";
		public const string GATE_TURRET_TOP_2 = "patterns/Gate_Turret_Top_2";
		/// <summary>
		/// Constant names are mostly the asset names upper-cased, with an underscore at word
		/// breaks, hyphens and spaces; the string value, not the name, is what must match the
		/// asset.
		/// </summary>
		public const string KETUI_LT_2BOSS_WINDER_CRASH = "patterns/Ketui_LT_2boss_winder_crash";
		public const string MDA_CIRCULAR_SUN = "patterns/MDA_circular_sun";
		public const string MDA_MOJYA = "patterns/MDA_mojya";
		public const string MARDUK_TURRET = "patterns/Marduk_Turret";
		public const string ORIGINAL_TIME_TWIST = "patterns/Original_time_twist";
		/// <summary>
		/// TIME_TWIST and TIME_TWISTS differ only by a trailing S and point at two separate assets.
		/// </summary>
		public const string ORIGINAL_TIME_TWISTS = "patterns/Original_time_twists";
		public const string ORIGINAL_TSUNAMI = "patterns/Original_tsunami";
		public const string ORIGINAL_TWO_CROSS = "patterns/Original_two_cross";
		/// <summary>
		/// The hyphen stays in the path string; only the constant name replaces it with an
		/// underscore.
		/// </summary>
		public const string OTAKU_TWO_SELF_1020 = "patterns/OtakuTwo_self-1020";
		public const string SILVER_GUN_4D_BOSS_PENTA = "patterns/SilverGun_4D_boss_PENTA";
		public const string SKULL_1 = "patterns/Skull_1";
		public const string SKULL_2 = "patterns/Skull_2";
		public const string SKULL_3 = "patterns/Skull_3";
		public const string SPINNER_ATTACK_1 = "patterns/Spinner_Attack_1";
		public const string SPINNER_FREE_MOVEMENT_BOT = "patterns/Spinner_FreeMovement_Bot";
		public const string SPINNER_FREE_MOVEMENT_TOP = "patterns/Spinner_FreeMovement_Top";
		public const string SPINNER_TOP_DOWN = "patterns/Spinner_TopDown";
		/// <summary>
		/// These asset names keep their hyphens, so the path must carry them exactly as written.
		/// </summary>
		public const string X_A_BOSS_OPENING = "patterns/X-A_boss_opening";
		public const string X_A_BOSS_WINDER = "patterns/X-A_boss_winder";
		public const string X_B_COLONY_SHAPE_SATELLITE = "patterns/X-B_colony_shape_satellite";
		public const string XII_STAG_3B = "patterns/XII_STAG_3b";
		/// <summary>
		/// From here the asset names begin in lower case, and each path keeps the asset's own
		/// capitalization.
		/// </summary>
		public const string AIMED15SCATTER_SINGLE = "patterns/aimed15scatterSingle";
		public const string AIMED45SCATTER_MULTIPLE = "patterns/aimed45scatterMultiple";
		public const string CLOCK_B = "patterns/clock_b";
		public const string CLOCK_F = "patterns/clock_f";
		public const string EXAMPLE_CURVES = "patterns/example_curves";
		public const string FWD_AIM = "patterns/fwd_Aim";
		public const string FWD_TRIPLE_HORI = "patterns/fwd_triple_hori";
		public const string FWD_TRIPLE_VERTI = "patterns/fwd_triple_verti";
		public const string GARU_ZAKATO = "patterns/garu_zakato";
		public const string HOMING_OVERKILL = "patterns/homingOverkill";
		public const string HOMING_LASER = "patterns/homing_laser";
		public const string HRM_D = "patterns/hrm_d";
		public const string RF_L = "patterns/rf_l";
		/// <summary>
		/// This path holds a space before the 1, which must match the asset name exactly; RF_R on
		/// the next line is a different asset.
		/// </summary>
		public const string RF_R_1 = "patterns/rf_r 1";
		public const string RF_R = "patterns/rf_r";
		public const string ROUND_2_BOSS_CIRCLE_FIRE = "patterns/round_2_boss_circle_fire";
		public const string ROUND_2_BOSS_STRUGGLING = "patterns/round_2_boss_struggling";
		public const string ROUND_3_BOSS_WAVE_BULLETS = "patterns/round_3_boss_wave_bullets";
		public const string ROUND_5_BOSS_LAST_ROUND_WAVE = "patterns/round_5_boss_last_round_wave";
		public const string ROUND_5_MIDDLE_BOSS_ROCKETS = "patterns/round_5_middle_boss_rockets";
		public const string SHMUPFEST_BOSS1 = "patterns/shmupfest_Boss1";
		public const string SHMUPFEST_BOSS2 = "patterns/shmupfest_Boss2";
		public const string SHMUPFEST_BOSS3 = "patterns/shmupfest_Boss3";
		public const string SHMUPFEST_BOSS4 = "patterns/shmupfest_Boss4";
		public const string SHMUPFEST_BOSS_FINAL = "patterns/shmupfest_BossFinal";
		public const string SHMUPFEST_DNA = "patterns/shmupfest_DNA";
		public const string TENMADO_5_BOSS_1 = "patterns/tenmado_5_boss_1";
		public const string VL_UP = "patterns/vl_up";
		public const string WND_H = "patterns/wnd_h";
		public const string WND_L = "patterns/wnd_l";
    }
}
