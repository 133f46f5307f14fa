using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the score and its scoreboard, the match sounds and the goal particles.
/// </summary>
public class GameController : MonoBehaviour {
    public static GameController instance;

    public int HomeScore;
    public int AwayScore;
    public Text ScoreBoard;
    public AudioSource[] AudioSources;
    public ParticleSystem GoalParticles;

    void Awake() {
        instance = this;
    }

    public void UpdateScoreBoard() {
        ScoreBoard.text = HomeScore + " - " + AwayScore;
    }
}
