/*
 * On Start, logs costs for 20 tiers, each growing with its tier number and with an owned-skill
 * count that starts at zero and rises by one per tier. ExponentialIncrease compounds the 1.3
 * multiplier, while LinearIncrease applies it proportionally and also logs each tier's rise.
 */
using UnityEngine;

public class NumberMaker : MonoBehaviour {

    float ownedSkillsPercentIncrease = 1.3f;
    float distanceFromCenterPercentIncrease = 2.4f;
    int baseCost = 100;

    void Start() {
        ExponentialIncrease();
    }

    void ExponentialIncrease() {
        int ownedSkills = 0;
        for (int x = 1; x < 21; x++) {
            float percentageIncrease = distanceFromCenterPercentIncrease * ownedSkills;

            int baseCostRound = (x * baseCost) + (int)(baseCost * percentageIncrease);

            // Tier 1 gives 100, and tier 2 gives (200 + 100 * 2.4) * 1.3, about 572, with the int
            // cast truncating.
            int finalCost = (int)(baseCostRound * Mathf.Pow(ownedSkillsPercentIncrease, ownedSkills));
            Debug.Log("Tier" + x + ": $" + finalCost);

            ownedSkills += 1;
        }
    }

    void LinearIncrease() {
        int ownedSkills = 0;
        int prevCost = 0;
        for (int x = 1; x < 21; x++) {

            float specificItemIncrease = ownedSkillsPercentIncrease * ownedSkills;
            float percentageIncrease = distanceFromCenterPercentIncrease * ownedSkills;

            Debug.Log("=========Round: " + x + " =========");

            int baseCostRound = (x * baseCost) + (int)(baseCost * percentageIncrease);

            Debug.Log("New Base Cost: " + baseCostRound);

            // Adds the base times 1.3 per owned skill, so round 2 gives 440 + 440 * 1.3, about
            // 1012.
            int finalCost = baseCostRound + (int)(baseCostRound * specificItemIncrease);
            Debug.Log("PRICE: $" + finalCost);
            Debug.Log("Price increase: " + (finalCost - prevCost));

            ownedSkills += 1;
            prevCost = finalCost;
        }
    }
}
