/*
 * Runs match state for two teams of five around one ball: choosing the user-controlled player,
 * choosing pass and shot targets, and restarting after goals or exits. BallObject reports trigger
 * contacts here. Each restart is a coroutine that raises a flag such as IsGoalScored or
 * IsBallExit, stops and repositions the ball, places the restarting players, and finally clears
 * BallObject.JustCollide so contacts count again. Two self-restarting coroutines, started in
 * Start, refresh a lagged ball position and each player's ClosestOpponent and DistanceFromGoal.
 * IsPlayerHome picks the team the buttons drive.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MatchController : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake so other components can read it in their Start; a later MatchController
    /// waking would overwrite it.
    /// </summary>
    public static MatchController instance;

    private GameController gameController;
    private GUIManager guiManager;

    public bool PlayingMatch;
    /// <summary>
    /// Possession flag: the exit coroutines give it to the team that did not touch the ball last,
    /// and the button handlers compare it with IsPlayerHome.
    /// </summary>
    public bool IsHomeBall;
    public bool GoToBanch;
    public bool GoToExit;
    /// <summary>
    /// Picks the team the user steers; UpdateSelectedPlayer and SelectPlayer(int) read only that
    /// team's array.
    /// </summary>
    public bool IsPlayerHome;
    public bool IsGoalScored;
    public bool IsBallExit;
    public bool IsCorner;
    public bool IsGoalkeeperBall;
    /// <summary>
    /// True for 3 seconds after a tackle, which blocks BlueButtonClick from starting another.
    /// </summary>
    public bool JustTackle;
    public PlayerController[] HomeTeamPlayers;
    public PlayerController[] AwayTeamPlayers;
    /// <summary>
    /// Read by both exit coroutines without a null check, so it must be set, as ResetPlayers does,
    /// before the ball can leave the field.
    /// </summary>
    public PlayerController LastPlayerTouch;
    public PlayerController SelectedPlayer;
    public Transform BallTransform;
    /// <summary>
    /// Trails BallTransform by up to 2 seconds; if it is the same Transform as BallTransform,
    /// UpdateBallLagPosition replaces it with a new GameObject.
    /// </summary>
    public Transform BallTransformLag;
    public Transform HomeBanchTransform;
    public Transform AwayBanchTransform;
    public Transform ExitTransform;
    /// <summary>
    /// Index 0 is the reference point for goal distances, and MinorAngleGoalTarget reads indices 0
    /// to 2, so each goal array needs at least three entries.
    /// </summary>
    public Transform[] HomeGoalTransform;
    public Transform[] AwayGoalTransform;

    // Use this for initialization
    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Sets each player's HomePlayer from the array holding it; this and the later per-player loops
    /// assume at least five entries per team array.
    /// </summary>
    void Start() {
        gameController = GameController.instance;
        guiManager = GUIManager.instance;

        for (int i = 0; i < 5; i++) {
            HomeTeamPlayers[i].HomePlayer = true;
        }

        for (int i = 0; i < 5; i++) {
            AwayTeamPlayers[i].HomePlayer = false;
        }

        // Both coroutines start a new copy of themselves at the end, so from here they keep
        // repeating.
        StartCoroutine(UpdateBallLagPosition());
        StartCoroutine(UpdateClosestOpponent());
    }

    /// <summary>
    /// Selects the user team's nearest player among indices 1 to 4 without cycling, which gives the
    /// buttons a SelectedPlayer to act on.
    /// </summary>
    public void RunMatch() {
        PlayingMatch = true;

        UpdateSelectedPlayer(false);
    }

    public void StopMatch() {
        PlayingMatch = false;
    }

    /// <summary>
    /// Restart setup that runs ResetPlayer on everyone, then stops and centres the ball at (0, 0.5,
    /// 0). It puts index 4 of the team given the ball 0.7 behind it on z with PassOnFirstTouch set.
    /// Setting LastPlayerTouch to that player means the exit coroutines have someone to attribute
    /// the last touch to.
    /// </summary>
    public void ResetPlayers(bool isHomeBall) {
        for (int i = 0; i < HomeTeamPlayers.Length; i++) {
            HomeTeamPlayers[i].ResetPlayer();
        }
        for (int i = 0; i < AwayTeamPlayers.Length; i++) {
            AwayTeamPlayers[i].ResetPlayer();
        }

        // Velocity and spin are cleared before the move so the ball rests at the centre instead of
        // carrying its old motion.
        BallTransform.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        BallTransform.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        BallTransform.position = new Vector3(0f, .5f, 0f);

        // Placed after ResetPlayer, so this position wins over any position ResetPlayer gave the
        // kicker.
        if (isHomeBall) {
            HomeTeamPlayers[4].transform.position = new Vector3(0f, .84f, -.7f);
            HomeTeamPlayers[4].PassOnFirstTouch = true;

            LastPlayerTouch = HomeTeamPlayers[4];
        }
        else {
            AwayTeamPlayers[4].transform.position = new Vector3(0f, .84f, -.7f);
            AwayTeamPlayers[4].PassOnFirstTouch = true;

            LastPlayerTouch = AwayTeamPlayers[4];
        }
    }

    /// <summary>
    /// Ranks the user team's players 1 to 4 by distance to the ball and selects the nearest; index
    /// 0 is never a candidate. With changePlayer set and the nearest already selected, the second
    /// nearest is taken, so repeated presses alternate between the two closest. Example: player 2
    /// at 1.5, player 4 at 3, player 1 at 5 and player 3 at 8, with player 2 selected, gives player
    /// 4. The list always holds four entries, so fullList[1] exists.
    /// </summary>
    public void UpdateSelectedPlayer(bool changePlayer) {
        if (IsPlayerHome) {
            List<playerDistance> fullList = new List<playerDistance>();
            fullList.Add(new playerDistance {
                playerID = 1,
                distance = (BallTransform.position - HomeTeamPlayers[1].transform.position).magnitude
            });
            fullList.Add(new playerDistance {
                playerID = 2,
                distance = (BallTransform.position - HomeTeamPlayers[2].transform.position).magnitude
            });
            fullList.Add(new playerDistance {
                playerID = 3,
                distance = (BallTransform.position - HomeTeamPlayers[3].transform.position).magnitude
            });
            fullList.Add(new playerDistance {
                playerID = 4,
                distance = (BallTransform.position - HomeTeamPlayers[4].transform.position).magnitude
            });
            // OrderBy is a stable sort, so on equal distances the lower index stays first.
            fullList = fullList.OrderBy(x => x.distance).ToList();

            if (changePlayer) {
                if (HomeTeamPlayers[fullList[0].playerID].SelectedPlayer) {
                    SelectPlayer(fullList[1].playerID);
                }
                else {
                    SelectPlayer(fullList[0].playerID);
                }
            }
            else {
                SelectPlayer(fullList[0].playerID);
            }
        }
        else {
            List<playerDistance> fullList = new List<playerDistance>();
            fullList.Add(new playerDistance {
                playerID = 1,
                distance = (BallTransform.position - AwayTeamPlayers[1].transform.position).magnitude
            });
            fullList.Add(new playerDistance {
                playerID = 2,
                distance = (BallTransform.position - AwayTeamPlayers[2].transform.position).magnitude
            });
            fullList.Add(new playerDistance {
                playerID = 3,
                distance = (BallTransform.position - AwayTeamPlayers[3].transform.position).magnitude
            });
            fullList.Add(new playerDistance {
                playerID = 4,
                distance = (BallTransform.position - AwayTeamPlayers[4].transform.position).magnitude
            });
            fullList = fullList.OrderBy(x => x.distance).ToList();

            if (changePlayer) {
                if (AwayTeamPlayers[fullList[0].playerID].SelectedPlayer) {
                    SelectPlayer(fullList[1].playerID);
                }
                else {
                    SelectPlayer(fullList[0].playerID);
                }
            }
            else {
                SelectPlayer(fullList[0].playerID);
            }
        }
    }

    /// <summary>
    /// Clears the selection and highlight 1 on all ten players, then marks playerID on the team
    /// given by IsPlayerHome. Unlike the PlayerController overload, it leaves
    /// ParticleHighlightObjects[0] as it is.
    /// </summary>
    public void SelectPlayer(int playerID) {
        for (int i = 0; i < 5; i++) {
            HomeTeamPlayers[i].SelectedPlayer = false;
            HomeTeamPlayers[i].ParticleHighlightObjects[1].SetActive(false);

            AwayTeamPlayers[i].SelectedPlayer = false;
            AwayTeamPlayers[i].ParticleHighlightObjects[1].SetActive(false);
        }

        if (IsPlayerHome) {
            HomeTeamPlayers[playerID].SelectedPlayer = true;
            HomeTeamPlayers[playerID].ParticleHighlightObjects[1].SetActive(true);

            SelectedPlayer = HomeTeamPlayers[playerID];
        }
        else {
            AwayTeamPlayers[playerID].SelectedPlayer = true;
            AwayTeamPlayers[playerID].ParticleHighlightObjects[1].SetActive(true);

            SelectedPlayer = AwayTeamPlayers[playerID];
        }
    }

    /// <summary>
    /// Accepts a player from either team. The chosen player gets highlight 1 with highlight 0 off,
    /// and every other player shows highlight 0.
    /// </summary>
    public void SelectPlayer(PlayerController playerController) {
        for (int i = 0; i < 5; i++) {
            HomeTeamPlayers[i].SelectedPlayer = false;
            HomeTeamPlayers[i].ParticleHighlightObjects[0].SetActive(true);
            HomeTeamPlayers[i].ParticleHighlightObjects[1].SetActive(false);

            AwayTeamPlayers[i].SelectedPlayer = false;
            AwayTeamPlayers[i].ParticleHighlightObjects[0].SetActive(true);
            AwayTeamPlayers[i].ParticleHighlightObjects[1].SetActive(false);
        }

        playerController.SelectedPlayer = true;
        playerController.ParticleHighlightObjects[0].SetActive(false);
        playerController.ParticleHighlightObjects[1].SetActive(true);
        SelectedPlayer = playerController;
    }

    /// <summary>
    /// Unlike UpdateSelectedPlayer this includes index 0; ties go to the lower index because
    /// OrderBy is stable.
    /// </summary>
    public PlayerController ClosestPlayerFromBall(bool homeTeam) {
        List<playerDistance> fullList = new List<playerDistance>();
        if (homeTeam) {
            for (int i = 0; i < 5; i++) {
                fullList.Add(new playerDistance {
                    playerID = i,
                    distance = (BallTransform.position - HomeTeamPlayers[i].transform.position).magnitude
                });
            }

            fullList = fullList.OrderBy(x => x.distance).ToList();
            return HomeTeamPlayers[fullList[0].playerID];
        }
        else {
            for (int i = 0; i < 5; i++) {
                fullList.Add(new playerDistance {
                    playerID = i,
                    distance = (BallTransform.position - AwayTeamPlayers[i].transform.position).magnitude
                });
            }

            fullList = fullList.OrderBy(x => x.distance).ToList();
            return AwayTeamPlayers[fullList[0].playerID];
        }
    }

    /// <summary>
    /// Picks the outfield teammate whose nearest opponent is farthest: ordering is descending by
    /// ClosestOpponent, so the teammate with the largest ClosestOpponent value comes first.
    /// Teammates whose ray first hits a layer 9 collider within 12 units are skipped, as are those
    /// the ray hits nothing for. If every candidate is dropped, thisPlayer is returned.
    /// </summary>
    public PlayerController FreestPlayerFromOpponents(bool homeTeam, PlayerController thisPlayer) {
        List<playerDistance> fullList = new List<playerDistance>();
        if (homeTeam) {
            // Only indices 1 to 4 are candidates. The ClosestOpponent values read here come from
            // the last UpdateClosestOpponent pass, which can be up to half a second old.
            for (int i = 1; i < 5; i++) {
                RaycastHit hit;
                // The ray starts at thisPlayer and has no length limit, and only its first hit is
                // tested against the layer and the 12 unit range.
                if (Physics.Raycast(thisPlayer.transform.position, HomeTeamPlayers[i].transform.position - thisPlayer.transform.position, out hit)) {
                    if (hit.collider.gameObject.layer == 9 && hit.distance < 12f) {
                        continue;
                    }
                    fullList.Add(new playerDistance {
                        playerID = i,
                        distance = HomeTeamPlayers[i].ClosestOpponent
                    });
                }
            }

            fullList = fullList.OrderByDescending(x => x.distance).ToList();

            if (fullList.Count > 0 && fullList[0] != null) {
                return HomeTeamPlayers[fullList[0].playerID];
            }
            else {
                return thisPlayer;
            }
        }
        else {
            for (int i = 1; i < 5; i++) {
                RaycastHit hit;
                if (Physics.Raycast(thisPlayer.transform.position, AwayTeamPlayers[i].transform.position - thisPlayer.transform.position, out hit)) {
                    if (hit.collider.gameObject.layer == 8 && hit.distance < 12f) {
                        continue;
                    }
                    fullList.Add(new playerDistance {
                        playerID = i,
                        distance = AwayTeamPlayers[i].ClosestOpponent
                    });
                }
            }

            fullList = fullList.OrderByDescending(x => x.distance).ToList();

            if (fullList.Count > 0 && fullList[0] != null) {
                return AwayTeamPlayers[fullList[0].playerID];
            }
            else {
                return thisPlayer;
            }
        }
    }

    /// <summary>
    /// Uses the same ray filter as FreestPlayerFromOpponents, but ranks the remaining teammates 1
    /// to 4 in ascending order of distance. Home players are measured to AwayGoalTransform[0] and
    /// away players to HomeGoalTransform[0]. The nearest is returned, or thisPlayer when none
    /// remain.
    /// </summary>
    public PlayerController ClosestPlayerFromGoal(bool homeTeam, PlayerController thisPlayer) {
        List<playerDistance> fullList = new List<playerDistance>();
        if (homeTeam) {
            for (int i = 1; i < 5; i++) {
                RaycastHit hit;
                if (Physics.Raycast(thisPlayer.transform.position, HomeTeamPlayers[i].transform.position - thisPlayer.transform.position, out hit)) {
                    // A first hit nearer than 12 units on layer 9 for the home team, or layer 8
                    // for the away team, drops that teammate.
                    if (hit.collider.gameObject.layer == 9 && hit.distance < 12f) {
                        continue;
                    }
                    fullList.Add(new playerDistance {
                        playerID = i,
                        distance = (AwayGoalTransform[0].position - HomeTeamPlayers[i].transform.position).magnitude
                    });
                }
            }

            fullList = fullList.OrderBy(x => x.distance).ToList();

            if (fullList.Count > 0 && fullList[0] != null) {
                return HomeTeamPlayers[fullList[0].playerID];
            }
            else {
                return thisPlayer;
            }

        }
        else {
            for (int i = 1; i < 5; i++) {
                RaycastHit hit;
                if (Physics.Raycast(thisPlayer.transform.position, AwayTeamPlayers[i].transform.position - thisPlayer.transform.position, out hit)) {
                    if (hit.collider.gameObject.layer == 8 && hit.distance < 12f) {
                        continue;
                    }
                    fullList.Add(new playerDistance {
                        playerID = i,
                        distance = (HomeGoalTransform[0].position - AwayTeamPlayers[i].transform.position).magnitude
                    });
                }
            }

            fullList = fullList.OrderBy(x => x.distance).ToList();

            if (fullList.Count > 0 && fullList[0] != null) {
                return AwayTeamPlayers[fullList[0].playerID];
            }
            else {
                return thisPlayer;
            }
        }
    }

    /// <summary>
    /// Returns the player whose bearing from currentPosition is closest to initialDirection. The
    /// 180 degree start means any player is accepted unless every angle is exactly 180, in which
    /// case SelectedPlayer is returned. The player standing at currentPosition, the passer, is
    /// left out: his zero vector would give an angle of 0.
    /// </summary>
    public PlayerController MinorAnglePlayer(bool homeTeam, Vector3 initialDirection, Vector3 currentPosition) {
        float minorAngle = 180f;
        // As the fallback, SelectedPlayer may belong to either team, whatever homeTeam says.
        PlayerController targetPlayer = SelectedPlayer;
        if (homeTeam) {
            for (int i = 0; i < 5; i++) {
                // Unity's Vector3 != is an approximate comparison, so a player within a tiny
                // distance of currentPosition is skipped as well.
                if (HomeTeamPlayers[i].transform.position != currentPosition
                    && Vector3.Angle(initialDirection, HomeTeamPlayers[i].transform.position - currentPosition) < minorAngle) {
                    minorAngle = Vector3.Angle(initialDirection, HomeTeamPlayers[i].transform.position - currentPosition);
                    targetPlayer = HomeTeamPlayers[i];
                }
            }
        }
        else {
            for (int i = 0; i < 5; i++) {
                if (AwayTeamPlayers[i].transform.position != currentPosition
                    && Vector3.Angle(initialDirection, AwayTeamPlayers[i].transform.position - currentPosition) < minorAngle) {
                    minorAngle = Vector3.Angle(initialDirection, AwayTeamPlayers[i].transform.position - currentPosition);
                    targetPlayer = AwayTeamPlayers[i];
                }
            }
        }

        return targetPlayer;
    }

    /// <summary>
    /// Picks the target among AwayGoalTransform for the home team, or HomeGoalTransform otherwise,
    /// whose bearing from currentPosition is nearest to initialDirection. Example: angles of 30, 10
    /// and 45 degrees select index 1. The strict &lt; keeps the earlier index on a tie. If every
    /// angle is exactly 180, the result stays Vector3.zero.
    /// </summary>
    public Vector3 MinorAngleGoalTarget(bool homeTeam, Vector3 initialDirection, Vector3 currentPosition) {
        float minorAngle = 180f;
        Vector3 targetPosition = Vector3.zero;

        if (homeTeam) {
            for (int i = 0; i < 3; i++) {
                if (Vector3.Angle(initialDirection, AwayGoalTransform[i].transform.position - currentPosition) < minorAngle) {
                    minorAngle = Vector3.Angle(initialDirection, AwayGoalTransform[i].transform.position - currentPosition);
                    targetPosition = AwayGoalTransform[i].transform.position;
                }
            }
        }
        else {
            for (int i = 0; i < 3; i++) {
                if (Vector3.Angle(initialDirection, HomeGoalTransform[i].transform.position - currentPosition) < minorAngle) {
                    minorAngle = Vector3.Angle(initialDirection, HomeGoalTransform[i].transform.position - currentPosition);
                    targetPosition = HomeGoalTransform[i].transform.position;
                }
            }
        }

        return targetPosition;
    }

    /// <summary>
    /// When the user's team lacks the ball, the press cycles the selection near the ball. When it
    /// has the ball, the selected player's PassPending runs as a coroutine hosted on this
    /// component. Either way SelectedPlayer must already be set, as RunMatch does.
    /// </summary>
    public void GreenButtonClick() {
        if (IsPlayerHome != IsHomeBall) {
            UpdateSelectedPlayer(true);
        }
        else {
            StartCoroutine(SelectedPlayer.PassPending());
        }
    }

    /// <summary>
    /// Without the ball, the press tackles at most once per 3 seconds. ResetTackleButton raises
    /// JustTackle before PerformTackle runs, so a second press in that window does nothing. With
    /// the ball, the press starts the selected player's ShootPending coroutine.
    /// </summary>
    public void BlueButtonClick() {
        if (IsPlayerHome != IsHomeBall) {
            if (!JustTackle) {
                StartCoroutine("ResetTackleButton");
                SelectedPlayer.PerformTackle();
            }
        }
        else {
            StartCoroutine(SelectedPlayer.ShootPending());
        }
    }


    #region Coroutines
    IEnumerator ResetTackleButton() {
        JustTackle = true;
        yield return new WaitForSeconds(3f);
        JustTackle = false;
    }

    IEnumerator UpdateBallLagPosition() {
        yield return new WaitForSeconds(2f);

        // A snapshot of the ball's position, in a Transform of its own, so BallTransformLag reads
        // where the ball was at the last refresh.
        if (BallTransformLag == BallTransform) {
            BallTransformLag = new GameObject("BallTransformLag").transform;
        }
        BallTransformLag.position = BallTransform.position;

        // Starting a fresh coroutine instead of looping gives one refresh every 2 seconds. The
        // first refresh comes 2 seconds after Start, so until then BallTransformLag keeps its
        // assigned position.
        StartCoroutine(UpdateBallLagPosition());
    }

    /// <summary>
    /// Every half second, stores for each player the smallest distance to any of the five
    /// opponents, starting from 100. If no opponent is nearer than 100, the old ClosestOpponent
    /// stays. Example: opponents at 7, 3 and 5 store 7, then 3, and 5 is not smaller.
    /// DistanceFromGoal is measured to the other team's goal array at index 0.
    /// </summary>
    IEnumerator UpdateClosestOpponent() {
        yield return new WaitForSeconds(.5f);

        for (int j = 0; j < 5; j++) {
            float dist = 100f;
            for (int k = 0; k < 5; k++) {
                if ((HomeTeamPlayers[j].transform.position - AwayTeamPlayers[k].transform.position).magnitude < dist) {
                    HomeTeamPlayers[j].ClosestOpponent = (HomeTeamPlayers[j].transform.position - AwayTeamPlayers[k].transform.position).magnitude;
                    dist = HomeTeamPlayers[j].ClosestOpponent;
                }

                HomeTeamPlayers[j].DistanceFromGoal = (AwayGoalTransform[0].position - HomeTeamPlayers[j].transform.position).magnitude;
            }
        }

        for (int j = 0; j < 5; j++) {
            float dist = 100f;
            for (int k = 0; k < 5; k++) {
                if ((AwayTeamPlayers[j].transform.position - HomeTeamPlayers[k].transform.position).magnitude < dist) {
                    AwayTeamPlayers[j].ClosestOpponent = (AwayTeamPlayers[j].transform.position - HomeTeamPlayers[k].transform.position).magnitude;
                    dist = AwayTeamPlayers[j].ClosestOpponent;
                }

                AwayTeamPlayers[j].DistanceFromGoal = (HomeGoalTransform[0].position - AwayTeamPlayers[j].transform.position).magnitude;
            }
        }

        StartCoroutine(UpdateClosestOpponent());
    }

    /// <summary>
    /// True credits HomeScore; BallObject passes true for a layer 12 trigger and false for layer
    /// 11. The score and scoreboard change at once, and the restart follows in GoalScoredCoroutine.
    /// </summary>
    public void GoalScored(bool isHomeGoal) {
        if (isHomeGoal) {
            gameController.HomeScore++;
        }
        else {
            gameController.AwayScore++;
        }

        gameController.UpdateScoreBoard();

        StartCoroutine(GoalScoredCoroutine(isHomeGoal));
    }

    /// <summary>
    /// Holds IsGoalScored for about 3 seconds. The first 2 seconds play animations, sounds,
    /// particles and panel 18. Then comes a reset that hands the ball to the other side, and 1 more
    /// second before JustCollide is cleared. Example: isHomeGoal true calls ResetPlayers(false),
    /// which places AwayTeamPlayers[4] at the centre.
    /// </summary>
    IEnumerator GoalScoredCoroutine(bool isHomeGoal) {
        IsGoalScored = true;

        for (int i = 0; i < 5; i++) {
            if (isHomeGoal) {
                HomeTeamPlayers[i].GetComponentInChildren<Animator>().SetTrigger("celebrate");
                AwayTeamPlayers[i].GetComponentInChildren<Animator>().SetTrigger("suffering");
            }
            else {
                HomeTeamPlayers[i].GetComponentInChildren<Animator>().SetTrigger("suffering");
                AwayTeamPlayers[i].GetComponentInChildren<Animator>().SetTrigger("celebrate");
            }
        }

        gameController.AudioSources[5].Play();
        gameController.AudioSources[2].Play();
        gameController.GoalParticles.Play();

        guiManager.EnablePanel(18);

        yield return new WaitForSeconds(2f);

        ResetPlayers(!isHomeGoal);

        for (int i = 0; i < 5; i++) {
            HomeTeamPlayers[i].GetComponentInChildren<Animator>().ResetTrigger("run");
            HomeTeamPlayers[i].GetComponentInChildren<Animator>().SetTrigger("idle");
            AwayTeamPlayers[i].GetComponentInChildren<Animator>().ResetTrigger("run");
            AwayTeamPlayers[i].GetComponentInChildren<Animator>().SetTrigger("idle");
        }

        BallTransform.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        BallTransform.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        BallTransform.position = new Vector3(0f, .5f, 0f);

        guiManager.DisablePanel(18);
        gameController.AudioSources[2].Play();

        yield return new WaitForSeconds(1f);

        IsGoalScored = false;
        // Cleared last, so a trigger contact during the reset is ignored instead of scoring or
        // exiting again.
        BallTransform.gameObject.GetComponent<BallObject>().JustCollide = false;
    }

    /// <summary>
    /// IsBallExit rises here, before the coroutine's first wait, and stays up for about 2 seconds.
    /// </summary>
    public void BallSideExit(Vector3 exitPosition) {
        IsBallExit = true;
        StartCoroutine(BallSideExitCoroutine(exitPosition));
    }

    IEnumerator BallSideExitCoroutine(Vector3 exitPosition) {
        gameController.AudioSources[2].Play();

        // Possession goes to the team that did not touch the ball last.
        IsHomeBall = !LastPlayerTouch.HomePlayer;

        yield return new WaitForSeconds(1f);

        BallTransform.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        BallTransform.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // The ball returns to the line z = 10 or -10 on the side it left, at the exit x. The team
        // that did not touch last puts index 4 0.7 outside the line with PassOnFirstTouch, and
        // index 1 2 units inside. Example: exit z 10.3 gives ball 10, kicker 10.7, receiver 8;
        // exit z -10.4 gives -10, -10.7, -8. An exit at z exactly 0 counts as the negative side.
        float lineZ = (exitPosition.z > 0f ? 10f : -10f);
        BallTransform.position = new Vector3(exitPosition.x, .5f, lineZ);
        float kickerPositionOffset = (exitPosition.z > 0f ? .7f : -.7f);
        float receiverPositionOffset = (exitPosition.z > 0f ? -2f : 2f);

        if (LastPlayerTouch.HomePlayer) {
            AwayTeamPlayers[4].transform.position = new Vector3(exitPosition.x, .84f, lineZ + kickerPositionOffset);
            AwayTeamPlayers[1].transform.position = new Vector3(exitPosition.x, .84f, lineZ + receiverPositionOffset);
            AwayTeamPlayers[4].PassOnFirstTouch = true;
        }
        else {
            HomeTeamPlayers[4].transform.position = new Vector3(exitPosition.x, .84f, lineZ + kickerPositionOffset);
            HomeTeamPlayers[1].transform.position = new Vector3(exitPosition.x, .84f, lineZ + receiverPositionOffset);
            HomeTeamPlayers[4].PassOnFirstTouch = true;
        }

        yield return new WaitForSeconds(1f);

        BallTransform.gameObject.GetComponent<BallObject>().JustCollide = false;
        IsBallExit = false;
    }

    public void BallBottomExit(bool isHomeSide, Vector3 exitPosition) {
        IsBallExit = true;
        StartCoroutine(BallBottomExitCoroutine(isHomeSide, exitPosition));
    }

    /// <summary>
    /// Four outcomes depend on isHomeSide and who touched last. A home-side exit after a home
    /// touch, or an away-side exit after an away touch, sets IsCorner and moves the ball and the
    /// other team's index 1. The other two pairs set IsGoalkeeperBall and start
    /// GoalkeeperDefendCoroutine on index 0 of the team whose side the ball left, without moving
    /// the ball here.
    /// </summary>
    IEnumerator BallBottomExitCoroutine(bool isHomeSide, Vector3 exitPosition) {
        gameController.AudioSources[2].Play();

        IsHomeBall = !LastPlayerTouch.HomePlayer;

        if ((isHomeSide && LastPlayerTouch.HomePlayer) || (!isHomeSide && !LastPlayerTouch.HomePlayer)) {
            IsCorner = true;
        }

        yield return new WaitForSeconds(1f);

        BallTransform.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        BallTransform.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // Exit z below 0 picks the z -10 spot, and z 0 or above picks z 10. Example: exit z -3.2
        // on the home side after a home touch puts the ball at (-20, 0.5, -10) and
        // AwayTeamPlayers[1] at (-20, 0.84, -11).
        bool isBanchSide = false;
        if (exitPosition.z < 0f) {
            isBanchSide = true;
        }
        else {
            isBanchSide = false;
        }

        if (isHomeSide && LastPlayerTouch.HomePlayer) {
            if (isBanchSide) {
                BallTransform.position = new Vector3(-20f, .5f, -10f);
                AwayTeamPlayers[1].transform.position = new Vector3(-20f, .84f, -11f);
                AwayTeamPlayers[1].PassOnFirstTouch = true;
            }
            else {
                BallTransform.position = new Vector3(-20f, .5f, 10f);
                AwayTeamPlayers[1].transform.position = new Vector3(-20f, .84f, 11f);
                AwayTeamPlayers[1].PassOnFirstTouch = true;
            }
        }
        else if (!isHomeSide && !LastPlayerTouch.HomePlayer) {
            if (isBanchSide) {
                BallTransform.position = new Vector3(20f, .5f, -10f);
                HomeTeamPlayers[1].transform.position = new Vector3(20f, .84f, -11f);
                HomeTeamPlayers[1].PassOnFirstTouch = true;
            }
            else {
                BallTransform.position = new Vector3(20f, .5f, 10f);
                HomeTeamPlayers[1].transform.position = new Vector3(20f, .84f, 11f);
                HomeTeamPlayers[1].PassOnFirstTouch = true;
            }
        }
        else if (isHomeSide && !LastPlayerTouch.HomePlayer) {
            IsGoalkeeperBall = true;
            StartCoroutine(HomeTeamPlayers[0].GoalkeeperDefendCoroutine());
        }
        else if (!isHomeSide && LastPlayerTouch.HomePlayer) {
            IsGoalkeeperBall = true;
            StartCoroutine(AwayTeamPlayers[0].GoalkeeperDefendCoroutine());
        }

        yield return new WaitForSeconds(1f);

        // IsBallExit and IsCorner drop together about 2 seconds after the exit; JustCollide is
        // cleared after them.
        IsBallExit = false;
        IsCorner = false;

        BallTransform.gameObject.GetComponent<BallObject>().JustCollide = false;
    }
    #endregion

    /// <summary>
    /// Pairs a team array index with a sort key. The key is a distance to the ball or a goal, or a
    /// ClosestOpponent value in FreestPlayerFromOpponents.
    /// </summary>
    public class playerDistance {
        public int playerID { get; set; }
        public float distance { get; set; }
    }
}
