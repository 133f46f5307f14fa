/*
 * Pins down how MatchController picks a pass receiver and where a shot goes, either by calling its
 * choosing methods directly or by staging a play and reading the ball's velocity, each time from
 * the scene that Scene's constructor builds.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules for choosing a receiver or a target.</summary>
public class ChoiceTests : Scene {
    [Fact]
    public void PassWithGreenNeverGoesToThePasser() {
        Assert.Same(Home(2), Match.MinorAnglePlayer(true, new Vector3(0f, 0f, 1f), Home(1).transform.position));
    }

    [Fact]
    public void FreestTeammateIsTheOneWhoseNearestOpponentIsFarthest() {
        Home(2).ClosestOpponent = 9f;
        Home(3).ClosestOpponent = 2f;
        Home(4).ClosestOpponent = 5f;
        Assert.Same(Home(2), Match.FreestPlayerFromOpponents(true, Home(1)));
    }

    [Fact]
    public void NearShotAimsAtTheThreeCentralTargets() {
        for (int seed = 0; seed < 10; seed++) {
            Game.Build(seed);
            Match.IsPlayerHome = false;
            Put(Home(3), 14f, 0f);
            Game.Execute("wait 0.6");
            Roll(14.5f, .3f, 0f, 0f);
            Game.Execute("wait 0.02");
            Vector3 shot = BallBody.velocity;
            // The 0.3 ratio keeps the shot within about 16.7 degrees of the +x axis, and this must
            // hold for all ten seeds.
            Assert.True(shot.x > 20f && Math.Abs(shot.z / shot.x) < .3f, "seed " + seed + ": " + shot);
        }
    }
}
