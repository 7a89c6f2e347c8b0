// The start: does the host's part (BepInEx inside Outward, with SideLoader) on the stand-ins in stubs/, and prints what each plugin did.
using System;
using System.Linq;
using SideLoader;
using UnityEngine;

public static class Program
{
    // Loads the four plugins as BepInEx does, puts in the two skills that the mods' packs define, and raises SL's packs-loaded event.
    public static void Load()
    {
        // AddComponent runs each plugin's Awake at once, so patching and the SL subscriptions
        // happen before any prefab exists.
        var plugins = new GameObject("BepInEx_Manager");
        plugins.AddComponent<raptupdate.Plugin>();
        plugins.AddComponent<SkinHa.Plugin>();
        plugins.AddComponent<sokushin.Plugin>();
        plugins.AddComponent<enough.notEnough>();

        var miasma = new GameObject("Miasma").AddComponent<AttackSkill>();
        var blast = new GameObject("Blast").AddComponent<Blast>();
        Child(blast.transform, "Effects");
        // Mirrors the chain SkinHarmony walks: skill, then Effects, then ShootBlast.BaseBlast,
        // then Effects.
        Child(miasma.transform, "Effects").AddComponent<ShootBlast>().BaseBlast = blast;
        var need = new GameObject("Push").AddComponent<NeedPassiveSkill>();
        Child(need.transform, "PassiveHungry");
        Child(need.transform, "PassiveStarve");
        // sk writes slots 0 and 1, so the array needs two slots beforehand.
        need.NeedEffects = new NeedPassiveSkill.NeedLevelEffects[2];
        ResourcesPrefabManager.Instance.ItemPrefabs[-55005] = miasma;
        ResourcesPrefabManager.Instance.ItemPrefabs[-55007] = need;
        // Raised only after both prefabs are registered, since the handlers look them up.
        SL.PacksLoaded();
    }

    static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    // A character as the game lays one out: its stats on its object, its StatusEffectManager on a child.
    public static Character NewCharacter(params int[] learned)
    {
        var character = new GameObject("Character").AddComponent<Character>();
        // UpdtRapt reads the stats from the parent of the manager's object and reads the character
        // from m_character.
        character.Stats = character.gameObject.AddComponent<PlayerCharacterStats>();
        character.StatusEffectMngr = Child(character.transform, "StatusEffects").AddComponent<StatusEffectManager>();
        character.StatusEffectMngr.m_character = character;
        character.Inventory.SkillKnowledge.LearnedItems.AddRange(learned);
        return character;
    }

    static StatusEffect Status(string tag, bool ended = false) => new() { HasEnded = ended, InheritedTags = { new Tag { TagName = tag } } };

    // An active Hex, an ended Hex and a status with another tag.
    public static void AddStatuses(Character character) =>
        character.StatusEffectMngr.Statuses.AddRange(new[] { Status("Hex"), Status("Hex", true), Status("Boon") });

    // The stats that UpdtRapt stacks on: ires2, dres2, dup2 and iup2, in that order.
    public static Stat[] HexStats(Character character) => new[] { character.Stats.m_impactResistance,
        character.Stats.m_resistanceModifiers, character.Stats.m_damageModifiers, character.Stats.m_impactModifier };

    public static SkinHa.WD BlastWD() => ResourcesPrefabManager.Instance.GetItemPrefab(-55005).transform.Find("Effects")
        .GetComponent<ShootBlast>().BaseBlast.transform.Find("Effects").GetComponent<SkinHa.WD>();

    // The attacker's hit with the -55005 skill's blast.
    public static void Hit(Character attacker, Character target)
    {
        var wd = BlastWD();
        wd.OwnerCharacter = wd.SourceCharacter = attacker;
        // WD reads m_attackSkill from this, so it must be the AttackSkill prefab.
        // DamageAmplifiedByOwner stays false, so amplification is skipped.
        wd.m_parentItem = ResourcesPrefabManager.Instance.GetItemPrefab(-55005);
        // WD casts the first two entries to Vector3.
        wd.ActivateLocally(target, new object[] { new Vector3(), new Vector3() });
    }

    static void Main()
    {
        Load();

        var player = NewCharacter(-55006);
        AddStatuses(player);
        // ProcessUpdate does nothing by itself here, so the printed stacks come from the postfix:
        // 8.2, 8.2, 0.1 and 0.1.
        player.StatusEffectMngr.ProcessUpdate();
        foreach (var stat in HexStats(player))
            foreach (var stack in stat.Stacks.Values)
                Console.WriteLine($"UpdtRapt: {stack.SourceID} = {stack.EffectiveValue}");

        var need = (NeedPassiveSkill)ResourcesPrefabManager.Instance.GetItemPrefab(-55007);
        Console.WriteLine($"sk: -55007 listens to {need.ListenedNeed}");
        foreach (var effect in need.NeedEffects)
            Console.WriteLine($"sk: {effect.EffectsTrans.gameObject.name} from {effect.NeedThreshold.x} to {effect.NeedThreshold.y}");

        // Scaled by 0.2 this gives Fire 2 and Frost 4, plus the blast's Physical 0.
        player.CurrentWeapon = new Weapon { Damage = { new DamageType(DamageType.Types.Fire, 10f), new DamageType(DamageType.Types.Frost, 20f) } };
        // The enemy knows -55004, so the three-entry hit builds Burn and Chill to 180 each.
        var enemy = NewCharacter(-55004);
        Hit(player, enemy);
        Console.WriteLine("SkinHarmony: the enemy received " + string.Join(", ", enemy.Hits.Single().Select(d => $"{d.Type} {d.Damage}")));
        Console.WriteLine("notEnough: build-ups on the enemy " + string.Join(", ", enemy.StatusEffectMngr.BuildUps.Select(b => $"{b.Key} {b.Value}")));
    }
}
