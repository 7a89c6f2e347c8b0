// Stand-in for the game Outward: the least of its classes that the plugins use, doing the least the game does.
using System.Collections.Generic;
using UnityEngine;

public class Tag { public string TagName; }

public class EffectSynchronizer : MonoBehaviour { }

public class Item : EffectSynchronizer
{
    public List<Tag> Tags = new();
    public Character OwnerCharacter;
}

public class Weapon : Item
{
    public enum WeaponType { Sword_1H }
    public WeaponType Type;
    public DamageList Damage = new();
    public List<DamageList> DamageDealt = new();
    public void ProcessDamageDealt(DamageList _damageList) => DamageDealt.Add(_damageList);
}

public class AttackSkill : Item { public List<Weapon.WeaponType> RequiredWeaponTypes = new(); }

public class CharacterNeedDisplay { public enum Need { None, Hunger } }

public class NeedPassiveSkill : Item
{
    public class NeedLevelEffects
    {
        public Transform EffectsTrans;
        public Vector2 NeedThreshold;
        public bool m_active;
    }

    public CharacterNeedDisplay.Need ListenedNeed;
    public NeedLevelEffects[] NeedEffects;
}

public class ResourcesPrefabManager
{
    public static ResourcesPrefabManager Instance = new();
    public Dictionary<int, Item> ItemPrefabs = new();
    public Item GetItemPrefab(int _itemID) => ItemPrefabs[_itemID];
}

public class Character : MonoBehaviour
{
    public bool IsDead, IsUndyingDead;
    public CharacterStats Stats;
    public CharacterInventory Inventory = new();
    public StatusEffectManager StatusEffectMngr;
    public Weapon CurrentWeapon, LeftHandWeapon;
    public List<DamageList> Hits = new();

    /// <summary>
    /// Only records the damage list here; the game's ReceiveHit also applies the damage to the
    /// character.
    /// </summary>
    public void ReceiveHit(Object _damageSource, DamageList _damage, Vector3 _hitDir, Vector3 _hitPoint, float _angle, float _angleDir, Character _dealerChar, float _knockBack, bool _hitInventory) => Hits.Add(_damage);
}

public class CharacterInventory { public CharacterSkillKnowledge SkillKnowledge = new(); }

public class CharacterKnowledge
{
    public List<int> LearnedItems = new();
    public bool IsItemLearned(int _itemID) => LearnedItems.Contains(_itemID);
}

public class CharacterSkillKnowledge : CharacterKnowledge { }

public class CharacterStats : MonoBehaviour
{
    public Stat m_impactResistance = new(), m_resistanceModifiers = new(), m_damageModifiers = new(), m_impactModifier = new();

    // The owner's amplification of damage is the game's, not rebuilt here.
    public void GetAmplifiedDamage(IList<Tag> _tags, ref DamageList _damages) { }
}

public class PlayerCharacterStats : CharacterStats { }

public class Stat
{
    public Dictionary<string, StatStack> Stacks = new();
    public StatStack AddRawStack(StatStack _stack) => Stacks[_stack.SourceID] = _stack;
    public StatStack AddMultiplierStack(StatStack _stack) => Stacks[_stack.SourceID] = _stack;
}

public class StatStack
{
    public string SourceID;
    public float EffectiveValue;
    public StatStack(string _sourceID, float _value) { SourceID = _sourceID; EffectiveValue = _value; }
}

public class StatusEffect : EffectSynchronizer
{
    public List<Tag> InheritedTags = new();
    public bool HasEnded;
}

public class StatusEffectManager : MonoBehaviour
{
    public Character m_character;
    public List<StatusEffect> Statuses = new();
    public Dictionary<string, float> BuildUps = new();

    /// <summary>
    /// Does nothing here; in the game it updates the active statuses each frame.
    /// </summary>
    public void ProcessUpdate() { }

    public void AddStatusEffectBuildUp(string _statusName, float _buildValue, Object _source) =>
        BuildUps[_statusName] = BuildUps.GetValueOrDefault(_statusName) + _buildValue;
}

public class DamageType
{
    public enum Types { Physical, Ethereal, Decay, Electric, Frost, Fire }
    public Types Type;
    public float Damage;
    public DamageType(Types _type, float _damage) { Type = _type; Damage = _damage; }
}

public class DamageList : List<DamageType>
{
    public DamageList Clone() { var list = new DamageList(); list.AddRange(this); return list; }
    public bool Contains(DamageType.Types _type) => Exists(d => d.Type == _type);
}

public class Effect : MonoBehaviour
{
    public enum SyncTypes { OwnerSync, Everyone }
    public SyncTypes SyncType;
    public Item m_parentItem;
    public EffectSynchronizer SourceSynchronizer, ParentSynchronizer;
    public Character SourceCharacter, OwnerCharacter;
    public virtual void ActivateLocally(Character _affectedCharacter, object[] _infos) { }
}

public class WeaponDamage : Effect
{
    public float WeaponDamageMult = 1f, WeaponKnockbackMult = 1f;
    public DamageType[] Damages;
    public bool DamageAmplifiedByOwner;
    protected Vector3 m_startPos, m_dir;
    protected List<Tag> tmpTags = new();
    protected DamageList m_tempList = new();
    protected float m_knockback;
    protected AttackSkill m_attackSkill => m_parentItem as AttackSkill;

    protected Weapon BuildDamage(Character _targetCharacter, ref DamageList _list, ref float _knockback)
    {
        Weapon weapon = OwnerCharacter.CurrentWeapon;
        if (weapon != null) BuildDamage(weapon, _targetCharacter, false, ref _list, ref _knockback);
        return weapon;
    }

    protected void BuildDamage(Weapon _weapon, Character _targetCharacter, bool _additional, ref DamageList _list, ref float _knockback)
    {
        foreach (DamageType damage in _weapon.Damage) _list.Add(new DamageType(damage.Type, damage.Damage * WeaponDamageMult));
    }

    protected DamageList DealHit(Character _targetCharacter)
    {
        DamageList list = m_tempList.Clone();
        list.AddRange(Damages);
        _targetCharacter.ReceiveHit(this, list, m_dir, m_startPos, 0f, 0f, SourceCharacter, m_knockback, false);
        return list;
    }
}

public class ShootBlast : Effect { public Blast BaseBlast; }

public class Blast : MonoBehaviour { }
