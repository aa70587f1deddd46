/*
 * Holds the player's data as a Unity ScriptableObject asset: level progress, currency, bought
 * items, collected skill names and every combat stat, most with a private default beside it. Stats
 * are rebuilt in a fixed order: SetDefaults fills the default fields, ResetStats copies those into
 * the live stats, and SetStats adds each inventory item's bonuses on top. Skipping ResetStats
 * before SetStats stacks the bonuses again, and skipping SetDefaults leaves the defaults at their
 * initializers, mostly zero. AdjustFocusHealth changes hp against maxHp and flags death, and
 * ResetInventory wipes purchases, currency and skills while keeping beaten levels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds a Player Stats entry to the Unity asset creation menu, so the asset holding this data can
/// be created in the editor.
/// </summary>
[CreateAssetMenu(fileName = "PlayerStats", menuName = "Player Stats", order = 1)]
public class PlayerStats : ScriptableObject {
    bool _debugModeOn = true;                           //Used on build build to quickly test things or keep track of variables

    public int gameVersion;      //1 - full release. Only 1 for now
    
    /// <summary>
    /// Names of beaten levels. AddLevelBeaten appends with no duplicate check, so a level beaten
    /// twice is listed twice. Only WipeAllLevelProgress clears the list, and ResetInventory keeps
    /// it.
    /// </summary>
    public List<string> LevelsBeaten = new List<string>();
    /// <summary>
    /// Set only by this initializer, since nothing in this class reads or changes it and neither
    /// reset touches it.
    /// </summary>
    public string LastLevelSelected = "1-1";       //store the name of the next level you are going to on this run
    
    /// <summary>
    /// Distinct skill names gathered by SetStats from inventory items. Neither ResetStats nor
    /// SetStats removes entries, so a name stays listed after its item leaves Inventory, until
    /// ResetInventory clears the list.
    /// </summary>
    public List<string> Skills = new List<string>();

    //=============Primary stat=================

    List<InventoryItem> inventory;          //all items you have
    /// <summary>
    /// Creates the list on first read, so callers never see null. This holds even after null is
    /// assigned through the setter, because the next read then starts an empty list.
    /// </summary>
    public List<InventoryItem> Inventory {
        get {
            if (inventory == null) {
                inventory = new List<InventoryItem>();
            }
            return inventory;
        }
        set {
            inventory = value;
        }
    }

    public int totalBeans = 0;
    public int skillPoints = 0;


    public int playerLevel = 1;
    /// <summary>
    /// Both start at 400, and nothing in this class reads or changes them, so ResetInventory leaves
    /// them as they are.
    /// </summary>
    public int cellsTilSkillPoint = 400;
    public int cellsTilFirstSkillPoint = 400;

    //=============Variables for base focus=============
    public bool invincible = false;          //player is invincible (aka immortal), like cheats i guess

    /// <summary>
    /// Current health. ResetStats and SetStats leave it alone, so raising maxHp does not heal; only
    /// AdjustFocusHealth changes it.
    /// </summary>
    public int hp;                                 //base hp
    public int maxHp;
    int defaultMaxHp;

    public bool focusDead = false;                          //When focus dies or not

    //=============Variables for strike===========
    public float strikePower;
    float defaultStrikePower;

    public float strikeBase;
    float defaultStrikeBase;

    public float tapRadius;
    float defaultTapRadius;

    public float magnetRadius;
    float defaultMagnetRadius;

    public int tapRadiusLevel;
    int defaultTapRadiusLevel;

    //=============Variables for charge===========
    public float tapChargeSpeed;
    /// <summary>
    /// Public unlike most defaults, but SetDefaults overwrites it with 1, so a value set elsewhere
    /// lasts only until SetDefaults runs.
    /// </summary>
    public float defaultTapChargeSpeed;

    public int tapChargeSpeedLevel;
    int defaultTapChargeSpeedLevel;

    //=============Variables for barrier===========
    public float barrierPower;
    float defaultBarrierPower;

    public float barrierDeflectionPower;
    float defaultBarrierDeflectionPower;

    public float barrierDmgFrequency;
    float defaultBarrierDmgFrequency;

    public int barrierFrequencyLevel;
    int defaultBarrierFrequencyLevel;

    public float maxBarrierLength;
    float defaultMaxBarrierLength;

    public int maxBarrierLengthLevel;
    int defaultMaxBarrierLengthLevel;

    public float maxBarrierFuel;
    float defaultMaxBarrierFuel;

    public int maxBarrierFuelLevel;
    int defaultMaxBarrierFuelLevel;

    public float barrierRechargeRate;
    float defaultBarrierRechargeRate;

    public int barrierRechargeRateLevel;
    int defaultBarrierRechargeRateLevel;

    public float barrierCost;
    float defaultBarrierCost;

    public float barrierLongevity;
    public float defaultBarrierLongevity;

    public int barrierLongevityLevel;
    int defaultBarrierLongevityLevel;

    /// <summary>
    /// Starts at zero and SetDefaults keeps it zero, so the powerup bonus comes only from items.
    /// </summary>
    public float powerupEffectiveness = 0f;
    float defaultPowerupEffectiveness = 0f;

    public int barrierMax;
    int defaultBarrierMax;

    //=============Variables for bomb===========
    public float bombPower;
    float defaultBombPower;

    public float bombExplodeTime;
    float defaultBombExplodeTime;

    public int bombExplodeTimeLevel;
    int defaultBombExplodeTimeLevel;

    public float bombArea;
    float defaultBombArea;

    public int bombAreaLevel;
    int defaultBombAreaLevel;

    public float slowPercentage;
    public float defaultSlowPercentage;

    public float slowTime;
    float defaultSlowTime;

    public float bombDamageUp;
    float defaultBombDamageUp;

    public float bombSetFaster = 0f;
    float defaultBombSetFaster = 0f;

    //=============Variables for Harvester===========
    public int totalHarvesters = 0;
    int defaultTotalHarvesters = 0;

    public float harvesterSpeed;
    float defaultHarvesterSpeed;

    public int harvesterSpeedLevel;
    int defaultHarvesterSpeedLevel;

    public float harvesterDmg;
    float defaultHarvesterDmg;

    /// <summary>
    /// A float, although SetStats adds integer item levels to it, so it holds whole-number values.
    /// </summary>
    public float harvesterDmgLevel = 0f;
    float defaultHarvesterDmgLevel = 0f;

    //=============Variables for orbiter===========
    public int totalOrbiters = 0;
    int defaultTotalOrbiters = 0;

    public int orbiterDefenseDamage;
    int defaultOrbiterDefenseDamage;

    public float orbBulletPwr;
    float defaultOrbBulletPwr;

    public float orbFireRate;
    float defaultOrbFireRate;

    public float orbiterDmgFrequency;
    float defaultOrbiterDmgFrequency;

    public float orbiterRotationBonusSpeed;
    float defaultOrbiterRotationBonusSpeed;

    public int orbiterSpeedLevel;
    public int defaultOrbiterSpeedLevel;

    //=============Variables for combo===========
    public float comboTime = 0f;
    float defaultComboTime = 0f;

    public int comboTimeLvl;
    int defaultComboTimeLvl;

    public float comboDmg;
    float defaultComboDmg;

    public int comboDmgLevel;
    int defaultComboDmgLevel;

    //====================Misc======================

    public float masterMusicVol = 1.0f;                 //All music on a scale from 0-1.0
    public float masterSFXVol = 0.75f;

    //Condition variables
    public bool confused = false;

    /// <summary>
    /// Read-only, and _debugModeOn is assigned only by its initializer, so this always returns
    /// true.
    /// </summary>
    public bool debugModeOn {
        get {
            return _debugModeOn;
        }
    }

    /// <summary>
    /// Writes only the default fields and clears confused. The live stats keep their old values
    /// until ResetStats copies these in, so call this first.
    /// </summary>
    public void SetDefaults() {
        confused = false;

        //strike
        defaultStrikePower = 60f;
        defaultStrikeBase = 1f;
        defaultTapRadius = 0.1f;
        defaultMagnetRadius = 0.4f;
        defaultTapRadiusLevel = 1;

        //tapCharge
        defaultTapChargeSpeed = 1f;
        defaultTapChargeSpeedLevel = 1;

        //barrier
        defaultBarrierPower = 4f;
        defaultBarrierDeflectionPower = 6f;
        defaultBarrierDmgFrequency = 0.75f;
        defaultBarrierFrequencyLevel = 1;
        defaultMaxBarrierLength = 0.12f;
        defaultMaxBarrierLengthLevel = 1;
        defaultMaxBarrierFuel = 3f;
        defaultMaxBarrierFuelLevel = 1;
        defaultBarrierRechargeRate = 0.4f;
        defaultBarrierRechargeRateLevel = 1;
        defaultBarrierCost = 1f;
        defaultBarrierLongevity = 3f;
        defaultBarrierLongevityLevel = 1;
        defaultPowerupEffectiveness = 0f;
        defaultBarrierMax = 2;

        //bomb
        defaultBombPower = 10f;
        defaultBombExplodeTime = 0.9f;
        defaultBombExplodeTimeLevel = 1;
        defaultBombArea = 1.5f;
        defaultBombAreaLevel = 1;
        defaultSlowPercentage = .25f;
        defaultSlowTime = 2f;
        defaultBombDamageUp = .15f;
        defaultBombSetFaster = 0f;

        //Focus
        defaultMaxHp = 40;

        //orbiters
        defaultTotalOrbiters = 0;
        defaultOrbiterDefenseDamage = 3;
        defaultOrbBulletPwr = 2f;
        defaultOrbFireRate = 2f;
        defaultOrbiterDmgFrequency = 0.4f;
        defaultOrbiterRotationBonusSpeed = 30f;
        defaultOrbiterSpeedLevel = 1;

        //harvester
        defaultTotalHarvesters = 0;
        defaultHarvesterDmg = 2f;
        defaultHarvesterSpeed = 300f;
        defaultHarvesterSpeedLevel = 1;
        defaultHarvesterDmgLevel = 0f;

        //combo
        defaultComboTime = 0f;
        defaultComboTimeLvl = 1;
        defaultComboDmg = 0.075f;
        defaultComboDmgLevel = 1;
    }

    /// <summary>
    /// Copies each default into its live stat, discarding item bonuses. It leaves hp, Inventory,
    /// Skills, currency and level data alone. If SetDefaults has not run yet, it copies initializer
    /// values, mostly zero.
    /// </summary>
    public void ResetStats() {
        confused = false;
        //strike
        strikePower = defaultStrikePower;
        strikeBase = defaultStrikeBase;
        tapRadius = defaultTapRadius;
        magnetRadius = defaultMagnetRadius;
        tapRadiusLevel = defaultTapRadiusLevel;

        //tapCharge
        tapChargeSpeed = defaultTapChargeSpeed;
        tapChargeSpeedLevel = defaultTapChargeSpeedLevel;

        //barrier
        barrierPower = defaultBarrierPower;
        barrierDeflectionPower = defaultBarrierDeflectionPower;
        barrierDmgFrequency = defaultBarrierDmgFrequency;
        barrierFrequencyLevel = defaultBarrierFrequencyLevel;
        barrierLongevity = defaultBarrierLongevity;
        barrierLongevityLevel = defaultBarrierLongevityLevel;
        maxBarrierLength = defaultMaxBarrierLength;
        maxBarrierLengthLevel = defaultMaxBarrierLengthLevel;
        maxBarrierFuel = defaultMaxBarrierFuel;
        maxBarrierFuelLevel = defaultMaxBarrierFuelLevel;
        barrierRechargeRate = defaultBarrierRechargeRate;
        barrierRechargeRateLevel = defaultBarrierRechargeRateLevel;
        barrierCost = defaultBarrierCost;
        powerupEffectiveness = defaultPowerupEffectiveness;
        barrierMax = defaultBarrierMax;

        //bomb
        bombPower = defaultBombPower;
        bombExplodeTime = defaultBombExplodeTime;
        bombExplodeTimeLevel = defaultBombExplodeTimeLevel;
        bombArea = defaultBombArea;
        bombAreaLevel = defaultBombAreaLevel;
        slowPercentage = defaultSlowPercentage;
        slowTime = defaultSlowTime;
        bombDamageUp = defaultBombDamageUp;
        bombSetFaster = defaultBombSetFaster;

        //@focus
        maxHp = defaultMaxHp;

        //orbiters
        totalOrbiters = defaultTotalOrbiters;
        orbBulletPwr = defaultOrbBulletPwr;
        orbFireRate = defaultOrbFireRate;
        orbiterDmgFrequency = defaultOrbiterDmgFrequency;
        orbiterRotationBonusSpeed = defaultOrbiterRotationBonusSpeed;
        orbiterDefenseDamage = defaultOrbiterDefenseDamage;
        orbiterSpeedLevel = defaultOrbiterSpeedLevel;

        //harvester
        totalHarvesters = defaultTotalHarvesters;
        harvesterSpeed = defaultHarvesterSpeed;
        harvesterSpeedLevel = defaultHarvesterSpeedLevel;
        harvesterDmg = defaultHarvesterDmg;
        harvesterDmgLevel = defaultHarvesterDmgLevel;

        //combo
        comboTime = defaultComboTime;
        comboTimeLvl = defaultComboTimeLvl;
        comboDmg = defaultComboDmg;
        comboDmgLevel = defaultComboDmgLevel;
    }

    //Sets the base stat + then the rest add to that
    public void SetStats() {
        // Adds onto whatever the stats hold now, so it must follow ResetStats; running it twice
        // adds every bonus twice. Multiplier fields scale the stat's default, so two items with
        // itemStrikePower 0.5 give 60 + 30 + 30 = 120 strikePower.
        confused = false;

        // Reads through the Inventory property, so a null list is replaced with an empty one and
        // the loop then adds nothing.
        foreach (InventoryItem item in Inventory) {
            //strike
            maxHp += item.shieldHp;
            strikePower += defaultStrikePower * item.itemStrikePower;
            strikeBase += item.strikeBase;
            tapRadius += item.strikeArea;
            // Level counters rise only for an item whose skill string matches exactly, case
            // included, and they rise by that item's level. Two level-2 TapArea items take
            // tapRadiusLevel from 1 to 5.
            if (item.skill == "TapArea") {
                tapRadiusLevel += item.level;
            }

            //tapcharge
            tapChargeSpeed += item.tapChargeSpeed;
            if (item.skill == "StrikeCharge") {
                tapChargeSpeedLevel += item.level;
            }

            //barrier
            barrierPower += defaultBarrierPower * item.itemBarrierPower;
            barrierDeflectionPower += defaultBarrierDeflectionPower * item.itemBarrierDeflectionPower;
            barrierDmgFrequency -= item.barrierFrequency; //these are negative, so they should just get went down
            if (item.skill == "BarrierDmgFrequency") {
                barrierFrequencyLevel += item.level;
            }

            barrierLongevity += item.barrierLongevity;
            if (item.skill == "BarrierLongevity") {
                barrierLongevityLevel += item.level;
            }

            maxBarrierLength += item.barrierMaxLength;
            if (item.skill == "MaxBarrierLength") {
                maxBarrierLengthLevel += item.level;
            }

            maxBarrierFuel += item.barrierMaxFuel;
            if (item.skill == "MaxBarrierFuel") {
                maxBarrierFuelLevel += item.level;
            }

            barrierRechargeRate += item.barrierRechargeRate;
            if (item.skill == "BarrierRechargeRate") {
                barrierRechargeRateLevel += item.level;
            }
            powerupEffectiveness += item.powerupEffectiveness;
            if (item.barrierMax != 0) {
                barrierMax += item.barrierMax;
            }

            //bomb
            bombPower += defaultBombPower * item.itemBombPower;
            bombExplodeTime -= item.bombExplosionSpeed; //This is - b/c the bombExplodeTime is how long it takes to explode, so you want LOWER explode time
            if (item.skill == "BombExplodeTime") {
                bombExplodeTimeLevel += item.level;
            }
            bombArea += item.bombArea;
            if (item.skill == "BombRadius") {
                bombAreaLevel += item.level;
            }
            slowPercentage += item.slowPercentage;
            slowTime += item.slowTime;
            bombDamageUp += item.bombDamageUp;
            bombSetFaster += item.bombSetFaster;

            //orbiters
            totalOrbiters += item.orbiter;
            orbFireRate += item.orbiterFireRate;
            orbBulletPwr += item.orbiterBulletDmg;
            orbiterDefenseDamage += item.orbiterDefenseDmg;
            // Scaled by the 30 default, so orbiterSpeed 0.5 adds 15 to the rotation bonus.
            orbiterRotationBonusSpeed += defaultOrbiterRotationBonusSpeed * item.orbiterSpeed;
            if (item.skill == "OrbiterSpeed") {
                orbiterSpeedLevel += item.level;
            }

            //harvester
            totalHarvesters += item.harvester;
            harvesterSpeed += item.harvesterSpeed;
            if (item.skill == "HarvesterSpeed") {
                harvesterSpeedLevel += item.level;
            }
            // Scaled by the 2 default, so harvesterDmg 0.5 adds 1, while harvesterSpeed above is
            // added as a flat amount.
            harvesterDmg += defaultHarvesterDmg * item.harvesterDmg;
            if (item.skill == "HarvesterDmg") {
                harvesterDmgLevel += item.level;
            }

            //combo
            comboTime += item.comboTime;
            if (item.skill == "ComboTime") {
                comboTimeLvl += item.level;
            }
            comboDmg += item.comboDmg;
            if (item.skill == "ComboDamage") {
                comboDmgLevel += item.level;
            }

            //SKILLS
            if (item.skill != string.Empty && item.skill != null && !Skills.Contains(item.skill)) {
                // Null and empty names are skipped, and Contains blocks repeats, so each skill
                // name is listed once however many items carry it.
                Skills.Add(item.skill);
            }
        }

        //Do special things to show skill bonuses (depends on what they bought)
        if (Skills.Contains("StrikeDouble")) {
            // Checks the accumulated Skills list after the loop and cuts strikePower by 40% of
            // itself, with the cut truncated to an int. So 120 becomes 120 - 48 = 72, and 60.5
            // loses 24 to become 36.5.
            strikePower = strikePower - (int)(strikePower * 0.4f);
        }
    }

    //adds to the current inventory
    public void AddinventoryItem(InventoryItem purchasedItem) {
        // Appends without a duplicate check and leaves the stats unchanged, so the item's bonuses
        // apply only when ResetStats and SetStats run again.
        Inventory.Add(purchasedItem);
    }

    public void AddLevelBeaten(string sceneName) {
        LevelsBeaten.Add(sceneName);
    }

    /// <summary>
    /// Positive amounts heal and negative ones damage, and while invincible both are ignored.
    /// Healing caps at maxHp, so hp 35 + 10 with maxHp 40 gives 40. Damage is not floored, so hp
    /// can go negative. Reaching zero or less sets focusDead, which nothing in this class clears.
    /// </summary>
    public void AdjustFocusHealth(int amountToChange) {
        if (invincible) {
            return;
        }

        hp += amountToChange;
        if (hp > maxHp) {
            hp = maxHp;
        }

        if (hp <= 0) {
            confused = false;
            focusDead = true;
        }
    }

    /// <summary>
    /// Empties only the beaten list, so LastLevelSelected keeps its value.
    /// </summary>
    public void WipeAllLevelProgress() {
        LevelsBeaten.Clear();
        Debug.Log("Levels beaten list cleared");
    }

    /// <summary>
    /// Debug output that logs each item name, then the count.
    /// </summary>
    public void DisplayInventory() {
        foreach (InventoryItem item in Inventory) {
            Debug.Log(item.itemName);
        }
        Debug.Log(Inventory.Count + " items in Inventory");
    }

    /// <summary>
    /// Logs maxHp and each collected skill name, and prints no other stats.
    /// </summary>
    public void DisplayStats() {
        Debug.Log("Max HP: " + maxHp);
        foreach (string skill in Skills) {
            Debug.Log(skill);
        }
    }

    /// <summary>
    /// Resets stats to the defaults and clears purchases, currency and skills. LevelsBeaten is
    /// kept. playerLevel goes back to its starting 1.
    /// </summary>
    public void ResetInventory() {
        // ResetStats runs first, so item bonuses vanish before the list empties. SetDefaults is
        // not called here, so the defaults must already be set. hp, LastLevelSelected and
        // gameVersion are untouched.
        ResetStats();
        Inventory.Clear();
        totalBeans = 0;
        skillPoints = 0;
        playerLevel = 1;

        Skills.Clear();
        Debug.Log(Inventory.Count + " items in Inventory");
    }

    /// <summary>
    /// Logs every entry in order, duplicates included.
    /// </summary>
    public void DisplayLevelsBeaten() {
        foreach (string level in LevelsBeaten) {
            Debug.Log(level);
        }
    }
}
