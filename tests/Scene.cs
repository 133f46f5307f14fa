using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene, built anew for each test, and what tests read of it.</summary>
public abstract class Scene {
    protected readonly StringWriter log = new StringWriter();

    protected Scene() {
        Console.SetOut(log);
        Game.Build();
    }

    protected static MatchController Match => MatchController.instance;
    protected static Transform Ball => Match.BallTransform;
    protected static Rigidbody BallBody => Ball.GetComponent<Rigidbody>();
    protected static PlayerController Home(int index) => Match.HomeTeamPlayers[index];
    protected static PlayerController Away(int index) => Match.AwayTeamPlayers[index];

    protected static void Put(Component thing, float x, float z) {
        thing.transform.position = new Vector3(x, thing is PlayerController ? .84f : .5f, z);
    }

    /// <summary>Sets the ball rolling from (x, z) with velocity (vx, vz).</summary>
    protected static void Roll(float x, float z, float vx, float vz) {
        Put(Ball, x, z);
        BallBody.velocity = new Vector3(vx, 0f, vz);
    }

    protected static float Distance(Component a, Component b) => (a.transform.position - b.transform.position).magnitude;
}
