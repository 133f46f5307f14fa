using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Runs one player each frame: facing and animation, movement toward bench, exit, ball, joystick or
/// formation point, and the choice made on touching the ball.
/// </summary>
public class PlayerController : MonoBehaviour {

	private MatchController matchController;
	private GameController gameController;
	public float PlayerSpeed = 4.0f;
	private Collider ballCollider;
	private Animator playerAnimator;
	public bool SelectedPlayer = false;
	public bool HomePlayer = false;
	public bool Tackled = false;
	public bool Tackling = false;
	public bool IsPassPending = false;
	public bool IsShootPending = false;
	public bool PassOnFirstTouch = false;
	public bool IsGoalkeeper = false;
	public Transform InitialPosition;
	public Transform AttackPosition;
	public Transform DefensePosition;
	public Transform GoalkeeperBallParent;
	public float ClosestOpponent;
	public float DistanceFromGoal;
	private int BallInPlayerCount = 0;
	//vector to store the collision direction
	public Vector3 CollidingDirection;
	public Vector3 PlayerVelocity;
	public Vector3 PlayerLastPosition;
	public int BallTouches = 0;
	public GameObject[] ParticleHighlightObjects;
	// Use this for initialization
	void Start () {
		//find reference scripts and components
		matchController = MatchController.instance;
		gameController = GameController.instance;
		ballCollider = matchController.BallTransform.gameObject.GetComponent<Collider> ();
		playerAnimator = GetComponentInChildren<Animator> ();

	}
	
	// Update is called once per frame
	void Update () {

		//start the player lookRotation
		Quaternion LookRotation;
		Vector3 direction = Vector3.zero;
		Vector3 directionToBall = matchController.BallTransform.position - this.transform.position;
		// Velocity comes from this frame's position change with y dropped, so it includes pushes.
		// For example, 0.1 units in 0.02 s gives 5.
		Vector3 velDir = (transform.position - PlayerLastPosition) ;
		velDir = new Vector3 (velDir.x, 0,velDir.z);
		PlayerLastPosition = transform.position;
		PlayerVelocity = velDir / Time.deltaTime;
		//if it isn't a goalkeeper to force to look at the ball when it's near of the player
		//when tackled and when the goal isn't scored
		if (!IsGoalkeeper && !Tackled && !matchController.IsGoalScored) {
			// Above 1 unit/s the player counts as running and faces its movement; below that, it
			// faces the ball.
			if(PlayerVelocity.magnitude > 1){
				playerAnimator.SetTrigger("run");
				//transform of velocity direction to rotation
				LookRotation = Quaternion.LookRotation(velDir);
				//Translate the player rotation from animator to the rotation
				playerAnimator.transform.rotation = Quaternion.RotateTowards (playerAnimator.transform.rotation,LookRotation, 360 * Time.deltaTime);
			}else{
				playerAnimator.SetTrigger("idle");
				//with the player idle force the look rotation to the ball
				Vector3 dirBall = new Vector3 (directionToBall.x, 0,directionToBall.z);
				LookRotation = Quaternion.LookRotation (dirBall);
				playerAnimator.transform.rotation = Quaternion.RotateTowards (playerAnimator.transform.rotation,LookRotation, 360 * Time.deltaTime);
			}
			//if it's a goalkeeper force to look at the vector(0,0,0) when it's out of the possession of ball
			//passing between other players
		}else if(IsGoalkeeper){
			//if is ball, but not possession flattens
			if(!matchController.IsGoalkeeperBall && directionToBall.magnitude  < 2){ 
				playerAnimator.SetTrigger("goalkeeper-flatten");
				//the player is looking for the ball when the ball is with him
			}else if(matchController.IsGoalkeeperBall || matchController.IsBallExit) {
				// The goalkeeper faces the world origin while holding the ball or during a
				// restart.
				LookRotation = Quaternion.LookRotation(Vector3.zero - this.transform.position);
				playerAnimator.transform.rotation = Quaternion.RotateTowards (playerAnimator.transform.rotation,LookRotation, 360 * Time.deltaTime);
			}else if(!matchController.IsGoalkeeperBall && PlayerVelocity.magnitude < 2) {
				playerAnimator.SetTrigger("goalkeeper-idle");
				//with the player idle force the look rotation to the ball
				LookRotation = Quaternion.LookRotation (directionToBall);
				playerAnimator.transform.rotation = Quaternion.RotateTowards (playerAnimator.transform.rotation,LookRotation, 360 * Time.deltaTime);
				//if the goalkeeper is far of the ball and running
			}else if(PlayerVelocity.magnitude  >= 2 && directionToBall.magnitude  >= 2 && !matchController.IsBallExit){
				playerAnimator.SetTrigger("run");
				LookRotation = Quaternion.LookRotation(velDir);
				playerAnimator.transform.rotation = Quaternion.RotateTowards (playerAnimator.transform.rotation,LookRotation, 360 * Time.deltaTime);
			}else if(directionToBall.magnitude >= 2){// if the goalkeeper is with no velocity but is too far of the ball
				playerAnimator.SetTrigger("goalkeeper-idle");
				LookRotation = Quaternion.LookRotation(Vector3.zero - this.transform.position);
				playerAnimator.transform.rotation = Quaternion.RotateTowards (playerAnimator.transform.rotation,LookRotation, 360 * Time.deltaTime);
			}
		}
		//if it is to go the banch, do it!
		if(matchController.GoToBanch){
			if(HomePlayer){
				direction = matchController.HomeBanchTransform.position - this.transform.position;
			}else{
				direction = matchController.AwayBanchTransform.position - this.transform.position;
			}
			//add the repulsion of itens colliding
			direction = direction.normalized + CollidingDirection;
			direction *= PlayerSpeed;
			direction = new Vector3(direction.x,0,direction.z);
			this.transform.Translate(direction * Time.deltaTime);
			//else if it is to goTo the exit to finish the match, do it!
		}else if(matchController.GoToExit){
			direction = matchController.ExitTransform.position - this.transform.position;
			direction = direction.normalized + CollidingDirection;
			direction *= PlayerSpeed;
			direction = new Vector3(direction.x,0,direction.z);
			this.transform.Translate(direction * Time.deltaTime);
		}
		//else, if the match isn't alive, return to the initial position
		//and stop
		if(!matchController.PlayingMatch || Tackled){

			direction = CollidingDirection;
			direction *= PlayerSpeed;
			direction = new Vector3(direction.x,0,direction.z);
			this.transform.Translate(direction * Time.deltaTime);
			//else, AI or human control is on! Do it!	
		}else{
			if(matchController.IsGoalScored){
				return;
			}
			if(PassOnFirstTouch && matchController.IsBallExit){
				return;
			}
			// Height is pinned to 0.84 every frame so translations and pushes never change it.
			this.transform.position = new Vector3(this.transform.position.x, 0.84f , this.transform.position.z);
			//calculate the player direction to ball direction
			//if it is player selected, transform the joystick input in it's direction
			Vector3 ballLagDir = matchController.BallTransformLag.position - this.transform.position;
			// A tackling player whose side lacks possession charges the ball at four times speed
			// and skips the rest.
			if(Tackling && matchController.IsHomeBall != HomePlayer){
				direction = directionToBall.normalized + CollidingDirection;
				direction *= PlayerSpeed * 4;
				direction = new Vector3(direction.x,0,direction.z);
				this.transform.Translate(direction * Time.deltaTime);
				return;
			}
			// Within 1 unit of a ball last touched by an opponent, a tackle starts when
			// ClosestPlayerFromBall(!HomePlayer) is within 1.5 of the ball.
			if(directionToBall.magnitude < 1 && !Tackling && matchController.LastPlayerTouch != null
				&& matchController.LastPlayerTouch.HomePlayer != HomePlayer ){
				if((matchController.BallTransform.position - matchController.ClosestPlayerFromBall(!HomePlayer).gameObject
					.transform.position).magnitude <= 1.5){
					PerformTackle ();
				}

		}


			// Priority: last toucher keeps dribbling, then this side's closest player chases the
			// lagged ball, then the selected player follows the joystick. Goalkeepers in a restart
			// or holding the ball get no direction of their own. Everyone else heads to a
			// formation point.
			if(directionToBall.magnitude < 3 && matchController.LastPlayerTouch == this
				&& !matchController.IsBallExit && !matchController.IsGoalkeeperBall){
				direction = directionToBall;
				//else if it's a opponent of the last player touch, do the AI
			} else if( matchController.ClosestPlayerFromBall(HomePlayer) == this
			          && !matchController.IsBallExit && !matchController.IsGoalkeeperBall){
				direction = ballLagDir;
			} else if(SelectedPlayer && !matchController.IsBallExit && !matchController.IsGoalkeeperBall){//player selected to receive the joystick
				float x = UltimateJoystick.GetHorizontalAxis("Joystick");
				float y = UltimateJoystick.GetVerticalAxis("Joystick");
				direction = new Vector3(x,0,y);
				//else, if it's a goalkeeper and the ball goes to exit, follow the ball!
			}else if(IsGoalkeeper && matchController.IsBallExit){
				
			}else if(IsGoalkeeper && matchController.IsGoalkeeperBall){
				//else, just follow the strategy
			}else{
				if(matchController.IsHomeBall){
					//if it's home team with ball and it is on exit case, based on the ball x position, 
					//ball sees to defense or attack position
					if(HomePlayer){
						if(matchController.IsBallExit && !matchController.IsCorner){
							// On a non-corner restart, the ball's x sign picks defence or attack;
							// the away side mirrors this.
							if(matchController.BallTransform.position.x < 0){
								// Every formation target adds a fifth of the vector to the ball,
								// so 10 units from the ball shifts it by 2.
								direction = DefensePosition.position - this.transform.position + directionToBall * 0.2f;
							}else{
								direction = AttackPosition.position - this.transform.position + directionToBall * 0.2f;
							}
							//if it's the goalkeeper get the same, but to defense position
						}else if(matchController.IsGoalkeeperBall){
							
							direction = DefensePosition.position - this.transform.position + directionToBall * 0.2f; 
							//default to attack
						}else{
							direction = AttackPosition.position - this.transform.position + directionToBall * 0.2f; 
						}
						//else if it's the away team, sees to defense
					}else{
						direction = DefensePosition.position - this.transform.position  + directionToBall * 0.2f;
					}
					//if it's not home ball
				}else if(!matchController.IsHomeBall){
					//if its the home team sees to defense
					if(HomePlayer){
						direction = DefensePosition.position - this.transform.position + directionToBall * 0.2f;
						//else if it's in the ball exit
					}else if(matchController.IsBallExit  && !matchController.IsCorner){
						//see the same of home team, but reversed
						if(matchController.BallTransform.position.x > 0){
							direction = DefensePosition.position - this.transform.position + directionToBall * 0.2f;
						}else{
							direction = AttackPosition.position - this.transform.position + directionToBall * 0.2f;
						}
						//the same to the goalkeeper
					}else if (matchController.IsGoalkeeperBall){
						direction = DefensePosition.position - this.transform.position + directionToBall * 0.2f;
						//else, the same to an attacker in away
					}else{
						direction = AttackPosition.position - this.transform.position + directionToBall * 0.2f;
					}
				}
			}
			
			
			// Length is capped at 1 only when longer, so the player slows near the target. At 0.5
			// away it moves at half speed.
			if(direction.magnitude > 1){
				direction = direction.normalized;
			}
			
			direction *= PlayerSpeed;
			// Here the push is added after speed scaling, so PlayerSpeed does not multiply it.
			direction = new Vector3(direction.x,0,direction.z) + CollidingDirection;
			
			this.transform.Translate(direction * Time.deltaTime);
		}
	}

	//reset the player position
	public void ResetPlayer(){
		this.transform.position = InitialPosition.position;
		Tackled = false;
		playerAnimator.SetTrigger ("idle");
	}
	//handle the colliders
	void OnTriggerEnter(Collider collider){
		// Contacts are ignored while tackled or during a restart.
		if (Tackled || matchController.IsBallExit) {
			return;
		}
		//if the colliders is from a player or goalpost, set the target to avoid the collision
		if (collider.gameObject.layer == 9 || collider.gameObject.layer ==8 ) {
			CollidingDirection = (this.transform.position - collider.transform.position).normalized;
			// StopCoroutine by name only stops coroutines started by name, so both calls must stay
			// string based. Restarting extends the 0.1 s push while contact lasts.
			StopCoroutine("CollidingCoroutine");
			StartCoroutine("CollidingCoroutine");
		} 
		//if is the ball, collide
		if(collider == ballCollider){
			// A fresh entry resets the stay counter and is handled at once.
			BallInPlayerCount = 0;
			BallCollide(collider);
		}
	}

	//the same, but for stay case
	void OnTriggerStay(Collider collider){
		if (Tackled || matchController.IsBallExit) {
			return;
		}
		if (collider.gameObject.layer == 9 || collider.gameObject.layer ==8) {
			CollidingDirection = (this.transform.position - collider.transform.position).normalized;
			StopCoroutine("CollidingCoroutine");
			StartCoroutine("CollidingCoroutine");
		}
		//this case uses a few delay before the ball collide, to avoid overlaps on the controles
		if(collider == ballCollider){
			// A ball resting in the trigger is handled again only every 15 stay callbacks, about
			// 0.3 s at a 0.02 s physics step.
			BallInPlayerCount++;
			if(BallInPlayerCount >= 15){
				BallInPlayerCount = 0;
				BallCollide(collider);

			}
		}

	}


	/// <summary>
	/// Picks what happens to the ball: tackle, joystick pass, shot or dribble, keeper catch or
	/// parry, or AI shot, pass or dribble. Afterwards this player's side gets possession.
	/// </summary>
	void BallCollide(Collider collider){
		//get the ball rigidbody and the direction of the ball
		Rigidbody ballRB = collider.attachedRigidbody;
		Vector3 ballDirection = (collider.transform.position - this.transform.position).normalized;
		//marks a pass that already selected the receiving teammate
		bool receiverSelected = false;
		// Speed is read before the ball is stopped because the goalkeeper branch tests it.
		float lastVelocity = ballRB.velocity.magnitude;
		BallInPlayerCount = 0;
		// Field players and first-touch passers stop the ball before redirecting it; a goalkeeper
		// keeps the incoming speed.
		if(!IsGoalkeeper || PassOnFirstTouch){
			ballRB.velocity = Vector3.zero;
			ballRB.angularVelocity = Vector3.zero;
		}
		PlayerController freestPlayer  = matchController.FreestPlayerFromOpponents(HomePlayer,this);
		PlayerController closestPlayer = matchController.ClosestPlayerFromGoal(HomePlayer,this);
		//tackling goes priority
		if(Tackling){
			// The ball is knocked on at 12 away from the tackler, and the previous toucher is
			// stunned for 1 s.
			ballRB.velocity = ballDirection * 12;
			if(matchController.LastPlayerTouch != this){
				StartCoroutine(matchController.LastPlayerTouch.TackledCoroutine());
			}
			Tackling = false;
			//if it is the house is the player selected, receive the input from joystick based on world
		} else if(SelectedPlayer){
			float x = UltimateJoystick.GetHorizontalAxis("Joystick");
			float y = UltimateJoystick.GetVerticalAxis("Joystick");
			Vector3 normalizedJoyDir = new Vector3(x,0,y);
			//if the pass is in the first ball touch, set the velocity when colliding in the teammate
			if(PassOnFirstTouch){
				// A first-touch pass always goes to index 1 of the team list.
				ballDirection = (HomePlayer ? 
				                 matchController.HomeTeamPlayers[1].transform.position - this.transform.position: 
				                 matchController.AwayTeamPlayers[1].transform.position - this.transform.position).normalized;
				ballRB.velocity = ballDirection * 20;
				playerAnimator.SetTrigger("pass");
				gameController.AudioSources[4].Play();
				playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
				PassOnFirstTouch = false;
				BallTouches = 0;
				//else if it is a shoot, jut shoot to the goal target.
			}else if(IsShootPending){
				ballDirection = matchController.MinorAngleGoalTarget(HomePlayer,normalizedJoyDir, this.transform.position) - this.transform.position;
				ballDirection = ballDirection.normalized;
				ballRB.velocity = ballDirection * 35;
				playerAnimator.SetTrigger("shoot");
				gameController.AudioSources[4].Play();
				playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
				//else if the pass is, do a minor distance from joypad direction
			}else if(IsPassPending){
				// With no joystick input, the pass is aimed along the line from player to ball.
				if(normalizedJoyDir == Vector3.zero){
					normalizedJoyDir = ballRB.transform.position - this.transform.position;
				}
				PlayerController selectedPlayer = matchController.MinorAnglePlayer(HomePlayer, normalizedJoyDir, this.transform.position);
				ballDirection = selectedPlayer.transform.position - this.transform.position;
				ballDirection = ballDirection.normalized;
				ballRB.velocity = ballDirection * 20;
				playerAnimator.SetTrigger("pass");
				gameController.AudioSources[4].Play();
				playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
				matchController.SelectPlayer(selectedPlayer);
				matchController.LastPlayerTouch = selectedPlayer;
				// Set so the end block neither reselects over the receiver chosen above nor makes
				// the passer the last toucher.
				receiverSelected = true;
				//else, just pass the ball in joypad direction
			}else{
				// Plain dribble at speed 8 along the joystick; zero input leaves the ball stopped.
				ballDirection = normalizedJoyDir;
				ballRB.velocity = ballDirection * 8;
			}
			//if it is a goalkeeper perform based on the ball velocity
		}else if(IsGoalkeeper){
			//if is already goalkeeper ball, don't do anything
			if(matchController.IsGoalkeeperBall){
				
			}else if(lastVelocity < 15){ // defends the ball choosing the ball between the team players
				Debug.Log("Defende o Goleiro! " + lastVelocity);
				matchController.IsGoalkeeperBall = true;
				StopCoroutine("GoalkeeperDefendCoroutine");
				StartCoroutine("GoalkeeperDefendCoroutine");
			}else if(lastVelocity >= 15){//flatten the ball with so much velocity!
				Debug.Log("Espalma o Goleiro!");
				playerAnimator.SetTrigger("goalkeeper-flatten");
				playerAnimator.ResetTrigger("run");
				ballDirection = Vector3.zero - this.transform.position;
				ballDirection = ballDirection.normalized;
				ballRB.velocity = ballDirection * 8;
			}
			//if the distance from goal is less than 12, shoot!
		}else if(DistanceFromGoal < 12 && !PassOnFirstTouch ){
			// Int Random.Range excludes the max, so (0,5) picks targets 0–4 and (0,3) picks 0–2.
			if(DistanceFromGoal < 8){
				ballDirection = HomePlayer ? matchController.AwayGoalTransform[Random.Range(0,3)].position - this.transform.position 
					: matchController.HomeGoalTransform[Random.Range(0,3)].position - this.transform.position;
			}else{
				ballDirection = HomePlayer ? matchController.AwayGoalTransform[Random.Range(0,5)].position - this.transform.position 
					: matchController.HomeGoalTransform[Random.Range(0,5)].position - this.transform.position;
			}
			ballDirection = ballDirection.normalized;
			ballRB.velocity = ballDirection * 35;
			playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
			playerAnimator.SetTrigger("shoot");
			gameController.AudioSources[4].Play();
			BallTouches = 0;
			Debug.Log("Shoot!");
			//if is the pass first ball touch
		}else if(PassOnFirstTouch){
			ballDirection = (HomePlayer ? 
			                 matchController.HomeTeamPlayers[1].transform.position - this.transform.position: 
			                 matchController.AwayTeamPlayers[1].transform.position - this.transform.position).normalized;
			ballRB.velocity = ballDirection * 20;
			playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
			playerAnimator.SetTrigger("pass");
			gameController.AudioSources[4].Play();
			PassOnFirstTouch = false;
			BallTouches = 0;
			Debug.Log("Pass On First Touch!");
			//else, it's the general case
		}else{
			//perform the pass, based on distance between the player goal or the freest player from opponents
			if(DistanceFromGoal + 4 > freestPlayer.DistanceFromGoal && BallTouches > 0){
				if((this.transform.position - freestPlayer.transform.position).magnitude < 12){
					if((this.transform.position - freestPlayer.transform.position).magnitude > 8 && freestPlayer != this){
						ballDirection = freestPlayer.transform.position - this.transform.position;
						ballDirection = ballDirection.normalized;
						ballRB.velocity = ballDirection * 20;
						playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
						playerAnimator.SetTrigger("pass");
						gameController.AudioSources[4].Play();
						BallTouches = 0;
						Debug.Log("Freest: " + freestPlayer);
						goto end;
					}
				}
			}
			// Otherwise pass to the teammate nearest goal if it is closer to goal and within 12.
			if(closestPlayer != this && DistanceFromGoal > closestPlayer.DistanceFromGoal && BallTouches > 0){
				if((this.transform.position - closestPlayer.transform.position).magnitude < 12 && closestPlayer != this){
					ballDirection = closestPlayer.transform.position - this.transform.position;
					ballDirection = ballDirection.normalized;
					ballRB.velocity = ballDirection * 20;
					playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
					playerAnimator.SetTrigger("pass");
					gameController.AudioSources[4].Play();
					BallTouches = 0;
					Debug.Log("Closest: " + closestPlayer);
					goto end;
				}
			}
			//else, just shoot to the goal
			ballDirection = HomePlayer ? matchController.AwayGoalTransform[0].position - this.transform.position 
				: matchController.HomeGoalTransform[0].position - this.transform.position;
			ballDirection = ballDirection.normalized;
			//Do a raycast to check if there is a dribble to avoid in the path
			RaycastHit hit; 
			// A player on the checked layer within 6 units on that line turns the dribble 60° left
			// or right at random.
			int[] dirs = {-60,60};
			if (Physics.Raycast (this.transform.position,ballDirection, out hit)) {
				if(HomePlayer){ 
					if(hit.collider.gameObject.layer == 9 && hit.distance < 6){
						Debug.Log("Driblou");
						ballDirection = Quaternion.Euler(0,dirs[Random.Range(0,2)],0) * ballDirection;
						
					}
				} else {
					if(hit.collider.gameObject.layer == 8 && hit.distance < 6){
						Debug.Log("Driblou");
						ballDirection = Quaternion.Euler(0,dirs[Random.Range(0,2)],0) * ballDirection;
						
					}
				}
			}
			ballRB.velocity = ballDirection  * 8;
			playerAnimator.transform.rotation = Quaternion.LookRotation(ballDirection);
			Debug.Log("Carregou...");
			// The counted touch is what allows the next touch to pass.
			StartCoroutine("BallTouched");
		}
		end:
		
		matchController.IsHomeBall = HomePlayer;
		if(!receiverSelected){
			matchController.LastPlayerTouch = this;
		}
		// For the user's side, the selection is updated unless a pass already selected the
		// receiver.
		if(HomePlayer == matchController.IsPlayerHome && !receiverSelected) {
			matchController.UpdateSelectedPlayer(false);
		}
	}

	/// <summary>
	/// The keeper holds the ball at GoalkeeperBallParent for 2 s. It then throws at 20 toward team
	/// index 2 or 3 (int Range excludes 4). One second later it clears the keeper-ball and restart
	/// flags.
	/// </summary>
	public IEnumerator GoalkeeperDefendCoroutine(){
		playerAnimator.SetTrigger("goalkeeper-defends");
		playerAnimator.ResetTrigger("run");
		matchController.BallTransform.gameObject.GetComponent<BallObject>().ParentTransform = GoalkeeperBallParent;
		matchController.BallTransform.gameObject.GetComponent<BallObject>().FollowParent = true;
		//to prevent players running to the ball if the goalkeeper is with it
		matchController.IsHomeBall = HomePlayer;
		yield return new WaitForSeconds(2);
		matchController.BallTransform.gameObject.GetComponent<BallObject>().FollowParent = false;
		if(HomePlayer){
			matchController.BallTransform.gameObject.GetComponent<Rigidbody>().velocity = (matchController.HomeTeamPlayers[Random.Range(2,4)]
			.transform.position - this.transform.position).normalized * 20;
		}else{
			matchController.BallTransform.gameObject.GetComponent<Rigidbody>().velocity = (matchController.AwayTeamPlayers[Random.Range(2,4)]
			                                                                               .transform.position - this.transform.position).normalized * 20;
		}
		playerAnimator.SetTrigger("goalkeeper-launch-ball");
		yield return new WaitForSeconds(1);
		//to prevent hooks
		matchController.IsGoalkeeperBall = false;
		matchController.IsBallExit = false;
	}

	/// <summary>
	/// Tackled blocks movement and contact handling for 1 s.
	/// </summary>
	public IEnumerator TackledCoroutine(){
		Tackled = true;
		playerAnimator.SetTrigger ("tackled");
		yield return new WaitForSeconds (1);
		Tackled = false;
	}

	public void PerformTackle(){
		if (!matchController.IsBallExit && !matchController.IsGoalkeeperBall) {
			StartCoroutine ("TackleCoroutine");
		}
	}

	/// <summary>
	/// Tackling lasts 0.1 s; a ball touch inside that window knocks the ball on.
	/// </summary>
	public IEnumerator TackleCoroutine(){
		Tackling = true;
		playerAnimator.SetTrigger ("tackle");
		yield return new WaitForSeconds (0.1f);
		Tackling = false;
	}

	/// <summary>
	/// The flag holds for 3 s; a call while it is set does nothing and does not extend it.
	/// </summary>
	public IEnumerator PassPending(){
		if(!IsPassPending) {
			IsPassPending = true;
			yield return new WaitForSeconds(3);
			IsPassPending = false;
		}
	}

	public IEnumerator ShootPending(){
		if(!IsShootPending) {
			IsShootPending = true;
			yield return new WaitForSeconds(3);
			IsShootPending = false;
		}
	
	}
	
	/// <summary>
	/// Counts a touch. After 4 s the count is cleared unless this player is still the last toucher.
	/// </summary>
	public IEnumerator BallTouched(){
		BallTouches ++;
		yield return new WaitForSeconds (4);
		if(matchController.LastPlayerTouch != this){
			BallTouches = 0;
		}
	}

	/// <summary>
	/// Each push ends 0.1 s after the latest contact that restarted this.
	/// </summary>
	public IEnumerator CollidingCoroutine(){
		yield return new WaitForSeconds (0.1f);
		CollidingDirection = Vector3.zero;
	}
}
