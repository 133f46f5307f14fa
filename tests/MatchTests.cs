/*
 * Stages match situations, advances time with wait commands, then reads MatchController, the
 * players, the ball body, the log and the GUI. Where one fact covers several cases it calls
 * Game.Build between them for a fresh scene, but the log writer is not reset, so later log checks
 * also see earlier output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Scene {
    [Fact]
    public void KickOffFormationStopAndBench() {
        // Measured before play, so a drop of more than 0.5 shows Home 2 moving toward its attack
        // spot once its side has the ball.
        float homeTwoFromAttack = Distance(Home(2), Home(2).AttackPosition);
        Game.Execute("play");
        Assert.Same(Home(4), Match.SelectedPlayer);

        Game.Execute("wait 0.2");
        Assert.Same(Home(4), Match.LastPlayerTouch);
        Assert.True(BallBody.velocity.x < -10f && BallBody.velocity.z < 0f, "kick-off pass toward Home 1");
        Assert.True(Distance(Home(2), Home(2).AttackPosition) < homeTwoFromAttack - .5f, "formation: attack with the ball");

        Game.Execute("stop");
        Vector3 keeper = Away(0).transform.position;
        Game.Execute("wait 1");
        // Exact equality: after stop, the keeper must not move at all for the whole second.
        Assert.Equal(keeper, Away(0).transform.position);

        // Measured before the bench command; each of the five must then close in by more than 4
        // units within 2 s.
        float[] fromBench = Match.HomeTeamPlayers.Select(p => Distance(p, Match.HomeBanchTransform)).ToArray();
        Game.Execute("bench");
        Game.Execute("wait 2");
        for (int i = 0; i < 5; i++) {
            Assert.True(Distance(Home(i), Match.HomeBanchTransform) < fromBench[i] - 4f);
        }
    }

    [Fact]
    public void AiShootsNearGoalAndDribblesAwayFromBlocker() {
        Put(Away(3), -12f, 0f);
        Game.Execute("wait 0.6");
        // The ball starts 0.6 on the goal side of Away 3, at x -12, and must leave toward -x at
        // over 30.
        Roll(-12.6f, 0f, 0f, 0f);
        Game.Execute("wait 0.02");
        Assert.Contains("Shoot!", log.ToString());
        Assert.True(BallBody.velocity.x < -30f);

        Game.Build();
        // Home 3 stands 3 units in front of Away 3 along -x, so the dribble must bend 55 to 65
        // degrees off that line at 7.5 to 8.
        Put(Away(3), 5f, 0f);
        Put(Home(3), 2f, 0f);
        Game.Execute("wait 0.6");
        Roll(5f, .6f, 0f, 0f);
        Game.Execute("wait 0.02");
        Assert.Contains("Driblou", log.ToString());
        Vector3 dribble = BallBody.velocity;
        Assert.InRange(Vector3.Angle(dribble, new Vector3(-1f, 0f, 0f)), 55f, 65f);
        Assert.InRange(dribble.magnitude, 7.5f, 8f);
    }

    [Fact]
    public void AiTacklesTheLastTouchersBallAway() {
        Game.Execute("play");
        Roll(5f, 3f, 0f, 0f);
        Put(Home(3), 5f, 1.7f);
        // Away 3 is 2.26 in z from Home 3 (3.96 - 1.7); after 0.1 s the tackle must knock the ball
        // toward -z.
        Put(Away(3), 5f, 3.96f);
        Match.LastPlayerTouch = Home(3);
        Match.IsHomeBall = true;
        Game.Execute("wait 0.1");
        Assert.True(Home(3).Tackled);
        Assert.Same(Away(3), Match.LastPlayerTouch);
        Assert.False(Match.IsHomeBall);
        Assert.True(BallBody.velocity.z < -8f, "knocked on away from the tackler");

        Game.Build();
        Game.Execute("play");
        Roll(5f, 3f, 0f, 0f);
        Put(Home(3), 5f, 1.7f);
        // Home 2 sits 0.9 from the ball and Away 3 is now 2.75 from Home 3, so Home 2 reaches it
        // first and Home 3 is not tackled.
        Put(Home(2), 5.9f, 3f);
        Put(Away(3), 5f, 4.45f);
        Match.LastPlayerTouch = Home(3);
        Match.IsHomeBall = true;
        Game.Execute("wait 0.08");
        Assert.False(Home(3).Tackled, "a teammate near the ball does not tackle the dribbler");
        Assert.Same(Home(2), Match.LastPlayerTouch);
    }

    [Fact]
    public void GoalScoresCelebratesAndConcedingSideKicksOff() {
        Game.Execute("play");
        // The away keeper is moved to z 8, leaving the goal open for the ball rolling toward +x at
        // 10 from x 19.5.
        Put(Away(0), 18.5f, 8f);
        Roll(19.5f, 0f, 10f, 0f);
        Game.Execute("wait 0.1");
        GameController game = GameController.instance;
        Assert.Equal(1, game.HomeScore);
        Assert.Equal("1 - 0", game.ScoreBoard.text);
        Assert.Equal(new[] { 18 }, GUIManager.instance.activePanels);
        Assert.True(game.AudioSources[5].playCount == 1 && game.AudioSources[2].playCount == 1 && game.GoalParticles.playCount == 1);
        Assert.Contains("celebrate", Home(1).GetComponentInChildren<Animator>().setTriggers);
        Assert.Contains("suffering", Away(1).GetComponentInChildren<Animator>().setTriggers);

        Game.Execute("wait 2");
        Assert.Empty(GUIManager.instance.activePanels);
        Assert.Same(Away(4), Match.LastPlayerTouch);
        Assert.Contains("Pass On First Touch!", log.ToString());
        Assert.True(BallBody.velocity.x > 10f, "away kick-off pass toward Away 1");
        Assert.Equal(0, game.AwayScore);
    }

    [Fact]
    public void ThrowInCornerAndGoalkeepersBall() {
        Game.Execute("play");
        Match.LastPlayerTouch = Home(3);
        // Last touched by the home side and rolling past z 10, so the throw-in goes to the away
        // side, with the ball set back at z 10 and Away 4 just beyond it.
        Roll(5f, 10.1f, 0f, 5f);
        Game.Execute("wait 1.1");
        Assert.False(Match.IsHomeBall);
        Assert.Equal(new Vector3(5f, .5f, 10f), Ball.position);
        Assert.Equal(new Vector3(5f, .84f, 10.7f), Away(4).transform.position);
        Game.Execute("wait 1.5");
        Assert.Contains("Pass On First Touch!", log.ToString());
        Assert.False(Away(4).PassOnFirstTouch);

        Game.Build();
        Game.Execute("play");
        Match.LastPlayerTouch = Home(1);
        // Rolls over the line at x -20: a home last touch gives the away side a corner, while the
        // same roll after an away touch gives the home keeper the ball.
        Roll(-20.1f, 5f, -5f, 0f);
        Game.Execute("wait 1.1");
        Assert.True(Match.IsCorner);
        Assert.Equal(new Vector3(-20f, .5f, 10f), Ball.position);
        Assert.Equal(new Vector3(-20f, .84f, 11f), Away(1).transform.position);

        Game.Build();
        Game.Execute("play");
        Match.LastPlayerTouch = Away(1);
        Roll(-20.1f, 5f, -5f, 0f);
        Game.Execute("wait 1.1");
        Assert.True(Match.IsGoalkeeperBall && Match.IsHomeBall);
        Assert.Equal(Home(0).GoalkeeperBallParent.position, Ball.position);
    }

    [Fact]
    public void KeeperCatchesSlowBallThenThrowsAndParriesFastOne() {
        Game.Execute("play");
        Roll(-16f, 0f, -6f, 0f);
        Game.Execute("wait 0.5");
        Assert.Contains("Defende o Goleiro!", log.ToString());
        Assert.True(Match.IsGoalkeeperBall);
        Assert.Equal(Home(0).GoalkeeperBallParent.position, Ball.position);
        Game.Execute("wait 2");
        Assert.False(Ball.GetComponent<BallObject>().FollowParent);
        Assert.True(BallBody.velocity.x > 5f, "thrown out to a teammate");

        Game.Build();
        Game.Execute("play");
        Roll(-15f, 0f, -30f, 0f);
        Game.Execute("wait 0.2");
        Assert.Contains("Espalma o Goleiro!", log.ToString());
        Assert.False(Match.IsGoalkeeperBall);
        Assert.True(BallBody.velocity.x > 5f, "parried toward the centre");
    }

    [Fact]
    public void CameraFollowsTheBallClampedAndAheadOfPossession() {
        Transform camera = Object.FindObjectsOfType<SmoothFollow>()[0].transform;
        Put(Ball, 18f, 6f);
        Match.IsHomeBall = true;
        // With the ball at x 18 the camera must settle within 16.9 to 17; the mirrored case at x
        // -19 settles within -17 to -16.9, at a fixed height of 12.
        Game.Execute("wait 4");
        Assert.InRange(camera.position.x, 16.9f, 17f);

        Put(Ball, -19f, 6f);
        Match.IsHomeBall = false;
        Game.Execute("wait 4");
        Assert.InRange(camera.position.x, -17f, -16.9f);
        Assert.Equal(12f, camera.position.y);
    }
}
