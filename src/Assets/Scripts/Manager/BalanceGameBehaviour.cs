/*
 * Computes the current stage's tuning values for the player's level. Base values are read from
 * Item's per-stage lists, indexed by VarManager.statieCurenta. Six of them are then multiplied by
 * that stage's balance factors once per level, from Item.numberLevelsNext up to VarManager.level.
 * Levels whose number is a multiple of ten are skipped, and when the current level is itself such
 * a multiple, its last step uses the "Dif" factor lists instead. Results go to VarManager.
 * extraTips is only copied and rounded, never scaled.
 */
using UnityEngine;
using System;

public class BalanceGameBehaviour : MonoBehaviour
{
    static float goal;
    static float waiters;
    static float time;
    static float timeBetweenWaiters;
    static float earnWaiter;
    static float waitWaiter;
    static float extraTips;
    static int currLevel;

    public static void Start()
    {
        currLevel = VarManager.statieCurenta;
        goal = Item.goalList[currLevel];
        waiters = Item.waitersList[currLevel];
        time = Item.timeList[currLevel];
        timeBetweenWaiters = Item.timeBetweenWaitersList[currLevel];
        earnWaiter = Item.earnWaiterList[currLevel];
        waitWaiter = Item.waitWaiterList[currLevel];
        extraTips = Item.extraTipsList[currLevel];

        // se and se1 differ only when the level is not a multiple of ten: level 23 gives 2.3
        // against 2, while level 20 gives 2.0 against 2.
        float se = (float)VarManager.level / 10;
        float se1 = Mathf.Round((float)VarManager.level / 10);

        if (se != se1)
        {
            // If numberLevelsNext is at or above the level, the loop runs zero times and the base
            // values stand.
            for (int i = (int)Item.numberLevelsNext[currLevel]; i < VarManager.level; i++)
            {
                // The step for level i+1 is skipped when i+1 is a multiple of ten. With a start of
                // 0 and level 23, i+1 runs 1..23 and skips 10 and 20, giving 21 multiplications.
                if (((float)((i+1)) / 10) != Mathf.Round((float)(i+1) / 10))
                {
                    goal *= Item.goalBalanceList[currLevel];
                    waiters *= Item.waitersBalanceList[currLevel];
                    time *= Item.timeBalanceList[currLevel];
                    timeBetweenWaiters *= Item.timeBetweenWaitersBalanceList[currLevel];
                    earnWaiter *= Item.earnWaiterBalanceList[currLevel];
                    waitWaiter *= Item.waitWaiterBalanceList[currLevel];
                }
            }
        }
        else
        {
            for (int i = (int)Item.numberLevelsNext[currLevel]; i < VarManager.level; i++)
            {
                // The final step (i+1 equal to the level) takes the Dif factors. For level 20 from
                // start 0, that is 18 regular steps (1..19 without 10) plus one Dif step.
                if(i + 1 < VarManager.level)
                {
                    if (((float)((i + 1)) / 10) != Mathf.Round((float)(i + 1) / 10))
                    {
                        goal *= Item.goalBalanceList[currLevel];
                        waiters *= Item.waitersBalanceList[currLevel];
                        time *= Item.timeBalanceList[currLevel];
                        timeBetweenWaiters *= Item.timeBetweenWaitersBalanceList[currLevel];
                        earnWaiter *= Item.earnWaiterBalanceList[currLevel];
                        waitWaiter *= Item.waitWaiterBalanceList[currLevel];
                    }
                }
                else
                {
                    goal *= Item.goalBalanceListDif[currLevel];
                    waiters *= Item.waitersBalanceListDif[currLevel];
                    time *= Item.timeBalanceListDif[currLevel];
                    timeBetweenWaiters *= Item.timeBetweenWaitersBalanceListDif[currLevel];
                    earnWaiter *= Item.earnWaiterBalanceListDif[currLevel];
                    waitWaiter *= Item.waitWaiterBalanceListDif[currLevel];
                }
                
            }
        }

        VarManager.goalLevel = goal;
        VarManager.waitersLevel = waiters;
        // Time values are rounded up to whole numbers, so 12.1 becomes 13. goal and waiters keep
        // their fractions.
        VarManager.timeLevel = Mathf.Ceil(time);
        VarManager.timeBetweenWaitersLevel = Mathf.Ceil(timeBetweenWaiters);
        VarManager.earnWaiterLevel = earnWaiter;
        VarManager.waitWaiterLevel = Mathf.Ceil(waitWaiter);
        VarManager.extraTipsLevel = Mathf.Ceil(extraTips);

        VarManager.timeLevel = (float)Math.Round(VarManager.timeLevel, 2);
        VarManager.timeBetweenWaitersLevel = (float)Math.Round(VarManager.timeBetweenWaitersLevel, 2);
        // earnWaiterLevel is the only value in this block not already whole, so this is the
        // rounding that changes anything, e.g. 3.14159 becomes 3.14.
        VarManager.earnWaiterLevel = (float)Math.Round(VarManager.earnWaiterLevel, 2);
        VarManager.extraTipsLevel = (float)Math.Round(VarManager.extraTipsLevel, 2);

    }
}
