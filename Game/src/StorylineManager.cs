/*
 * Picks the next storyline at random, based on how many and which storylines are already
 * completed. It branches first on the list's entry count, then on which kinds it contains, and
 * compares one draw against fixed thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StorylineManager
{
    public static StoryLineType ChooseNewStoryline(IReadOnlyList<StoryLineType> completedStorylineTypes)
    {
        // Next excludes its upper bound, so rand spans 0 to 100, 101 values; each threshold below
        // is out of 101, e.g. rand < 70 covers 70 of them.
        var rand = new System.Random().Next(0, 101);

        // The list must not be null, and branching uses its entry count, duplicates included.
        if (completedStorylineTypes.Count == 0)
        {
            // rand <= 50 covers 51 of 101 values, so IFPW is slightly likelier than MDPM.
            if (rand <= 50) return StoryLineType.IFPW;
            else return StoryLineType.MDPM;
        }
        else if (completedStorylineTypes.Count == 1)
        {
            // The completed kind is not checked here: 0–69 gives USNME, 70–94 DCAS, 95–100 TCAC.
            if (rand < 70)
            {
                return StoryLineType.USNME;
            }
            else if (rand < 95)
            {
                return StoryLineType.DCAS;
            }
            else
            {
                return StoryLineType.TCAC;
            }
        }
        else if (completedStorylineTypes.Count == 2 || completedStorylineTypes.Count == 3)
        {
            if (!completedStorylineTypes.Contains(StoryLineType.USNME))
            {
                if (completedStorylineTypes.Contains(StoryLineType.DCAS))
                {
                    // With DCAS done but USNME not, rand 0–94 picks USNME and 95–100 TCAC, or
                    // USNME outright once TCAC is done.
                    if (!completedStorylineTypes.Contains(StoryLineType.TCAC))
                    {
                        if (rand < 95) return StoryLineType.USNME;
                        else return StoryLineType.TCAC;
                    }
                    else return StoryLineType.USNME;
                }
                else
                {
                    // Neither USNME nor DCAS done: 0–74 picks USNME, 75–100 DCAS.
                    if (rand < 75) return StoryLineType.USNME;
                    else return StoryLineType.DCAS;
                }
            }
            else
            {
                if (!completedStorylineTypes.Contains(StoryLineType.DCAS))
                {
                    if (completedStorylineTypes.Contains(StoryLineType.USNME))
                    {
                        // With USNME done and DCAS not, rand 0–94 picks DCAS and 95–100 TCAC, or
                        // DCAS outright once TCAC is done.
                        if (!completedStorylineTypes.Contains(StoryLineType.TCAC))
                        {
                            if (rand < 95) return StoryLineType.DCAS;
                            else return StoryLineType.TCAC;
                        }
                        else return StoryLineType.DCAS;
                    }
                    else
                    {
                        if (rand < 30) return StoryLineType.DCAS;
                        else return StoryLineType.USNME;
                    }
                }
                else
                {
                    // Both USNME and DCAS done: TCAC is returned without using the draw.
                    return StoryLineType.TCAC;
                }
            }
        }
        else if (completedStorylineTypes.Count == 4)
        {
            // At four entries IFPW is returned if missing, otherwise MDPM.
            if (!completedStorylineTypes.Contains(StoryLineType.IFPW)) return StoryLineType.IFPW;
            else return StoryLineType.MDPM;
        }
        else
        {
            // Five or more entries yield NULL.
            return StoryLineType.NULL;
        }
    }
}
