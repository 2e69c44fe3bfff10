/*
 * Drives a fresh Scene in each test, as xUnit builds a new GameTests for each, through commands,
 * then checks the State line or fields. Parallel runs are off because the Console streams and
 * RenderSettings are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Items;
using Survival;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    Scene scene = new Scene();

    void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            scene.Run(command);
        }
    }

    [Fact]
    public void StartReadsCommandsAndPrintsTheState()
    {
        // fly and the unknown item Sword both give unknown command, only tick prints a state, and
        // ReadLine's null at input end stops Main.
        Console.SetIn(new StringReader("fly\ngive Sword 1\ntick 1\n"));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        // day 150.02 is the starting 150 plus one 0.02 step; at mid-day every curve peaks, so
        // light, ambient and sky read 1.
        Assert.Equal("unknown command\nunknown command\nday 150.02 light 1.00 ambient 1.00 sky 1.00 food shown 0.00 health 50.00 satiety 0.20"
            + " weapon none bag Meat 0 Dagger 0 Hammer 0 Axe 0 Spear 0 panel closed use hidden\n", output.ToString());
    }

    [Fact]
    public void DayClockFollowsTheCurvesWrapsAndStandsStillOutsideGame()
    {
        Assert.Equal(150, scene.level.dayTimer);
        // 75.02 is about a quarter of the 300-second day, where the stub's curves give 0.5 for
        // Curve(0,1) and 0.6 for Curve(0.2,1); later, 299.99 plus 0.02 wraps to 0.01.
        scene.level.dayTimer = 75;
        Run("tick 1");
        Assert.Equal(0.5f, scene.level.light.intensity, 2);
        Assert.Equal(0.6f, RenderSettings.ambientIntensity, 2);
        Assert.Equal(0.5f, RenderSettings.skybox.GetColor("_Tint").b, 2);
        scene.level.dayTimer = 299.99f;
        Run("tick 1");
        Assert.Equal(0.01f, scene.level.dayTimer, 3);
        scene.game.state = Game.GameState.Menu;
        Run("tick 5");
        Assert.Equal(0.01f, scene.level.dayTimer, 3);
    }

    [Fact]
    public void BagCountsMissingAsZeroAndRemovesAtZero()
    {
        Bag bag = scene.player.bag;
        Assert.Equal(0, bag.GetItemCount(ItemTipe.Axe));
        bag.SetItemCount(ItemTipe.Axe, 2);
        Assert.Equal(2, bag.GetItemCount(ItemTipe.Axe));
        // Counts of -1 and 0 must store nothing.
        bag.SetItemCount(ItemTipe.Axe, -1);
        bag.SetItemCount(ItemTipe.Hammer, 0);
        Assert.Empty(bag.items);
    }

    [Fact]
    public void ShowingTheBagRebuildsTheGridAndCloseHidesIt()
    {
        Run("give Spear 1", "give Axe 1", "give Hammer 1", "give Dagger 1", "give Meat 3", "bag", "select Meat");
        // Slots follow enum order, not giving order, four to a row 90 apart from x 40, with the
        // fifth a row 100 lower; a count of one shows an empty label, and rebuilding drops the
        // selection, so use stays hidden.
        Assert.EndsWith("panel open Meat '3' 40.00,-80.00 Dagger '' 130.00,-80.00 Hammer '' 220.00,-80.00 Axe '' 310.00,-80.00"
            + " Spear '' 40.00,-180.00 use hidden", scene.Run("bag"));
        Assert.Contains("bag Meat 3 Dagger 1 Hammer 1 Axe 1 Spear 1 panel open", scene.Run("use"));
        Assert.Contains("panel closed", scene.Run("close"));
    }

    [Fact]
    public void SelectingTurnsTheSlotGreenAndTheOneBeforeGrey()
    {
        Run("give Meat 1", "give Axe 1", "bag");
        List<BagUIItem> slots = scene.Slots();
        Assert.Equal(new Color(0, 0, 0, 0.27f), slots[0].background.color);
        Run("select Meat", "select Axe");
        Assert.Equal(new Color(0, 0, 0, 0.27f), slots[0].background.color);
        Assert.Equal(new Color(0, 1, 0, 0.27f), slots[1].background.color);
        Assert.True(scene.bagUI.usingButton.activeSelf);
    }

    [Fact]
    public void UsingMeatFeedsWithinRangeAndWeaponsAreEquipped()
    {
        Run("give Meat 3", "bag", "select Meat");
        // One meat adds 20 health and 0.6 satiety to 50 and 0.2, spends the meat and closes the
        // panel.
        Assert.Contains("health 70.00 satiety 0.80 weapon none bag Meat 2 Dagger 0 Hammer 0 Axe 0 Spear 0 panel closed", scene.Run("use"));
        Run("bag", "select Meat", "use", "bag", "select Meat");
        // Two more meats pass both limits, so the clamps leave 100 and 1.
        Assert.Contains("health 100.00 satiety 1.00 weapon none bag Meat 0", scene.Run("use"));
        foreach (string weapon in new[] { "Dagger", "Hammer", "Axe", "Spear" })
        {
            Run("give " + weapon + " 1", "bag", "select " + weapon);
            Assert.Contains("weapon " + weapon, scene.Run("use"));
        }
    }

    [Fact]
    public void FoodSpawnsOnTheFirstStepShowsNearHidesFarAndSpins()
    {
        Assert.Contains("food none", scene.State());
        Run("tick 1");
        Assert.Equal(new Vector3(10, 1, 0), scene.food.model.transform.position);
        // Spin starts after the spawning step: 50 steps of 0.4 degrees give 20.
        Assert.Contains("food shown 20.00", scene.Run("tick 50"));
        string[] expected = { "shown 20.40", "hidden 20.40", "hidden 20.40", "shown 20.80" };
        int[] xs = { 49, 51, 49, 48 };
        for (int i = 0; i < 4; i++)
        {
            // The player is 39, 41, 39 and 38 from the food along x; 41 hides the model, 39 keeps
            // it shown but does not bring it back, 38 does, and it spins only while shown; z 99
            // plays no part.
            Run("walk " + xs[i] + " 0 99");
            Assert.Contains("food " + expected[i] + " ", scene.Run("tick 1"));
        }
    }

    [Fact]
    public void TouchingFoodGivesOneMeatThenItRespawnsOrIsDestroyed()
    {
        Run("tick 1");
        Assert.Contains("food none health 50.00 satiety 0.20 weapon none bag Meat 1 ", scene.Run("touch"));
        Assert.False(scene.food.Eat());
        Assert.False(scene.food.trigger.enabled);
        // spawnTime 5 is 250 steps of 0.02, so the model is still missing 249 steps after eating
        // and back by 252.
        Assert.Contains("food none", scene.Run("tick 249"));
        Assert.Contains("food shown", scene.Run("tick 3"));
        scene.food.spawnable = false;
        Run("touch", "tick 300");
        // Without spawnable the eaten food is destroyed, and Scene skips the last touch, so meat
        // stays 2.
        Assert.Contains("food gone health 50.00 satiety 0.20 weapon none bag Meat 2 ", scene.Run("touch"));
    }
}
