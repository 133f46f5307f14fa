/*
 * Plays one human-side sequence through Game.Execute, each step relying on the state the previous
 * one left: green selects, the joystick moves the selected player, blue tackles, a second green
 * passes toward where the joystick points, and a second blue makes the next touch a shot.
 */
using UnityEngine;
using Xunit;

public class HumanSideTests : Scene {
    [Fact]
    public void JoystickGreenAndBlueButtons() {
        Game.Execute("play");
        Roll(0f, 8f, 0f, 0f);
        Game.Execute("green");
        Assert.Same(Home(3), Match.SelectedPlayer);

        Vector3 start = Home(3).transform.position;
        Game.Execute("joy 0 1");
        Game.Execute("wait 0.5");
        Assert.True(Home(3).transform.position.z > start.z + 1.5f, "the joystick moves the selected player");

        Game.Execute("blue");
        Assert.True(Home(3).Tackling && Match.JustTackle);
        // Only 0.2 s separates the two blue presses, well inside the 3 s the message names.
        Game.Execute("wait 0.2");
        Game.Execute("blue");
        Assert.False(Home(3).Tackling, "a second blue within 3 s does nothing");

        Match.IsHomeBall = true;
        Game.Execute("green");
        // The joystick still reads (0, 1) here, which is why the receiver is expected ahead of
        // Home 3 in z.
        Put(Ball, Home(3).transform.position.x + .6f, Home(3).transform.position.z);
        Game.Execute("wait 0.02");
        PlayerController receiver = Match.SelectedPlayer;
        Assert.NotSame(Home(3), receiver);
        Assert.True(receiver.transform.position.z > Home(3).transform.position.z, "the pass goes toward the joystick");
        Assert.InRange(Vector3.Angle(BallBody.velocity, receiver.transform.position - Home(3).transform.position), 0f, 5f);

        Game.Execute("joy 1 0");
        Game.Execute("blue");
        Put(Ball, receiver.transform.position.x + .6f, receiver.transform.position.z);
        Game.Execute("wait 0.02");
        Assert.Same(receiver, Match.LastPlayerTouch);
        Assert.True(BallBody.velocity.x > 25f, "a shot at the away goal");
    }
}
