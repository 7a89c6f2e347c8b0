/*
 * Registers a BepInEx plugin that applies a Harmony postfix to Character.ReceiveHit on load. After
 * each hit, a character who has learned item -55004 gets status build-up for the elemental types
 * in the damage list: Fire to Burn, Decay to Curse, Electric to Doom, Ethereal to Haunted, Frost
 * to Chill.
 */
using System;
using System.Linq;
using BepInEx;
using BepInEx.Logging;
using UnityEngine;
using HarmonyLib;
using BepInEx.Configuration;
namespace enough
{
	[BepInPlugin(GUID, NAME, VERSION)]
	public class notEnough : BaseUnityPlugin
	{
		public const string GUID = "ZALRITRO.enough";
		public const string NAME = "notEnough";
		public const string VERSION = "1.0.0";
		internal static ManualLogSource Log;
		public static ConfigEntry<bool> ExampleConfig;
		internal void Awake()
		{
			Log = base.Logger;
			Log.LogMessage("Hello Banana from notEnough 1.0.0!");
			// Only CharacterPatches is patched, so any other patch classes would stay inactive.
			new Harmony("com.ZALRITRO.Trasmute").PatchAll(typeof(CharacterPatches));
		}
		internal void Update()
		{
		}
		/// <summary>
		/// The parameter type array pins the patch to the one ReceiveHit overload with these nine
		/// parameters.
		/// </summary>
		[HarmonyPatch(typeof(Character), "ReceiveHit", new[]
		{
			typeof(UnityEngine.Object),
			typeof(DamageList),
			typeof(UnityEngine.Vector3),
			typeof(UnityEngine.Vector3),
			typeof(float),
			typeof(float),
			typeof(Character),
			typeof(float),
			typeof(bool)
		})]
		public static class CharacterPatches
		{
			[HarmonyPatch("ReceiveHit")]
			[HarmonyPostfix]
			public static void Character_ReceiveHit_Postfix(Character __instance, ref DamageList _damage, ref DamageList __state)
			{
				if (__instance.Inventory.SkillKnowledge.IsItemLearned(-55004))
				{
					DamageList list = _damage.Clone();
					// The checks repeat once per entry in the list, so a two-entry hit containing
					// Fire adds Burn build-up twice, 120 in total.
					for (int i = 0; i < list.Count; i++)
					{
						if (list != null && list.Contains(DamageType.Types.Fire))
							__instance.StatusEffectMngr.AddStatusEffectBuildUp("Burn", 60f, __instance);

						if (list != null && list.Contains(DamageType.Types.Decay))
							__instance.StatusEffectMngr.AddStatusEffectBuildUp("Curse", 60f, __instance);

						if (list != null && list.Contains(DamageType.Types.Electric))
							__instance.StatusEffectMngr.AddStatusEffectBuildUp("Doom", 60f, __instance);

						if (list != null && list.Contains(DamageType.Types.Ethereal))
							__instance.StatusEffectMngr.AddStatusEffectBuildUp("Haunted", 60f, __instance);

						if (list != null && list.Contains(DamageType.Types.Frost))
							__instance.StatusEffectMngr.AddStatusEffectBuildUp("Chill", 60f, __instance);
					}
				}

			}
		}
	}
}
