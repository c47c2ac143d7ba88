/*
 * Checks the rules behind the jobs by calling the scene scripts' methods directly on the freshly
 * loaded village, rather than playing through commands. The mini game test is the one exception
 * and opens the fence through Run. The chance and sheep figures come from the DayTracker found in
 * the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules that the jobs rest on.</summary>
public class Rules : SceneTest
{
    /// <summary>
    /// Looked up on every use, so each call reaches the DayTracker of the current scene.
    /// </summary>
    private static DayTracker Days => Object.FindObjectOfType<DayTracker>();

    [Fact]
    public void The_chance_of_attack_follows_its_worked_example_and_is_clamped()
    {
        Assert.Equal(0.35f, Days.CalculateChanceOfAttack(20, 50, true), 4);
        // Inputs at the ends of their ranges pin the chance to exactly 0 or 1, which shows the
        // result is clamped.
        Assert.Equal(0f, Days.CalculateChanceOfAttack(0, 100, true));
        Assert.Equal(1f, Days.CalculateChanceOfAttack(-100, 0, false));
        Assert.Equal(0f, Days.CalculateChanceOfAttack(100, 100, false));
    }

    [Fact]
    public void Sheep_killed_are_never_below_one_nor_above_the_cap()
    {
        int[] worst = Enumerable.Range(0, 200).Select(_ => Days.CalculateSheepKilled(-10, 0)).ToArray();
        Assert.All(worst, sheep => Assert.InRange(sheep, 1, 4));
        // Over 200 worst-case rolls, at least one must exceed 1, which shows the count is random
        // and not fixed at the minimum.
        Assert.Contains(worst, sheep => sheep > 1);
        Assert.Equal(1, Days.CalculateSheepKilled(50, 100));
    }

    [Theory]
    [InlineData(0, 50, "The villagers take decisive action")]
    [InlineData(50, 0, "The panther begins to trust you entirely")]
    [InlineData(45, 45, "The panther and villagers reach an uneasy truce")]
    [InlineData(50, 60, "The villagers grow to trust your judgment")]
    [InlineData(0, 0, "The villagers lose faith in you")]
    [InlineData(10, 10, "Things remain uncertain")]
    public void The_first_ending_that_matches_wins(float panther, float village, string ending)
    {
        // The rows are ordered so that each one hits the first ending whose condition it meets.
        TrustValues.pantherTrust = panther;
        TrustValues.villageTrust = village;
        Days.FinishDay();
        Assert.StartsWith(ending, Text("EndingText"));
    }

    [Fact]
    public void A_clue_sets_the_multiplier_of_the_trust_it_names_and_no_other()
    {
        var ui = Object.FindObjectOfType<UIManager>();
        ui.processClue(new List<string> { "clue", "use", "hide", "VT, 2" });
        ui.acceptClue();
        Assert.Equal(1f, TrustValues.multiplierPT);
        // "XX" names no trust, so neither multiplier may change. VT keeps the 2 from the first
        // clue, whose text has a space after its comma.
        ui.processClue(new List<string> { "clue", "use", "hide", "XX,3" });
        ui.acceptClue();
        Assert.Equal(2f, TrustValues.multiplierVT);
    }

    [Fact]
    public void Damage_out_of_reach_of_one_pass_still_lets_the_mini_game_open()
    {
        Object.FindObjectOfType<MiniGameScript>().MiniGame.GetComponent<RandomDamageGenerator>().minDamagePercentage = 1;
        // Runs in a task with a 30-second limit, so damage generation that never finishes fails
        // the test instead of hanging the run.
        Assert.True(Task.Run(() => Run("goto Fence", "key E")).Wait(TimeSpan.FromSeconds(30)));
        Assert.NotNull(Find("FenceImage"));
    }

    [Fact]
    public void Coverage_is_the_share_of_hole_pixels_under_a_plank()
    {
        var fence = new GameObject("Fence", typeof(RectTransform));
        ((RectTransform)fence.transform).sizeDelta = new Vector2(10, 10);
        var texture = new Texture2D(10, 10);
        // Five pixels of each ten-pixel row are transparent, which makes 50 hole pixels in the 10
        // × 10 texture.
        texture.SetPixels(Enumerable.Range(0, 100).Select(i => new Color(1, 1, 1, i % 10 < 5 ? 0 : 1)).ToArray());
        var plank = new GameObject("Plank", typeof(RectTransform));
        ((RectTransform)plank.transform).sizeDelta = new Vector2(10, 5);
        // With the default centre pivot, the plank spans y −5 to 0, the lower half of the fence's
        // −5 to 5. The holes run across every row, so that half holds 25 of the 50 holes, giving
        // 50 percent.
        plank.transform.position = new Vector3(0, -2.5f, 0);
        var coverage = fence.AddComponent<PixelBasedCoverage>();
        coverage.damageRect = (RectTransform)fence.transform;
        coverage.SetDamageTexture(texture);
        coverage.plankRects = new List<RectTransform> { (RectTransform)plank.transform };
        coverage.CalculatePixelCoverage();
        Assert.Equal(50f, coverage.getCoverage());
    }
}
