/*
 * Calls game methods directly in a running scene 2 to pin down the rules that the job tests rely
 * on. These are when AssignGoal accepts a goal, which chore entry DeassignChore reopens, how
 * conversations switch and add to dialogueCount, and how AudioManager.Play fails.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Ground may be assigned again with a new point, which replaces myDestination, but Scarecrow a
    /// second time returns false. With meTalk set even Ground is refused, and the goal stays
    /// Scarecrow.
    /// </summary>
    [Fact]
    public void AssignGoalRefusesWhileTalkingAndTheSameGoalButNotTheGroundAgain()
    {
        Day.Start(2);
        Day.Play("wait 21");
        HeroController hero = HeroController.singleton;
        GoalClan ground = Day.Find<GoalClan>("Ground");
        GoalClan scarecrow = Day.Find<GoalClan>("Scarecrow");

        Assert.True(hero.AssignGoal(ground, new Vector3(1, 0, 0)));
        Assert.True(hero.AssignGoal(ground, new Vector3(2, 0, 0)));
        Assert.Equal(new Vector3(2, 0, 0), hero.myDestination);
        Assert.True(hero.AssignGoal(scarecrow, Vector3.zero));
        Assert.False(hero.AssignGoal(scarecrow, Vector3.zero));
        hero.meTalk = true;
        Assert.False(hero.AssignGoal(ground, Vector3.zero));
        Assert.Same(scarecrow, hero.myGoal);
    }

    /// <summary>
    /// Walter's choreEx of (1, 2) names phase 1, entry 2, and (4, 2) leaves phase1[2] assigned
    /// while (1, 2) frees it.
    /// </summary>
    [Fact]
    public void DeassignChoreReopensOnlyTheEntryOfAKnownPhase()
    {
        Day.Start(2);
        Day.Play("wait 8");
        GameManager manager = GameManager.singleton;
        Assert.Equal(new Vector2(1, 2), Day.Find<FamilyClan>("Walter").choreEx);

        manager.DeassignChore(new Vector2(4, 2));
        Assert.True(manager.phase1[2].assigned);
        manager.DeassignChore(new Vector2(1, 2));
        Assert.False(manager.phase1[2].assigned);
    }

    /// <summary>
    /// AssignConversation called directly, without the hero walking over, still plays Mike's first
    /// line, raises dialogueCount to 2 and makes his genus invalid. The Scarecrow's talk leaves the
    /// count at 2. With the count forced to 4, Mike is family again, plays another line, and the
    /// count stays 4.
    /// </summary>
    [Fact]
    public void FamilyListsSwitchInPhaseTwoWhileOtherSentimentsKeepTheirFirstAndCountNothing()
    {
        Day.Start(2);
        Day.Play("wait 12");
        SentimentClan mike = Day.Find<SentimentClan>("Mike");
        TextMesh farmer = Day.Find<TextMesh>("FarmerBubble");
        TextMesh partner = Day.Find<TextMesh>("PartnerBubble");

        mike.AssignConversation();
        Assert.Equal(2, GameManager.singleton.dialogueCount);
        Assert.Equal(GoalClan.GoalGenus.invalid, mike.goalGenus);
        Day.Until(() => partner.text == "The roof still leaks.");
        Day.Until(() => partner.text == string.Empty);
        Day.Find<SentimentClan>("Scarecrow").AssignConversation();
        Day.Until(() => farmer.text == "Still standing guard, old friend?");
        Assert.Equal(2, GameManager.singleton.dialogueCount);
        Day.Until(() => partner.text == "(The crows keep their distance.)");
        Day.Until(() => partner.text == string.Empty);

        GameManager.singleton.dialogueCount = 4;
        Day.Play("wait 0.1");
        Assert.Equal(GoalClan.GoalGenus.family, mike.goalGenus);
        mike.AssignConversation();
        Day.Until(() => partner.text == "I fixed the roof.");
        Assert.Equal(4, GameManager.singleton.dialogueCount);
    }

    /// <summary>
    /// An unknown sound name comes out as a NullReferenceException.
    /// </summary>
    [Fact]
    public void AudioManagerThrowsOnAnUnknownName()
    {
        Day.Start();
        Assert.Throws<NullReferenceException>(() => AudioManager.Instance.Play("Fanfare"));
    }
}
