/*
 * Each test restarts the game with Day.Start, which clears the shared transcript and loads a
 * scene. It then feeds input lines through Day.Play and checks the printed text, scene objects and
 * component fields between steps. Timing is checked by waiting just short of and just past a
 * threshold, or by Day.Until, which steps 0.01 s waits until a condition holds and fails once its
 * limit in seconds is spent. The tests share static state such as HeroController.singleton,
 * GameManager.singleton and AudioManager.Instance, so each one starts afresh, and parallel runs
 * are turned off for the assembly.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

/// <summary>
/// One test a job, through the start's scenes and the input that the host takes.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Read anew on every access rather than stored, so a test that calls Day.Start twice uses the
    /// hero of the scene now loaded.
    /// </summary>
    static HeroController hero
    {
        get { return HeroController.singleton; }
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a hidden credits panel reads as null after
    /// Back. Quit is checked after a second Day.Start because pressing Play has already left the
    /// menu scene.
    /// </summary>
    [Fact]
    public void MenuPlaysAmbientLoopShowsAndHidesCreditsStartsIntroAndQuits()
    {
        Assert.Contains("Sound starts: Ambient Loop", Day.Start());
        Day.Play("press Credits");
        Assert.NotNull(GameObject.Find("CreditsPanel"));
        Day.Play("press Back");
        Assert.Null(GameObject.Find("CreditsPanel"));
        string played = Day.Play("press Play", "wait 0.1");
        Assert.Contains("Sound starts: Heartland Theme", played);
        Assert.Contains("Scene 1 loads.", played);

        Day.Start();
        Assert.Contains("Quit.", Day.Play("press Quit"));
    }

    /// <summary>
    /// Play is pressed first so the first AudioManager carries into scene 1. Reloading scene 0 then
    /// brings a second one, which must destroy itself while the first stays as Instance.
    /// Assert.True on a Unity object is false once it is destroyed. sounds[1] is the theme that
    /// Play starts and sounds[0] keeps playing, so stopping the theme by name leaves the other
    /// sound running.
    /// </summary>
    [Fact]
    public void AudioManagerIsKeptAndASecondOneRemovesItself()
    {
        Day.Start();
        AudioManager first = AudioManager.Instance;
        Day.Play("press Play", "wait 0.1");
        Assert.True(first);
        Assert.True(first.sounds[1].source.isPlaying);

        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Assert.Contains("Destroyed: AudioManager", Day.Play("wait 0.1"));
        Assert.True(first);
        Assert.Same(first, AudioManager.Instance);
        first.Stop("Heartland Theme");
        Assert.False(first.sounds[1].source.isPlaying);
        Assert.True(first.sounds[0].source.isPlaying);
    }

    /// <summary>
    /// The waits of 9.9 s and then 0.2 s bracket the letter appearing at about 10 s. A click 1.5 s
    /// into the letter is ignored, while one at 2 s loads scene 2.
    /// </summary>
    [Fact]
    public void IntroShowsTheLetterAndTakesAClickOnlyAfterItsTwoSeconds()
    {
        Day.Start(1);
        Day.Play("wait 9.9");
        Assert.Null(GameObject.Find("LetterPanel"));
        Assert.Contains("Shown: LetterPanel", Day.Play("wait 0.2"));
        Assert.DoesNotContain("Scene 2", Day.Play("click 640 360", "wait 1.5"));
        Assert.Contains("Scene 2 loads.", Day.Play("wait 0.5", "click 640 360"));
    }

    /// <summary>
    /// The hero starts with Caroline as its goal, and once the farmer's line shows, Caroline's goal
    /// is the hero, so she comes over. Alpha samples at 0.5, 2 and 3.5 s after the line appears
    /// check the fade in, the full hold and the fade out. The partner's line comes only after the
    /// farmer bubble is empty, and by then the two stand within 2 units.
    /// </summary>
    [Fact]
    public void OpeningWalksToCarolineWhoComesAndTheirRemarksFadeInHoldAndOut()
    {
        Day.Start(2);
        Assert.Same(Day.Find<FamilyClan>("Caroline"), hero.myGoal);
        TextMesh farmer = Day.Find<TextMesh>("FarmerBubble");
        TextMesh partner = Day.Find<TextMesh>("PartnerBubble");
        Day.Until(() => farmer.text == "Morning, Caroline.");
        Assert.Same(hero, Day.Find<FamilyClan>("Caroline").myGoal);
        Assert.Equal(TextAnchor.MiddleRight, farmer.anchor);

        Day.Play("wait 0.5");
        Assert.InRange(farmer.color.a, 0.4f, 0.6f);
        Day.Play("wait 1.5");
        Assert.Equal(1, farmer.color.a);
        Day.Play("wait 1.5");
        Assert.InRange(farmer.color.a, 0.4f, 0.6f);

        Day.Until(() => partner.text == "The hens are restless today.");
        Assert.Equal(string.Empty, farmer.text);
        Assert.Equal(TextAnchor.MiddleLeft, partner.anchor);
        Assert.InRange((Day.Find<FamilyClan>("Caroline").transform.position - hero.transform.position).magnitude, 0, 2);
    }

    /// <summary>
    /// The click at 15 s assigns nothing, while clicks after 21 s do. Of two clicks in the same
    /// step only one assigns, which is the cooldown. For 0.1 s after the click the hero turns
    /// without moving. The flash is gone within 3 s, and once docked the hero stands exactly at
    /// myDestination.
    /// </summary>
    [Fact]
    public void ClicksMoveTheHeroAfterTwentySecondsWithAFlashAndACooldown()
    {
        Day.Start(2);
        Assert.DoesNotContain("Human assigned", Day.Play("wait 15", "click 640 200"));
        Day.Play("wait 6");

        string clicked = Day.Play("click 640 200", "click 800 200");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(clicked, "Human assigned"));
        Assert.Contains("Shown: ParticleFlash(Clone)", clicked);
        Assert.Equal("Ground", hero.myGoal.name);
        Vector3 start = hero.transform.position;
        Quaternion facing = hero.transform.rotation;
        Day.Play("wait 0.1");
        Assert.Equal(start, hero.transform.position);
        Assert.NotEqual(0, Quaternion.Angle(facing, hero.transform.rotation));
        Assert.Contains("Destroyed: ParticleFlash(Clone)", Day.Play("wait 3"));
        Day.Until(() => hero.docked);
        Assert.Equal(hero.myDestination, hero.transform.position);

        Assert.DoesNotContain("Human assigned", Day.Play("click House", "wait 0.5", "click Bench"));
    }

    /// <summary>
    /// phase1[1].assigned turning false once Mike comes shows that the talk frees his chore entry.
    /// While his line shows, only Mike is flagged as talking. After the partner bubble empties he
    /// stays flagged for about 5 s, and within 1 s after that his goal is the Barn.
    /// </summary>
    [Fact]
    public void TalkingWithAMemberBringsItOverThenFreesBothAndSendsItBack()
    {
        Day.Start(2);
        FamilyClan mike = Day.Find<FamilyClan>("Mike");
        Day.Play("wait 21", "click Mike");
        Day.Until(() => mike.myGoal == hero);
        Assert.False(GameManager.singleton.phase1[1].assigned);

        TextMesh partner = Day.Find<TextMesh>("PartnerBubble");
        Day.Until(() => partner.text == "The roof still leaks.");
        Assert.False(hero.meTalk);
        Assert.True(mike.meTalk);
        Day.Until(() => partner.text == string.Empty);
        float end = Time.time;
        Day.Until(() => !mike.meTalk);
        Assert.InRange(Time.time - end, 4.9f, 5.1f);
        Day.Until(() => mike.myGoal.name == "Barn", 1);
    }

    /// <summary>
    /// Walter keeps the Woodpile as his goal when the hero reaches him and turns to the hero about
    /// 10 s later. The second run clicks Emily 7 s into the talk. 3.5 s later, past the 10 s mark,
    /// Walter is still bound for the Woodpile and Emily for the Field, so leaving before the wait
    /// ends keeps him from coming.
    /// </summary>
    [Fact]
    public void ADecarolineMemberComesTenSecondsAfterTheHeroReachesIt()
    {
        Day.Start(2);
        FamilyClan walter = Day.Find<FamilyClan>("Walter");
        Day.Play("wait 21", "click Walter");
        Day.Until(() => hero.meTalk);
        float reached = Time.time;
        Assert.Equal("Woodpile", walter.myGoal.name);
        Day.Until(() => walter.myGoal == hero, 11);
        Assert.InRange(Time.time - reached, 9.9f, 10.1f);

        Day.Start(2);
        walter = Day.Find<FamilyClan>("Walter");
        Day.Play("wait 21", "click Walter");
        Day.Until(() => hero.meTalk);
        Day.Play("wait 7", "click Emily", "wait 3.5");
        Assert.Equal("Woodpile", walter.myGoal.name);
        Assert.Equal("Field", Day.Find<FamilyClan>("Emily").myGoal.name);
    }

    /// <summary>
    /// dialogue1[1] is replaced with a one-line conversation so the second visit has a known
    /// remark. The click on open ground between visits gives the hero a new goal, because
    /// AssignGoal refuses the same goal twice. After the last conversation the scarecrow's genus is
    /// invalid, and a third click assigns nothing.
    /// </summary>
    [Fact]
    public void EachVisitToTheSentimentObjectPlaysItsNextConversationUntilTheLast()
    {
        Day.Start(2);
        TextMesh farmer = Day.Find<TextMesh>("FarmerBubble");
        Day.Find<SentimentClan>("Scarecrow").dialogue1[1].conversation = new[] { new Conversation { farmer = true, remark = "Grandfather made this one." } };
        Day.Play("wait 21", "click Scarecrow");
        Day.Until(() => farmer.text == "Still standing guard, old friend?");
        Assert.Equal(TextAnchor.MiddleLeft, farmer.anchor);
        Day.Until(() => Day.Find<TextMesh>("PartnerBubble").text == "(The crows keep their distance.)");
        Day.Until(() => Day.Find<TextMesh>("PartnerBubble").text == string.Empty);
        Day.Play("click 640 300", "wait 1", "click Scarecrow");
        Day.Until(() => farmer.text == "Grandfather made this one.");
        Day.Until(() => !hero.meTalk);
        Assert.Equal(GoalClan.GoalGenus.invalid, Day.Find<SentimentClan>("Scarecrow").goalGenus);
        Day.Play("click 640 300", "wait 1");
        Assert.DoesNotContain("Human assigned", Day.Play("click Scarecrow"));
    }

    /// <summary>
    /// Emily has no goal at 2.9 s and has the Field at 3.1 s, which brackets her first chore at
    /// about 3 s. Once working she is docked and faces the chore at an angle of exactly 0. Setting
    /// dialogueCount to 4 from outside is enough to send her to the Pond within 20 s with the work
    /// flag off.
    /// </summary>
    [Fact]
    public void MembersGoToTheirChoresAndRecreationsOnScheduleAndAnimateThere()
    {
        Day.Start(2);
        FamilyClan emily = Day.Find<FamilyClan>("Emily");
        Day.Play("wait 2.9");
        Assert.Null(emily.myGoal);
        Day.Play("wait 0.2");
        Assert.Equal("Field", emily.myGoal.name);
        Day.Until(() => emily.myAnimator.GetBool(Common.IsWorking));
        Assert.True(emily.docked);
        Vector3 toChore = emily.myGoal.transform.position - emily.transform.position;
        Assert.Equal(0, Quaternion.Angle(emily.transform.rotation, Quaternion.LookRotation(toChore)));

        GameManager.singleton.dialogueCount = 4;
        Day.Until(() => emily.myAnimator.GetBool(Common.IsRecreational), 20);
        Assert.Equal("Pond", emily.myGoal.name);
        Assert.False(emily.myAnimator.GetBool(Common.IsWorking));
    }

    /// <summary>
    /// Talks with Mike and Emily 20 s apart leave the phase at 1, and Walter's talk brings phase 2.
    /// Caroline's phase 2 line differs from her opening one. The bell is sought in the output of
    /// the wait for phase 3, which comes about 90 s after phase 2, and the house then has the
    /// sentiment genus.
    /// </summary>
    [Fact]
    public void TheFourthFamilyConversationStartsPhaseTwoAndNinetySecondsLaterTheBellRings()
    {
        Day.Start(2);
        Day.Play("wait 21", "click Mike", "wait 20", "click Emily", "wait 20");
        Assert.Equal(1, GameManager.singleton.phase);
        Day.Play("click Walter");
        Day.Until(() => GameManager.singleton.phase == 2);
        float phaseTwo = Time.time;

        Day.Play("wait 12", "click Caroline");
        Day.Until(() => Day.Find<TextMesh>("PartnerBubble").text == "Supper will be early tonight.");

        Assert.Contains("Sound starts: Bell", Day.Until(() => GameManager.singleton.phase == 3, 100));
        Assert.InRange(Time.time - phaseTwo, 89.9f, 90.1f);
        Assert.Equal(GoalClan.GoalGenus.sentiment, HouseController.singleton.goalGenus);
    }

    /// <summary>
    /// Forcing dialogueCount to 4 skips the talks. After phase 3, Walter walks until he is within
    /// 0.1 of the origin, with the door sound in that output, and then holds still there with House
    /// as his goal. A House click then plays the door sound and loads scene 3 within 15 s.
    /// </summary>
    [Fact]
    public void MembersSentHomeAreParkedAndTheHeroAtTheHouseEndsTheDay()
    {
        Day.Start(2);
        FamilyClan walter = Day.Find<FamilyClan>("Walter");
        GameManager.singleton.dialogueCount = 4;
        Day.Until(() => GameManager.singleton.phase == 3, 100);
        Assert.Contains("Sound starts: Door", Day.Until(() => walter.transform.position.magnitude < 0.1f));
        Vector3 parked = walter.transform.position;
        Day.Play("wait 5");
        Assert.Equal(parked, walter.transform.position);
        Assert.Equal("House", walter.myGoal.name);

        string home = Day.Play("click House", "wait 15");
        Assert.Contains("Sound starts: Door", home);
        Assert.Contains("Scene 3 loads.", home);
    }

    /// <summary>
    /// Day.Cursor reads the last "Cursor: " line in the whole transcript, so each check sees the
    /// latest change since Day.Start. Ground is invalid before 20 s and valid after. House shows
    /// invalid on hover. Clicking Mike shows the family cursor until the talk starts, when it turns
    /// invalid.
    /// </summary>
    [Fact]
    public void TheCursorShowsTheHoveredGenusAndIsInvalidWhenNothingMayBeChosen()
    {
        Day.Start(2);
        Day.Play("move 640 200", "wait 1");
        Assert.Equal("Invalid cursor", Day.Cursor);
        Day.Play("wait 20");
        Assert.Equal("Ground cursor", Day.Cursor);
        Day.Play("move Scarecrow");
        Assert.Equal("Sentiment cursor", Day.Cursor);
        Day.Play("move House");
        Assert.Equal("Invalid cursor", Day.Cursor);
        Day.Play("click Mike");
        Assert.Equal("Family cursor", Day.Cursor);
        Day.Until(() => hero.meTalk);
        Assert.Equal("Invalid cursor", Day.Cursor);
    }

    /// <summary>
    /// The card takes the hovered member's name and sits above that member, at a height set for
    /// each member. Emily's position is read again after the 1 s wait, so the card has to keep up
    /// with her. Moving onto open ground empties the text.
    /// </summary>
    [Fact]
    public void TheNameCardShowsAndFollowsTheHoveredMemberAndClearsOffIt()
    {
        Day.Start(2);
        TextMesh card = Day.Find<TextMesh>("NameCard");
        Transform emily = GameObject.Find("Emily").transform;
        Day.Play("wait 3.5", "move Emily");
        Assert.Equal("Emily", card.text);
        Day.Play("wait 1");
        Assert.Equal(emily.position + new Vector3(0, 2.17f, 0), card.transform.position);

        Day.Play("move Mike");
        Assert.Equal("Mike", card.text);
        Assert.Equal(GameObject.Find("Mike").transform.position + new Vector3(0, 2.01f, 0), card.transform.position);
        Day.Play("move 640 200");
        Assert.Equal(string.Empty, card.text);
    }

    /// <summary>
    /// After 21 s the camera has not moved from its start. The Door click carries the hero far
    /// enough that the camera moves more than 1 in z, and the zoom there brings orthographicSize
    /// down to about 5 within 14 s. After the Scarecrow click the size is between 7 and 8.
    /// </summary>
    [Fact]
    public void TheCameraFollowsBeyondTheBoundaryAndZoomsInsideZoomTriggers()
    {
        Day.Start(2);
        Camera view = Camera.main;
        Vector3 still = view.transform.position;
        Day.Play("wait 21");
        Assert.NotEqual(-2, hero.transform.position.z);
        Assert.Equal(still, view.transform.position);

        Day.Play("click Door", "wait 4");
        Assert.True(view.transform.position.z > still.z + 1);
        Assert.InRange(view.orthographicSize, 5, 7.5f);
        Day.Play("wait 10");
        Assert.InRange(view.orthographicSize, 5, 5.1f);

        Day.Play("click Scarecrow", "wait 8");
        Assert.InRange(view.orthographicSize, 7, 8);
    }

    /// <summary>
    /// With timeScale at 0 the hero holds its position through a second of waits. The last line
    /// pauses again and presses Menu. Scene 0 loads with timeScale back at 1, so the menu does not
    /// open frozen.
    /// </summary>
    [Fact]
    public void EscapeOrPPausesAndResumesAndTheMenuButtonReturnsWithTimeRunning()
    {
        Day.Start(2);
        Day.Play("wait 0.5", "key Escape");
        Assert.NotNull(GameObject.Find("PauseUI"));
        Assert.Equal(0, Time.timeScale);
        Vector3 frozen = hero.transform.position;
        Day.Play("wait 1");
        Assert.Equal(frozen, hero.transform.position);
        Day.Play("key P");
        Assert.Null(GameObject.Find("PauseUI"));
        Assert.Equal(1, Time.timeScale);

        Assert.Contains("Scene 0 loads.", Day.Play("wait 0.1", "key P", "press Menu", "wait 0.1"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Play is pressed in the menu first so the theme is playing when scene 3 is loaded directly,
    /// which lets the knock stop it. The waits bracket the marching at about 5 s, the knock a
    /// second later and the black screen at about 12 s. Scene 0 follows within 2 s, and the cursor
    /// is visible again there.
    /// </summary>
    [Fact]
    public void DinnerMarchesKnocksBlacksOutAndReturnsToTheMenu()
    {
        Day.Start();
        Day.Play("press Play", "wait 0.1");
        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
        Day.Play("wait 0.03");
        Assert.False(Cursor.visible);
        Assert.DoesNotContain("Marching", Day.Play("wait 4.9"));
        Assert.Contains("Sound starts: Marching", Day.Play("wait 0.2"));
        string knock = Day.Play("wait 1");
        Assert.Contains("Sound stops: Heartland Theme", knock);
        Assert.Contains("Sound starts: Knocking", knock);
        Assert.DoesNotContain("BlackScreen", Day.Play("wait 5.8"));
        Assert.Contains("Shown: BlackScreen", Day.Play("wait 0.2"));
        Assert.False(Cursor.visible);
        Assert.Contains("Scene 0 loads.", Day.Play("wait 2"));
        Assert.True(Cursor.visible);
    }

    /// <summary>
    /// The work and whistle sounds carry the member's name, and the whistle follows once
    /// dialogueCount is forced to 4.
    /// </summary>
    [Fact]
    public void CharactersPlayFootstepsWorkAndRecreationSounds()
    {
        Day.Start(2);
        Assert.Contains("Sound starts: Footstep", Day.Play("wait 1"));
        Assert.Contains("Sound starts: Work (Emily)", Day.Play("wait 12"));
        GameManager.singleton.dialogueCount = 4;
        Assert.Contains("Sound starts: Whistle (Emily)", Day.Play("wait 20"));
    }

    /// <summary>
    /// The speed must rise between samples taken 1 s apart. The distance covered equals the gain in
    /// x to 3 decimal places, so the plane flies straight along +x. The plane still exists after
    /// 14.9 s of waits and is destroyed by 15.1 s.
    /// </summary>
    [Fact]
    public void TheAirplaneFliesForwardEverFasterAndGoesAfterFifteenSeconds()
    {
        Day.Start(2);
        Rigidbody plane = Day.Find<Rigidbody>("Airplane");
        Vector3 start = plane.transform.position;
        Day.Play("wait 1");
        float speed = plane.velocity.magnitude;
        Day.Play("wait 1");
        Assert.True(plane.velocity.magnitude > speed);
        Assert.Equal(start.x + (plane.transform.position - start).magnitude, plane.transform.position.x, 3);

        Day.Play("wait 12.9");
        Assert.True(plane);
        Assert.Contains("Destroyed: Airplane", Day.Play("wait 0.2"));
        Assert.Null(GameObject.Find("Airplane"));
    }

    /// <summary>
    /// Renderer.material returns the wheel's own material instance, so GetFloat reads the value
    /// that the wheel writes. That value is minus the x spin over 100; for example an x spin of -10
    /// gives 0.1. Holding UpArrow longer reaches the cap of 0.25, and DownArrow for 8 s reaches
    /// -0.25.
    /// </summary>
    [Fact]
    public void TheArrowsSpinTheWheelAndItsMotionAmountFollowsClamped()
    {
        Day.Start(2);
        Rigidbody wheel = Day.Find<Rigidbody>("Wheel");
        Material material = Day.Find<Renderer>("Wheel").material;
        int motion = Shader.PropertyToID("_MotionAmount");
        Day.Play("key UpArrow 0.5");
        Assert.InRange(material.GetFloat(motion), 0.05f, 0.2f);
        Assert.Equal(-wheel.angularVelocity.x / 100, material.GetFloat(motion));
        Day.Play("key UpArrow 3");
        Assert.Equal(0.25f, material.GetFloat(motion));
        Day.Play("key DownArrow 8");
        Assert.Equal(-0.25f, material.GetFloat(motion));
    }

    /// <summary>
    /// No scene is started here. A repeated shader name returns the cached material, and an unknown
    /// shader throws ArgumentException. After Dispose and a short wait the material reads as
    /// destroyed, and a later Get builds a new one.
    /// </summary>
    [Fact]
    public void MaterialFactoryCachesOneMaterialAShaderAndDisposesThem()
    {
        MaterialFactory factory = new MaterialFactory();
        Material material = factory.Get("Unlit/Color");
        Assert.Same(material, factory.Get("Unlit/Color"));
        Assert.Equal("PostFX - Color", material.name);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));

        factory.Dispose();
        Day.Play("wait 0.02");
        Assert.False(material);
        Assert.NotSame(material, factory.Get("Unlit/Color"));
    }
}
