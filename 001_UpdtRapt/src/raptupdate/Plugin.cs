/*
 * A BepInEx plugin that, when loaded, keeps the logger, binds one boolean setting and applies the
 * Harmony patches in its assembly. Its nested patch runs after the status effect manager's update.
 * For characters who have learned the given skill, it adds four zero-valued stat stacks to the
 * player's stats. It raises them for every Hex tag on the current statuses, then lowers them again
 * for Hex statuses that have ended.
 */
using BepInEx;
using HarmonyLib;
using BepInEx.Configuration;
using System;

namespace raptupdate
    {
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
        {
        public const string GUID = "raptupdate.zalritro";
        public const string NAME = "UpdtRapt";
        public const string VERSION = "1.0.0";

        /// <summary>
        /// Set in Awake, so it is null until the plugin has loaded.
        /// </summary>
        internal static BepInEx.Logging.ManualLogSource Log;
        public static ConfigEntry<bool> ExampleConfig;
        
        internal void Awake()
            {
            Log = Logger;
            
            Log.LogMessage($"Hello Ananas from {NAME} {VERSION}!");
            
            ExampleConfig = Config.Bind(
                "ExampleCategory",
                "ExampleSetting",
                false,
                "This is an example setting.");
            
            // PatchAll finds every HarmonyPatch class in this assembly, including the nested class
            // below.
            new Harmony(GUID).PatchAll();
            }
            
            
        /// <summary>
        /// The empty Type array picks the ProcessUpdate overload that takes no parameters.
        /// </summary>
        [HarmonyPatch (typeof (StatusEffectManager), "ProcessUpdate", new Type[] { })] 
        public class StatusEffectManager_ProcessUpdate {
            [HarmonyPostfix]
            public static void Postfix (StatusEffectManager __instance){
                                
            Character character = __instance.m_character;

                                
            CharacterKnowledge charaknow = character.Inventory.SkillKnowledge;
            if (charaknow.IsItemLearned(-55006) == false) return; //checking if the character has learned Skill_Pyre
            
            
            // The stats component is read from the parent of the manager's transform.
            var playerStats = __instance.transform.parent.GetComponent<PlayerCharacterStats>();


            // Each stack starts at 0, so its value comes only from the Hex loop below.
            var ires2 = playerStats.m_impactResistance.AddRawStack(new StatStack("ires2", 0f));
            var dres2 = playerStats.m_resistanceModifiers.AddRawStack(new StatStack("dres2", 0f));
            var dup2 = playerStats.m_damageModifiers.AddMultiplierStack(new StatStack("dup2", 0f));
            var iup2 = playerStats.m_impactModifier.AddMultiplierStack(new StatStack("iup2", 0f));


            foreach (StatusEffect status in __instance.Statuses)
                {
                //checking if the thing has hex tag
                foreach (Tag tag in status.InheritedTags)
                    {
                    if (tag.TagName == "Hex")
                        {
                        // For example, two Hex-tagged statuses give +16.4 to both resistances and
                        // +0.2 to both multipliers.
                        ires2.EffectiveValue += 8.2f; //resist flat increase
                        dres2.EffectiveValue += 8.2f; 
                        dup2.EffectiveValue += 0.1f; //eff multiplier
                        iup2.EffectiveValue += 0.1f; 

                        }
                    }
                }


            foreach (StatusEffect status in __instance.Statuses)
                {
                //checking if the thing has hex tag
                foreach (Tag tag in status.InheritedTags)
                    {
                    // && binds tighter than ||, so this reads as (Hex and ended) or null. An ended
                    // Hex status is added above and subtracted here, so its net change is zero.
                    if (tag.TagName == "Hex" && status.HasEnded == true || status == null)
                        {
                        ires2.EffectiveValue -= 8.2f; //resist flat increase
                        dres2.EffectiveValue -= 8.2f; 
                        dup2.EffectiveValue -= 0.1f; //eff multiplier
                        iup2.EffectiveValue -= 0.1f; 

                        }
                    }
                }
            }
        }
        }
    }
