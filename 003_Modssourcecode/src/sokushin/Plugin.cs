/*
 * Retargets an existing item prefab's need-driven passive skill to hunger once SideLoader has
 * loaded its packs. Awake keeps the BepInEx logger in a static field and subscribes the setup
 * handler. The handler looks up the prefab by ID, finds two child transforms, and wraps each in a
 * need-level effect with its own threshold range. Those two effects then replace the first two
 * entries of the skill's effects array.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using SideLoader;
using UnityEngine;

namespace sokushin
{
    [BepInPlugin(GUID, NAME, VERSION)]

    public class Plugin : BaseUnityPlugin

    {
        #region
        public const string GUID = "ZALRITRO.sk";
        public const string NAME = "sk";
        public const string VERSION = "1.0.0";

        /// <summary>
        /// Assigned in Awake, so it is null until then.
        /// </summary>
        internal static ManualLogSource Log;
        public static ConfigEntry<bool> ExampleConfig;
        #endregion

        internal void Awake()
        {
            Log = Logger;
            Log.LogMessage("Hello watermelon from sk 1.0.0!");
            // Deferring setup to this event means prefab lookups only run after pack loading
            // finishes.
            SL.OnPacksLoaded += this.OnPacksLoadedSetup;
        }

        private void OnPacksLoadedSetup()
        {
            Log.LogMessage("sk onpackloadedstup actually loaded");

            Transform PushItemTrans = ResourcesPrefabManager.Instance.GetItemPrefab(-55007).transform;
            Transform Hungry = PushItemTrans.Find("PassiveHungry");
            Transform Starve = PushItemTrans.Find("PassiveStarve");

            PushItemTrans.transform.GetComponent<NeedPassiveSkill>().ListenedNeed = CharacterNeedDisplay.Need.Hunger;
            // Set up the "Hungry" level effect
            NeedPassiveSkill.NeedLevelEffects Hung = new NeedPassiveSkill.NeedLevelEffects();
            Hung.EffectsTrans = Hungry;
            // The two ranges meet at 50: hungry spans 0 to 50 and starving spans 50 to 75.
            Hung.NeedThreshold = new Vector2(0f, 50);
            Hung.m_active = false;

            // Set up the "Starving" level effect
            NeedPassiveSkill.NeedLevelEffects Starving = new NeedPassiveSkill.NeedLevelEffects();
            Starving.EffectsTrans = Starve;
            Starving.NeedThreshold = new Vector2(50, 75);
            Starving.m_active = false;

            // Get the skill component
            NeedPassiveSkill skillComponent = PushItemTrans.transform.GetComponent<NeedPassiveSkill>();

            // Get the NeedEffects array
            NeedPassiveSkill.NeedLevelEffects[] skillEffects = skillComponent.NeedEffects;

            // Modify the array directly
            skillEffects.SetValue(Hung, 0);
            // SetValue overwrites slots 0 and 1 only, leaving later entries untouched, and throws
            // IndexOutOfRangeException if the array holds fewer than two elements.
            skillEffects.SetValue(Starving, 1);
        }
    }
   
    
}
