/*
 * Runs the start scene as a player would. Play.Start gives a fresh first launch, Play.Do types,
 * clicks and reloads, and the asserts read ObscuredPrefs, the device's PlayFab account,
 * block_manager and the loaded level. Several tests change the account, or make service calls
 * unreachable, after the first run and then reload scene 0, so the start flow reads the changed
 * state.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static OnScreen;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start scene, run through the example as a player would.</summary>
public class StartTests
{

    [Fact]
    public void First_launch_makes_an_account_reads_prices_and_opens_the_name_panel()
    {
        Play.Start();
        Assert.True(Shown("name_panel"));
        Assert.Equal(Account.PlayFabId, ObscuredPrefs.GetString("PlayFabId"));
        // Prices are expected to start at 10 and rise by 5 per catalogue index, so block 3 costs
        // 25.
        Assert.Equal(10 + 5 * 3, block_manager.instance.blocks[3].prise);
    }

    [Fact]
    public void A_name_saves_the_first_car_reads_the_account_and_loads_the_menu()
    {
        Play.Start();
        Play.Do("type name_input Alice", "click ok");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal("Alice", Account.DisplayName);
        Assert.Equal(Scenes.cars[0], Account.Data["car"]);
        Assert.Equal(Scenes.cars[0], ObscuredPrefs.GetString("blocks"));
        Assert.Equal(300, ObscuredPrefs.GetInt("money"));
        Assert.Equal(100, ObscuredPrefs.GetInt("tp"));
        Assert.Equal(20, ObscuredPrefs.GetInt("block_c0"));
    }

    [Fact]
    public void A_too_short_name_shows_the_service_error_for_two_seconds()
    {
        Play.Start();
        // Confirming with no name breaks the service's 3 to 25 character rule. The error clears
        // after two seconds, and the player stays on scene 0 with no display name.
        Play.Do("click ok");
        Assert.Contains("3 to 25", Text("error"));
        Play.Do("wait 2");
        Assert.Equal("", Text("error"));
        Assert.True(Shown("name_panel"));
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Account.DisplayName);
    }

    [Fact]
    public void A_failed_login_catalogue_or_car_save_shows_the_service_error()
    {
        foreach (string call in new[] { "LoginWithAndroidDeviceID", "GetCatalogItems" })
        {
            Play.Start();
            // The failure is set after Play.Start and takes effect on the reload of scene 0, once
            // for each of the two calls.
            PlayFabService.Unreachable.Add(call);
            Play.Do("load 0");
            Assert.Contains("reach", Text("error"));
        }
        Play.Start();
        PlayFabService.Unreachable.Add("UpdateUserData");
        Play.Do("click car 1");
        Assert.Contains("reach", Text("error"));
    }

    [Fact]
    public void A_returning_player_goes_to_the_menu_with_the_ad_flag_and_levels_from_the_service()
    {
        Play.Start();
        Play.Do("type name_input Alice", "click ok");
        Account.ReadOnlyData["ads_off"] = "1";
        Account.Data["Wheel"] = "3";
        Account.Inventory.Add(new ItemInstance { ItemId = "block_2", RemainingUses = 5 });
        // The reload of scene 0 reads the account changes made above: the ad flag, the Wheel level
        // 3, and a block 2 count of 9, written as 4 plus the item's 5 remaining uses.
        Play.Do("load 0");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.True(ReklamaVC.instance.off_ads);
        Assert.Equal("Alice", ObscuredPrefs.GetString("PlayerNam"));
        Assert.Equal(3, block_manager.instance.blocks_lvl.First(l => l.block_type == "Wheel").lvl);
        Assert.Equal(4 + 5, ObscuredPrefs.GetInt("block_c2"));
    }

    [Fact]
    public void Choosing_a_car_saves_it_and_goes_on_loading()
    {
        Play.Start();
        // A car can be chosen without entering a name; the choice alone saves it and moves on to
        // the menu, with ads still on.
        Play.Do("click car 1");
        Assert.Equal(Scenes.cars[1], Account.Data["car"]);
        Assert.Equal(Scenes.cars[1], ObscuredPrefs.GetString("blocks"));
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.False(ReklamaVC.instance.off_ads);
    }

    [Fact]
    public void The_catalogue_resets_levels_and_takes_entries_18_to_20_from_the_other_list()
    {
        Play.Start();
        block_manager bm = block_manager.instance;
        block_manager other = bm.GetComponent<block_manager_filter>().bmdrug;
        // Glass and Flag are expected at level 10 and every other type at 0. Entries 18, 19 and 20
        // hold the other list's 19, 20 and 18, a rotation by one.
        Assert.All(bm.blocks_lvl, l => Assert.Equal(l.block_type == "Glass" || l.block_type == "Flag" ? 10 : 0, l.lvl));
        Assert.Same(other.blocks[19], bm.blocks[18]);
        Assert.Same(other.blocks[20], bm.blocks[19]);
        Assert.Same(other.blocks[18], bm.blocks[20]);
    }
}
