/*
 * xUnit tests that drive the DevMap workshop scene through scripted input commands and check
 * placed parts, on-screen text, stored prefs and server-side account data. Each test builds a new
 * player with Workshop, acts through Play.Do, and then inspects the parts tagged "Block" through
 * Parts and PartAt. Some tests change PlayFabService state, such as resetting it, making calls
 * unreachable or marking orders paid, so that refusal and failure paths run.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static OnScreen;

/// <summary>The workshop scene "DevMap", run through the example.</summary>
public class WorkshopTests
{
    /// <summary>
    /// Position strings are sorted so that assertions on the layout do not depend on the order in
    /// which the scene returns the objects.
    /// </summary>
    static string[] Parts => GameObject.FindGameObjectsWithTag("Block").Select(g => g.transform.position.ToString()).OrderBy(p => p).ToArray();
    /// <summary>
    /// Single throws when no part, or more than one part, lies within 0.01 of the point, so each
    /// lookup also asserts that exactly one part is there.
    /// </summary>
    static GameObject PartAt(float x, float y, float z) =>
        GameObject.FindGameObjectsWithTag("Block").Single(g => (g.transform.position - new Vector3(x, y, z)).magnitude < 0.01f);

    /// <summary>A new player with the given starting car, in the workshop.</summary>
    static void Workshop(string start = "type name_input Alice|click ok")
    {
        Play.Start();
        // The start string holds commands separated by '|'; tests can pass other commands, for
        // example choosing car 1 instead of only entering a name.
        Play.Do(start.Split('|'));
        Play.Do("load DevMap");
    }

    [Fact]
    public void The_saved_car_loads_under_cars_with_its_totals()
    {
        Workshop();
        // The default saved car is three parts in a row along x, half a unit apart.
        Assert.Equal(new[] { "(-0.50, 0.00, 0.00)", "(0.00, 0.00, 0.00)", "(0.50, 0.00, 0.00)" }, Parts);
        Assert.Equal("cars", PartAt(0, 0, 0).transform.parent.name);
        Assert.Equal("40/1000 CPU", Text("cpu"));
        Assert.Equal("7 hp", Text("hp"));
    }

    [Fact]
    public void A_part_goes_on_the_aimed_face_or_ground_cell_in_the_chosen_colour()
    {
        Workshop();
        // The colour toggles select green, so the new part gets cvet 2. Aiming down onto the top
        // face of the part at x 0.5 puts the new part half a unit above it.
        Play.Do("click part 1", "toggle white off", "toggle green on", "aim 0.5 2 0 0.5 0 0", "click mob");
        Assert.Equal(2, PartAt(0.5f, 0.5f, 0).GetComponent<curr>().cvet);
        Assert.Equal("green", PartAt(0.5f, 0.5f, 0).GetComponent<Renderer>().material.name);
        // Aiming at the ground near (2.1, 0, 0.3) snaps the part to the cell (2, 0, 0.5). The two
        // new parts raise the CPU total from 40 to 80.
        Play.Do("aim 2 2 0 2.1 0 0.3", "click mob");
        Assert.Equal(1, PartAt(2, 0, 0.5f).GetComponent<curr>().cur);
        Assert.Equal("80/1000 CPU", Text("cpu"));
    }

    [Fact]
    public void Rotation_steps_by_90_and_wraps_from_buttons_and_the_wheel()
    {
        Workshop();
        // From 0, left wraps to 270. Two rights then give 0 and 90, and scroll 1 steps like right
        // to 180.
        Play.Do("click left");
        Assert.Equal("270", Text("rotation"));
        Play.Do("click right", "click right", "scroll 1");
        Assert.Equal("180", Text("rotation"));
        Play.Do("scroll -1");
        Assert.Equal("90", Text("rotation"));
    }

    [Fact]
    public void Nothing_goes_on_a_wheel_and_a_hover_only_goes_on_a_side_face()
    {
        Workshop("click car 1");
        // With car 1, part 0 is refused on this face and part 6 is refused from straight above;
        // only the side aim shows the placement marker.
        Play.Do("click part 0", "aim 0.5 2 0 0.5 0 0");
        Assert.False(Shown("mob"));
        Play.Do("click part 6", "aim 0 2 0 0 0 0");
        Assert.False(Shown("mob"));
        Play.Do("aim 0 0 2 0 0 0", "click mob");
        Assert.Equal(6, PartAt(0, 0, 1).GetComponent<curr>().cur);
        // Once placed, the part's collider is solid, not a trigger.
        Assert.False(PartAt(0, 0, 1).GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void A_wheel_that_would_sit_in_the_ground_raises_the_car()
    {
        Workshop();
        // The new part would sit below ground, so the whole cars parent rises by 0.5 and the
        // existing parts move up with it.
        Play.Do("click part 2", "aim -2 0 0 0 0 0", "click mob");
        Assert.Equal(new Vector3(0, 0.5f, 0), GameObject.Find("cars").transform.position);
        Assert.Equal(2, PartAt(-1, 0.5f, 0).GetComponent<curr>().cur);
        Assert.Contains("(-0.50, 0.50, 0.00)", Parts);
    }

    [Fact]
    public void Removing_takes_the_aimed_part_and_never_the_ground()
    {
        Workshop();
        Play.Do("toggle build off", "toggle remove on", "aim 0.5 2 0 0.5 0 0", "click mob");
        Assert.Equal(new[] { "(-0.50, 0.00, 0.00)", "(0.00, 0.00, 0.00)" }, Parts);
        Assert.Equal("30/1000 CPU", Text("cpu"));
        // Aiming at the ground in remove mode removes nothing: the ground stays and two parts
        // remain.
        Play.Do("aim 3 2 3 3 0 3", "click mob");
        Assert.True(Shown("ground"));
        Assert.Equal(2, Parts.Length);
    }

    [Fact]
    public void With_no_part_left_the_shop_opens_and_buys_for_the_quantity()
    {
        Workshop();
        // None of part 12 is owned, so the shop opens and nothing is placed.
        Play.Do("click part 12", "aim 0.5 2 0 0.5 0 0", "click mob");
        Assert.Equal("Glass_wedge", Text("part_name"));
        Assert.Equal(3, Parts.Length);
        // The quantity starts at 1, so plus, plus, min, plus gives 3. At 70 each this costs 210,
        // which leaves 90 of 300.
        Play.Do("click plus", "click plus", "click min", "click plus", "click buy");
        Assert.Equal(300 - 3 * 70, ObscuredPrefs.GetInt("money"));
        Assert.Equal(3, ObscuredPrefs.GetInt("block_c12"));
        Assert.Equal("3 PCs", Text("owned"));
        Assert.Equal("Money: 90", Text("money_label"));
        Assert.False(Shown("money_no"));
        // A second buy of 3 needs 210 but only 90 is left, so the shop shows the no-money notice
        // and the count stays 3.
        Play.Do("click buy");
        Assert.True(Shown("money_no"));
        Assert.Equal(3, ObscuredPrefs.GetInt("block_c12"));
    }

    [Fact]
    public void A_store_purchase_stays_unpaid_and_only_its_error_is_logged()
    {
        Workshop();
        Play.Do("click part 12", "aim 0.5 2 0 0.5 0 0", "click mob");
        Assert.Contains("has not taken the payment", Log("click buy_5"));
        Assert.Empty(Account.Inventory);
        // After the message, the newest order is marked paid. Three frames then let the pending
        // check grant 5 uses of block_12.
        Host.Send(Find<koll_block>(), "buy_blocks_count");
        PlayFabService.Orders.Values.Last().Paid = true;
        Play.Frames(3);
        Assert.Equal(5, Account.Inventory.Single(i => i.ItemId == "block_12").RemainingUses);
    }

    [Fact]
    public void Ads_show_through_the_ad_service_unless_turned_off()
    {
        // The player is set up directly so that the log of the first DevMap load can be captured.
        Play.Start();
        Play.Do("type name_input Alice", "click ok");
        Assert.Contains("Ad shown: interstitial", Log("load DevMap"));
        Assert.Contains("Ad shown: video", Log("click ad_video"));
        // Five parts at 70 cost 350, more than 300, so the no-money notice opens. Watching the
        // video then closes it.
        Play.Do("click part 12", "aim 0.5 2 0 0.5 0 0", "click mob", "click plus", "click plus", "click plus", "click plus", "click buy");
        Assert.Contains("Ad shown: video", Log("click watch_video"));
        Assert.False(Shown("money_no"));
        // With ads turned off, the interstitial and the banner stop, but the rewarded video button
        // stays.
        ReklamaVC.instance.off_ads = true;
        Assert.DoesNotContain("interstitial", Log("load DevMap"));
        Assert.False(Shown("ads_banner"));
        Assert.True(Shown("ad_video"));
    }

    [Fact]
    public void Saving_stores_the_layout_and_loads_the_scene_that_shows_it_again()
    {
        Workshop();
        // Right rotation turns the part to 90 before placing. Saving writes the same four-entry
        // ';' layout to the account and to prefs.
        Play.Do("click part 0", "click right", "aim 0.5 2 0 0.5 0 0", "click mob", "click save DevMap");
        Assert.Equal(Account.Data["car"], ObscuredPrefs.GetString("blocks"));
        Assert.Equal(4, Account.Data["car"].Split(';', StringSplitOptions.RemoveEmptyEntries).Length);
        Assert.Equal(new[] { "(-0.50, 0.00, 0.00)", "(0.00, 0.00, 0.00)", "(0.50, 0.00, 0.00)", "(0.50, 0.50, 0.00)" }, Parts);
        Assert.Equal(Quaternion.Euler(-90, -90, 0).eulerAngles, PartAt(0.5f, 0.5f, 0).transform.eulerAngles);
    }

    [Fact]
    public void A_refused_save_shows_the_error_panel_and_stays()
    {
        Workshop();
        Play.Do("click part 0", "aim 0.5 2 0 0.5 0 0", "click mob");
        // Resetting the service makes the save fail as not logged in, so the scene and the stored
        // layout stay as they were.
        PlayFabService.Reset();
        Play.Do("click save MatchMaking");
        Assert.True(Shown("error_panel"));
        Assert.Contains("log in", Text("error_message"));
        Assert.Equal("DevMap", Application.loadedLevelName);
        Assert.Equal(Scenes.cars[0], ObscuredPrefs.GetString("blocks"));
    }

    [Fact]
    public void An_upgrade_costs_tp_by_type_and_raises_the_level()
    {
        Workshop();
        Play.Do("open upgrades");
        // Type 0 costs 10 TP, and each level raises the price: 20 after one upgrade, while type 3
        // starts at 40.
        Assert.Equal("10 TP", Text("upgrade_price"));
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<item_ui>().Count(i => i.block.activeSelf));
        Play.Do("click upgrade");
        Assert.Equal(90, ObscuredPrefs.GetInt("tp"));
        Assert.Equal("1", Account.Data["Block"]);
        Assert.Equal(1, block_manager.instance.blocks_lvl[0].lvl);
        Assert.Equal("20 TP", Text("upgrade_price"));
        Play.Do("click tab 3");
        Assert.Equal("40 TP", Text("upgrade_price"));
        // With 39 TP, the 40 TP upgrade is refused and the level stays 0.
        Account.Currency["TP"] = 39;
        Play.Do("click upgrade");
        Assert.True(Shown("no_tp"));
        Assert.Equal(0, block_manager.instance.blocks_lvl[3].lvl);
    }

    [Fact]
    public void A_failed_upgrade_call_hides_the_loading_panel()
    {
        Workshop();
        Play.Do("open upgrades");
        foreach (string call in new[] { "GetPlayerCombinedInfo", "ExecuteCloudScript" })
        {
            // Clearing first ensures only one call fails on each pass.
            PlayFabService.Unreachable.Clear();
            PlayFabService.Unreachable.Add(call);
            Play.Do("click upgrade");
            Assert.False(Shown("loading"));
            Assert.Equal(0, block_manager.instance.blocks_lvl[0].lvl);
        }
    }

    [Fact]
    public void The_hover_height_moves_in_steps_within_its_bounds()
    {
        Workshop();
        visot v = Find<visot>();
        // One click moves the height by 0.5. Holding for 100 frames stops it at about 4.5 at the
        // top and about 0.05 at the bottom.
        Play.Do("click height 1");
        Assert.Equal(0.5f, v.visota, 3);
        Play.Do("wait 100");
        Assert.InRange(v.visota, 4.5f, 4.55f);
        Play.Do("click height -1", "wait 100");
        Assert.InRange(v.visota, 0.05f, 0.1f);
        Assert.Equal(v.visota, v.transform.position.y);
    }

    [Fact]
    public void The_stats_editor_writes_hp_and_cpu_of_each_row()
    {
        Workshop();
        // Each row is stored as hp#cpu followed by ';', so typing 9 into row 0 changes only its
        // first number.
        Play.Do("type stats_hp_0 9", "click save_stats");
        Assert.Equal("9#10;3#20;4#30;", Find<Block_set>().infomas);
    }
}
