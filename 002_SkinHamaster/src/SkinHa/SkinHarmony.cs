/*
 * Registers a BepInEx plugin that applies its Harmony patches on load and, once SideLoader raises
 * OnPacksLoaded, attaches a custom weapon-damage effect to the blast effects of one item prefab.
 * WD then replaces the base activation logic. When it fires on a living target, it gathers tags,
 * amplified damage and weapon damage into reused buffers and deals a single hit.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using SideLoader;
using System;
using UnityEngine;

namespace SkinHa
{
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID = "ZALRITRO.SkiHa";
        public const string NAME = "SkinHarmony";
        public const string VERSION = "1.0.0";
        internal static ManualLogSource Log;
        public static ConfigEntry<bool> ExampleConfig;
        internal void Awake()
        {
            Log = Logger;
            Log.LogMessage("Hello world from SkinHarmony 1.0.0!");
            // Bind reads the value from the plugin's config file, writing the default false if the
            // entry is absent.
            ExampleConfig = Config.Bind("ExampleCategory", "ExampleSetting", false,
                "This is an example setting.");
            new Harmony(GUID).PatchAll();
            // Subscribing here defers the prefab edit until SideLoader raises OnPacksLoaded,
            // rather than running it during Awake.
            SL.OnPacksLoaded += this.OnPacksLoadedSetup;
        }
        private void OnPacksLoadedSetup()
        {
            // Walks item prefab, its Effects child, the ShootBlast's base blast, then that blast's
            // Effects child; a missing child or component throws a NullReferenceException here or
            // on the next line.
            Transform miasma = ResourcesPrefabManager.Instance.GetItemPrefab(-55005).transform.Find("Effects");
            Transform DmgOverTime = miasma.GetComponent<ShootBlast>().BaseBlast.transform.Find("Effects");
            WD eff = DmgOverTime.transform.gameObject.AddComponent<WD>();            
            // Scales the weapon's contribution to a fifth, and the single Damages entry adds 0
            // physical.
            eff.WeaponDamageMult = 0.2f;
            eff.WeaponKnockbackMult = -1;
            eff.Damages = new DamageType[]
                {
                    new DamageType(DamageType.Types.Physical, 0f),
                };
            eff.SyncType = Effect.SyncTypes.Everyone;
        }
    }

    public class WD : WeaponDamage
    {
        public override void ActivateLocally(Character _targetCharacter, object[] _infos)
        {
            // The caller must pass start position and direction as the first two infos entries;
            // both are unboxed before the target check, so a short or mistyped array throws even
            // for a dead target.
            m_startPos = (Vector3)_infos[0];
            m_dir = (Vector3)_infos[1];
            if (_targetCharacter != null && !_targetCharacter.IsDead && !_targetCharacter.IsUndyingDead)
            {
                // These fields are reused across activations, so they are reset here to keep the
                // previous hit's tags, damage and knockback out.
                this.tmpTags.Clear();
                this.m_tempList.Clear();
                this.m_knockback = 0f;
                // Amplification collects tags from the parent item, from the source item when it
                // differs, and from an inheriting status effect, then fills m_tempList from the
                // source character's stats.
                if (this.DamageAmplifiedByOwner && base.SourceCharacter && base.SourceCharacter.Stats)
                {
                    if (this.m_parentItem)
                    {
                        this.tmpTags.AddRange(this.m_parentItem.Tags);
                    }
                    if (this.m_parentItem != base.SourceSynchronizer)
                    {
                        Item item = base.SourceSynchronizer as Item;
                        if (item != null)
                        {
                            this.tmpTags.AddRange(item.Tags);
                        }
                    }
                    StatusEffect statusEffect = base.ParentSynchronizer as StatusEffect;
                    if (statusEffect != null)
                    {
                        this.tmpTags.AddRange(statusEffect.InheritedTags);
                    }
                    base.SourceCharacter.Stats.GetAmplifiedDamage(this.tmpTags, ref this.m_tempList);
                }
                // BuildDamage adds to the shared list and knockback and returns the weapon used,
                // or null; only a non-null weapon adds its tags and a left-hand weapon's damage.
                Weapon weapon = base.BuildDamage(_targetCharacter, ref this.m_tempList, ref this.m_knockback);
                if (weapon != null)
                {
                    this.tmpTags.AddRange(weapon.Tags);
                    if (base.OwnerCharacter.LeftHandWeapon != null)
                    {
                        this.BuildDamage(this.m_attackSkill.OwnerCharacter.LeftHandWeapon, _targetCharacter, true, ref this.m_tempList, ref this.m_knockback);
                    }
                }
                // Each required weapon type that matches the current weapon adds its damage again,
                // so a type listed twice counts the weapon twice.
                for (int i = 0; i < this.m_attackSkill.RequiredWeaponTypes.Count; i++)
                {
                    if (this.m_attackSkill.OwnerCharacter.CurrentWeapon != null && this.m_attackSkill.OwnerCharacter.CurrentWeapon.Type == this.m_attackSkill.RequiredWeaponTypes[i])
                    {
                        this.BuildDamage(this.m_attackSkill.OwnerCharacter.CurrentWeapon, _targetCharacter, true, ref this.m_tempList, ref this.m_knockback);
                    }
                }
                // DealHit applies the accumulated list, and the resulting damage is handed back to
                // the weapon.
                DamageList damageList = this.DealHit(_targetCharacter);
                if (weapon != null) weapon.ProcessDamageDealt(damageList);
            }
        }
    }
}
