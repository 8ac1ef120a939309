/*
 * Hands a character's dialogues to DialogueChief, one per call. It uses dialogue2 for family goals
 * in phase 2 and disables the character as a goal after the last one.
 */
using System.Collections.Generic;
using UnityEngine;

public class SentimentClan : GoalClan
{
    public bool decaroline;
    public bool meTalk;
    protected bool disabled;
    public List<Dialogue> dialogue1 = new List<Dialogue>();
    public List<Dialogue> dialogue2 = new List<Dialogue>();
    /// <summary>
    /// Starts at -1, so the first call shows index 0; with an empty list, Count - 1 is also -1 and
    /// calls do nothing.
    /// </summary>
    protected int cX = -1; //conversation index

    public void AssignConversation()
    {
        List<Dialogue> dialogue = dialogue1;
        if (goalGenus == GoalGenus.family && GameManager.singleton.phase == 2)
        {
            dialogue = dialogue2;
        }

        if (cX != dialogue.Count - 1)
        {
            cX++;
            DialogueChief.singleton.AssignConversation(this, dialogue[cX].conversation);
            if (!decaroline)
            {
                meTalk = true;
            }
            else
            {
                meTalk = false;
            }

            if (cX == dialogue.Count - 1)
            {
                if (goalGenus == GoalGenus.family && GameManager.singleton.phase == 1)
                {
                    GameManager.singleton.dialogueCount++;
                    // Resetting to -1 lets a phase-1 family member start its list again on a later
                    // call.
                    cX = -1;
                }

                goalGenus = GoalGenus.invalid;
                disabled = true;
            }
        }
    }
}
