/*
 * Plays the village scene through the typed commands, with one xUnit fact for each player action,
 * and checks positions, displayed texts and the static trust and plank figures that the scene's
 * scripts keep. SceneTest's constructor reloads the scene with those statics reset, so every fact
 * starts on day one with no trust and no planks. Commands passed to Run execute in the given
 * order, so a "goto" has to come before the "key E" that interacts at that place.
 * DropdownSampleJob plays a second scene in the same way.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each thing a player does.</summary>
public class Jobs : SceneTest
{
    /// <summary>
    /// Throws when no active object has that name, because Find then yields null.
    /// </summary>
    private static Vector3 Position(string name) => Find(name).transform.position;

    [Fact]
    public void Walking_moves_a_tenth_a_frame_no_faster_diagonally_and_not_during_a_dialogue()
    {
        Run("key D 30");
        Assert.Equal(3f, Position("Player").x, 3);
        // 30 frames at a tenth each put the player at x = 3. Ten diagonal frames then add about
        // 0.707 on each axis, since 0.1 × 10 / √2 ≈ 0.707. That is no faster than walking
        // straight, and not 1 per axis.
        Run("key D+W 10");
        Assert.Equal(3.707f, Position("Player").x, 2);
        Assert.Equal(0.707f, Position("Player").y, 2);
        // Once NPC1's dialogue is open, holding A for ten frames must leave the player where goto
        // placed it.
        Run("goto NPC1", "key E", "key A 10");
        Assert.Equal(Position("NPC1"), Position("Player"));
    }

    [Fact]
    public void The_camera_closes_an_eighth_of_the_gap_each_frame()
    {
        Run("key D 30");
        float camera = Position("Main Camera").x;
        // After 30 frames the camera has left its start but still trails the player at x = 3.
        Assert.InRange(camera, 1f, 2.9f);
        Run("wait 0.02");
        // A camera at 2.0 would end at 2.0 + (3 − 2.0) × 0.125 = 2.125 after this wait.
        Assert.Equal(camera + (3 - camera) * 0.125f, Position("Main Camera").x, 3);
        Assert.Equal(-10f, Position("Main Camera").z);
    }

    [Fact]
    public void A_villager_talks_once_a_day_and_its_options_move_village_trust()
    {
        Run("goto NPC1", "key E");
        Assert.Equal("\"I’ve lost two sheep to wolves this season already. That panther’s next, I know it. What should I do?\"", Text("MainDialogue"));
        Run("click Option1");
        Assert.Equal("The villager nods hesitantly. \"Fine, but we better act if it strikes.\"", Text("MainDialogue"));
        Assert.Equal("exit", Label("Option2"));
        Assert.Equal(15f, TrustValues.villageTrust);
        // Option1 now reads "exit" and closes the dialogue. The second E press on the same day
        // must open nothing.
        Run("click Option1", "key E");
        Assert.Null(Find("Dialogue"));
        // An option clicked while the first line is still typing replaces it.
        Run("goto NPC2");
        // E is held for a single frame, so Option2 is clicked while the first line is still being
        // typed.
        Host.Hold(KeyCode.E);
        Host.Frame();
        Host.Release(KeyCode.E);
        Run("click Option2");
        Assert.Equal("The villager glare. \"So, you’re siding with the beast?\"", Text("MainDialogue"));
        Run("key Escape");
        Assert.Null(Find("Dialogue"));
        // NPC2's Option2 takes away the 15 that NPC1's Option1 gave.
        Assert.Equal(0f, TrustValues.villageTrust);
    }

    [Fact]
    public void A_villager_gives_five_to_nine_planks()
    {
        Run("goto NPC1", "key E", "click Option3");
        Assert.InRange(TrustValues.planksCount, 5, 9);
        Assert.Equal("Current Planks: " + TrustValues.planksCount, Text("PlanksText"));
    }

    [Fact]
    public void The_panther_moves_panther_trust_and_gives_no_planks()
    {
        Run("goto Panther", "key E", "click Option3", "click Option2");
        Assert.Equal(0, TrustValues.planksCount);
        Assert.Equal(-15f, TrustValues.pantherTrust);
        Assert.Equal("The panther growls softly but slinks deeper into the trees.", Text("MainDialogue"));
    }

    [Fact]
    public void Only_the_days_clue_is_out_and_accepting_it_scales_trust_until_rejected()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, so accepting the clue and scoring the
        // panther's option must not depend on the current culture's number format.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        // Day two's clue D21 must not be in the scene on day one.
        Assert.Null(Find("D21"));
        Run("goto D11", "key E");
        Assert.StartsWith("Jagged claw marks", Text("ClueText"));
        Assert.Equal("Use this evidence", Label("Accept"));
        Run("click Accept", "goto Panther", "key E", "click Option1");
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(22.5f, TrustValues.pantherTrust);
        // Accepting the panther's clue leaves the village multiplier alone.
        Assert.Equal(1f, TrustValues.multiplierVT);
        Run("goto D11", "key E", "click Reject");
        Assert.Equal(1f, TrustValues.multiplierPT);
        Assert.Equal(1f, TrustValues.multiplierVT);
        // The key reaches the clue entered last, though the fence's or the panther's trigger is still held.
        foreach (string first in new[] { "Fence", "Panther" })
        {
            Run("goto " + first);
            // The clue is moved onto the player while the player still stands in the other
            // object's trigger.
            Find("D11").transform.position = Position("Player");
            Run("key E");
            Assert.NotNull(Find("ClueDialogue"));
            Run("click Reject");
        }
    }

    [Fact]
    public void Berries_are_picked_up_then_placed_once_and_feed_the_panther()
    {
        Object.FindObjectOfType<TrustValues>().coverage.coveragePercentage = 100;
        TrustValues.pantherTrust = -100;
        // The panther's trust is set to −100 and the fence is marked fully covered before the
        // berries are placed, and ending the day must still leave every sheep alive.
        Run("goto Berries", "key E", "goto PlaceBerries", "key E");
        Assert.Equal("Berries Placed", Text("BerryText"));
        // A second E press after placing finds no berries left, so they are placed only once.
        Run("key E");
        Assert.Equal("No Berries to place", Text("BerryText"));
        Run("click EndDay");
        Assert.Equal("No Sheep Killed", Text("FinalDayText"));
    }

    [Fact]
    public void The_mini_game_patches_a_damaged_fence_with_planks_and_records_the_coverage()
    {
        TrustValues.planksCount = 2;
        Run("goto Fence", "key E");
        var coverage = Object.FindObjectOfType<PixelBasedCoverage>();
        Texture2D texture = coverage.damageTexture;
        // At least a fifth of the pixels must be holes, counted as alpha below 0.1; on a 100 × 100
        // texture that is 2000 pixels.
        Assert.True(texture.GetPixels().Count(pixel => pixel.a < 0.1f) >= 0.2f * texture.width * texture.height);
        Run("click SpawnPlank");
        Assert.Equal(1, TrustValues.planksCount);
        Assert.Equal("Planks Remaining: 1", Text("PlanksRemaining"));
        // A freshly spawned plank must already cover some hole pixels.
        Assert.InRange(coverage.getCoverage(), 1f, 100f);
        Run("drag 300 200");
        Assert.Equal(300f, Position("Plank(Clone)").x, 3);
        Run("click ExitMiniGame");
        Assert.Null(Find("MiniGame"));
        Assert.NotNull(Find("HUD"));
        // Leaving the mini game copies the last coverage figure into the static fence integrity.
        Assert.Equal(coverage.getCoverage(), TrustValues.fenceIntegrity);
    }

    [Fact]
    public void Ending_the_day_rolls_the_attack_and_moves_village_trust()
    {
        TrustValues.pantherTrust = 100;
        Run("click EndDay");
        Assert.Equal("No Sheep Killed", Text("FinalDayText"));
        // A night without a kill raises village trust from 0 to 30.
        Assert.Equal(30f, TrustValues.villageTrust);
        TrustValues.pantherTrust = -1000;
        Run("click NextDay", "click EndDay");
        Match killed = Regex.Match(Text("FinalDayText"), "^([1-4]) Sheep Killed$");
        Assert.True(killed.Success);
        // Each lost sheep costs 20 village trust, so 2 killed leaves 30 − 40 = −10.
        Assert.Equal(30f - 20 * int.Parse(killed.Groups[1].Value), TrustValues.villageTrust);
    }

    [Fact]
    public void The_next_day_reloads_the_village_with_its_lines_and_clue_and_the_same_music()
    {
        Run("click EndDay", "click NextDay");
        Assert.Equal("Current Day: 2", Text("DayText"));
        Assert.NotNull(Find("D21"));
        Assert.Null(Find("D11"));
        Run("goto NPC1", "key E");
        Assert.Equal("It’s out there, I swear! I saw it by the creek, stalking around.", Text("MainDialogue"));
        // Reloading for day two must not add a second music object, and the music line must be
        // written only once across both days.
        Assert.Single(Object.FindObjectsOfType<BGMusic>());
        Assert.Single(Regex.Matches(output.ToString(), "♪ Music"));
    }

    [Fact]
    public void After_day_five_the_ending_and_the_final_figures_show()
    {
        // Starting from day five, the NextDay click shows the ending instead of another day.
        DayTracker.dayCounter = 5;
        TrustValues.pantherTrust = 100;
        Run("click EndDay", "click NextDay");
        Assert.StartsWith("Things remain uncertain", Text("EndingText"));
        // VT is 30 because the day ended without a kill.
        Assert.Equal("VT: 30, PT: 100, Planks: 0", Text("FinalText"));
    }

    [Fact]
    public void The_info_button_toggles_the_menu_and_retires_the_red_arrow()
    {
        Assert.NotNull(Find("RedArrow"));
        Run("click Info");
        Assert.NotNull(Find("InfoMenu"));
        Assert.NotNull(Find("Frame"));
        Assert.Null(Find("RedArrow"));
        Run("click Info");
        Assert.Null(Find("InfoMenu"));
        Assert.Null(Find("Frame"));
        Run("click EndDay", "click NextDay");
        Assert.Equal("Current Day: 2", Text("DayText"));
        // The arrow stays gone after the next day reloads the scene.
        Assert.Null(Find("RedArrow"));
    }

    [Fact]
    public void Music_plays_at_the_start_and_a_sound_on_interaction()
    {
        Assert.Contains("♪ Music", output.ToString());
        Run("goto NPC1", "key E");
        Assert.Contains("♪ Interact", output.ToString());
    }

    [Fact]
    public void The_exit_button_quits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("click Exit");
        // The handler is removed before the assert, so it does not stay on the static event and
        // fire in later tests.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}

public class DropdownSampleJob : SceneTest
{
    /// <summary>
    /// Loads the DropdownSample scene instead of the village.
    /// </summary>
    public DropdownSampleJob() : base("DropdownSample")
    {
    }

    [Fact]
    public void The_sample_asks_for_a_choice_then_shows_both_values()
    {
        Run("click Button");
        Assert.Equal("Error: Please make a selection", Text("Text"));
        Run("select DropdownWithPlaceholder 2", "select DropdownWithoutPlaceholder 1", "click Button");
        Assert.Equal("Selected values:\n1 - 2", Text("Text"));
    }
}
