/*
 * Passes the ball's trigger contacts to MatchController and can pin the ball to ParentTransform
 * every frame. Entering a layer 10 to 14 trigger calls a side exit, GoalScored(false),
 * GoalScored(true), or a bottom exit with true or false. It also sets JustCollide, so later
 * contacts are ignored until a MatchController coroutine clears it.
 */
using UnityEngine;

public class BallObject : MonoBehaviour {
    MatchController matchController;
    public bool JustCollide;
    public bool FollowParent;
    public Transform ParentTransform;

    // Use this for initialization
    void Start() {
        // Read in Start, after MatchController.Awake has set instance.
        matchController = MatchController.instance;
    }

    // Update is called once per frame
    void Update() {
        if (FollowParent) {
            // ParentTransform must be assigned whenever FollowParent is true.
            transform.position = ParentTransform.position;
        }
    }

    void OnTriggerEnter(Collider collider) {
        if (JustCollide) {
            return;
        }

        //Ball exit
        if (collider.gameObject.layer == 10) {
            JustCollide = true;
            
            matchController.BallSideExit(transform.position);
        }
        else if (collider.gameObject.layer == 11) {
            JustCollide = true;

            matchController.GoalScored(false);
        }
        else if (collider.gameObject.layer == 12) {
            JustCollide = true;

            matchController.GoalScored(true);
        }
        else if (collider.gameObject.layer == 13) {
            JustCollide = true;

            matchController.BallBottomExit(true, transform.position);
        }
        else if(collider.gameObject.layer == 14) {
            JustCollide = true;

            matchController.BallBottomExit(false, transform.position);
        }
    }
}
