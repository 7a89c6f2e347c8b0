/*
 * Checks with xUnit what the four plugins do once Program.Load has run, which the static
 * constructor does a single time for the whole test class. Each test makes new characters with
 * Program's helpers, usually one that has learned the relevant skill id and one that has not. It
 * then reads what the stubs record: stat stacks, Hits, DamageDealt and BuildUps. The blast effect
 * and the -55005 and -55007 prefabs are shared across tests, so every call to Hit changes the same
 * component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using Xunit;

public class PluginTests
{
    // Harmony's patches are process-wide and SL's handlers add up: the plugins load once for the run.
    static PluginTests() => Program.Load();

    /// <summary>
    /// Sends a single 5-damage hit straight to ReceiveHit, with no source or dealer, so only a
    /// patch on ReceiveHit can react to it.
    /// </summary>
    static void Receive(Character character, DamageType.Types type) =>
        character.ReceiveHit(null, new DamageList { new DamageType(type, 5f) }, default, default, 0f, 0f, null, 0f, false);

    [Fact]
    public void PluginsLoadAndPatch()
    {
        // Single fails if any other postfix sits on the method, so a second Load would break this
        // test.
        Assert.Equal("raptupdate.zalritro", Harmony.GetPatchInfo(typeof(StatusEffectManager).GetMethod("ProcessUpdate")).Postfixes.Single().owner);
        Assert.Equal("com.ZALRITRO.Trasmute", Harmony.GetPatchInfo(typeof(Character).GetMethod("ReceiveHit")).Postfixes.Single().owner);
    }

    [Fact]
    public void PyreGivesHexBuff()
    {
        var learned = Program.NewCharacter(-55006);
        var other = Program.NewCharacter();
        foreach (var character in new[] { learned, other })
        {
            Program.AddStatuses(character);
            character.StatusEffectMngr.ProcessUpdate();
        }
        // Values are rounded to three places so float results compare with decimals; Zip pairs
        // each stat with its source id in HexStats order.
        Assert.Equal(new[] { 8.2, 8.2, 0.1, 0.1 }, Program.HexStats(learned).Zip(new[] { "ires2", "dres2", "dup2", "iup2" }, (stat, id) => Math.Round(stat.Stacks[id].EffectiveValue, 3)));
        Assert.All(Program.HexStats(other), stat => Assert.Empty(stat.Stacks));
    }

    [Fact]
    public void PacksLoadedPutWDOnMiasmaBlast()
    {
        var wd = Program.BlastWD();
        Assert.Equal((0.2f, -1f, Effect.SyncTypes.Everyone), (wd.WeaponDamageMult, wd.WeaponKnockbackMult, wd.SyncType));
        Assert.Equal((DamageType.Types.Physical, 0f), wd.Damages.Select(d => (d.Type, d.Damage)).Single());
    }

    [Fact]
    public void WDHitDealsWeaponDamage()
    {
        var player = Program.NewCharacter();
        player.CurrentWeapon = new Weapon { Damage = { new DamageType(DamageType.Types.Fire, 10f) } };
        var target = Program.NewCharacter();
        var dead = Program.NewCharacter();
        dead.IsDead = true;
        Program.Hit(player, target);
        Program.Hit(player, dead);
        // Worked case: 10 Fire times the 0.2 multiplier gives 2, then the blast's own Physical 0
        // follows.
        Assert.Equal(new[] { (DamageType.Types.Fire, 2f), (DamageType.Types.Physical, 0f) }, target.Hits.Single().Select(d => (d.Type, d.Damage)));
        Assert.Same(target.Hits[0], player.CurrentWeapon.DamageDealt.Single());
        Assert.Empty(dead.Hits);
        var hitByUnarmed = Program.NewCharacter();
        // An attacker with no weapon adds nothing, leaving only the blast's Physical 0.
        Program.Hit(Program.NewCharacter(), hitByUnarmed);
        Assert.Equal((DamageType.Types.Physical, 0f), hitByUnarmed.Hits.Single().Select(d => (d.Type, d.Damage)).Single());
    }

    [Fact]
    public void PacksLoadedSetHungerEffects()
    {
        var need = (NeedPassiveSkill)ResourcesPrefabManager.Instance.GetItemPrefab(-55007);
        Assert.Equal(CharacterNeedDisplay.Need.Hunger, need.ListenedNeed);
        Assert.Equal(new[] { ("PassiveHungry", 0f, 50f, false), ("PassiveStarve", 50f, 75f, false) },
            need.NeedEffects.Select(e => (e.EffectsTrans.gameObject.name, e.NeedThreshold.x, e.NeedThreshold.y, e.m_active)));
    }

    [Theory]
    [InlineData(DamageType.Types.Fire, "Burn")]
    [InlineData(DamageType.Types.Decay, "Curse")]
    [InlineData(DamageType.Types.Electric, "Doom")]
    [InlineData(DamageType.Types.Ethereal, "Haunted")]
    [InlineData(DamageType.Types.Frost, "Chill")]
    public void HitBringsBuildUp(DamageType.Types type, string status)
    {
        var learned = Program.NewCharacter(-55004);
        var other = Program.NewCharacter();
        Receive(learned, type);
        Receive(learned, DamageType.Types.Physical);
        Receive(other, type);
        // Exact equality shows that the Physical hit added no entry.
        Assert.Equal(new Dictionary<string, float> { [status] = 60f }, learned.StatusEffectMngr.BuildUps);
        Assert.Empty(other.StatusEffectMngr.BuildUps);
    }
}
