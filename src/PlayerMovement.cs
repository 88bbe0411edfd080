/*
 * Runs one player in a side-scrolling flight game. It moves the player up or down from mouse or
 * Space input, counts score, handles pickups and crashes, and drives the countdown, running,
 * losing and revive phases. Awake brings the daily-challenge streak in PlayerPrefs up to date and
 * caches the AudioManager, LevelManager, MissionsManager and UIManager found in the scene. Update
 * and OnTriggerEnter2D then read and write those managers each frame. Update moves play from
 * countdown to running to losing to lost through IsRunning, CountDown, IsLoosing and
 * LoosingCountDown, then checks mission goals and the daily challenge against the PlayerPrefs
 * counters that the trigger handler increments.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
	//movement
	public float		DefaultPosY;//the default top screen position.
	[HideInInspector]
	public bool			MovingUp = false;//whether the player is moving up or not.
	[HideInInspector]
	public bool			GoingDown = false;//whether the player is going down because it hit an obstacle or not.
	[HideInInspector]
	public bool			DeathLimitON = true;
	/// <summary>
	/// Target of the upward SmoothDamp. Once the player is above MaxY - 1 (7 with the default 8),
	/// its rotation returns to DefaultRotation.
	/// </summary>
	public float		MaxY = 8f;//the max y value the player can have.
	/// <summary>
	/// Dropping below this y while running starts the losing phase.
	/// </summary>
	public float		MinY = -8f;//the min y value the player can have.
	[HideInInspector]
	public float		Velocity;//the velocity that the player will move with.
	/// <summary>
	/// Update reads only the x, y and z parts of these three quaternions and passes them to
	/// Quaternion.Euler as angles in degrees, so set them as angles.
	/// </summary>
	public Quaternion	DefaultRotation;//the rotation that the object will be in most of the times.
	public Quaternion	UpRotation;//the rotation that the object will have when he is going up.
	public Quaternion	DownRotation;//the rotation that the object will have when going down.
	/// <summary>
	/// Smooth time of the fall. It is also divided by 3 for the slide-in and revive rise (0.7 / 3 ≈
	/// 0.23 s) and by 15 for magnet pulls (0.7 / 15 ≈ 0.047 s).
	/// </summary>
	public float DownSmooth = .7f;
	/// <summary>
	/// Smooth time of the climb toward MaxY; a smaller value reaches the top faster.
	/// </summary>
	public float UpSmooth = .8f;
	[HideInInspector]
	public Quaternion CurrentRot;//the current rotation of the ship.
	public bool Rotate = true;//whether the player should rotate or not.
	/// <summary>
	/// Slerp fraction applied once per frame: 0.1 turns the player a tenth of the remaining angle
	/// each frame.
	/// </summary>
	public float RotVelocity = .1f;//the velocity at which the rotation will take place.
	public float Scale = 1.0f;
	/// <summary>
	/// Used for the x and y scale of the spawned death effect; its z scale is set to 0.
	/// </summary>
	public float DeathScale = 1.0f;//the scale of the particle effect created when the player hits a wall.
	//textures and sounds
	public Sprite		GameSprite;//the sprite that will be used by the player.
	public GameObject DeathObj;//the death object created when the player hits an obstacle.
	[HideInInspector]
	public GameObject TempDeathObj;
	public GameObject	Bubble;//the bubble enclosing the player.
	public GameObject	HeadStartFlame;//the effect used to show the player using the head start stuff.
	public GameObject	Shockwave;//the shockwave that's created when an object is destroyed.
	public GameObject	CoinFlare;
	public GameObject	PowerUPFlare;
	public GameObject	ReviveEffect;//effect used when the player revives.
	[HideInInspector]
	public bool			ReviveEffectCreated = false;//whether the Revive effect was created or not.
	//variables that hold info about the bonuses
	public int			HeadStartBonus;
	/// <summary>
	/// Extra seconds added to the stored NitroTime, ShieldTime, DoubleTime and MagnetTime
	/// durations, each defaulting to 6, when that power-up is collected. For example, NitroBonus 2
	/// gives 8 seconds on a fresh install.
	/// </summary>
	public int			NitroBonus;
	public int			ShieldBonus;
	public int			MagnetBonus;
	public int			DoubleBonus;
	public int			HeadStartDiscount;
	//variables about the score and whether the player is running or not
	[HideInInspector]
	public int			Size;//size of the stuff for the gui.
	[HideInInspector]
	public bool			LevelUP = false;
	[HideInInspector]
	public bool			LevelingUP;
	[HideInInspector]
	public bool			ChallengeFinished;
	[HideInInspector]
	public int			Coins;//the ammount of coins collected by the player.
	[HideInInspector]
	public int			Score;//the current score, based on the obstacles passed.
	[HideInInspector]
	public int 			PowerUPs;//the amount of powerups collected.
	[HideInInspector]
	public bool			NewHighScore;
	[HideInInspector]
	public bool			AnnounceScore;
	[HideInInspector]
	public bool			AnnounceChallenge;
	[HideInInspector]
	public bool			AnnounceLevel;
	[HideInInspector]
	public bool			Reviving;
	[HideInInspector]
	public float		CountDown;//the countdown time before the game starts.
	[HideInInspector]
	public float		LoosingCountDown;//countdown used when the player is loosing.
	[HideInInspector]
	public bool			IsRunning;//whether the player is running the game or not.
	[HideInInspector]
	public bool			IsPaused;//if the game is paused or not.
	[HideInInspector]
	public bool			IsLoosing;//whether the player is loosing the game or not.
	[HideInInspector]
	public bool			Lost;//if the player had already lost the game.
	[HideInInspector]
	public float		Protection;//protection time for the player, so it doesn't die after it hits an obstacle.
	//other required variables
	[HideInInspector]
	public AudioManager			AudioScript;
	[HideInInspector]
	public LevelManager			Manager;
	[HideInInspector]
	public MissionsManager		GoalManager;
	[HideInInspector]
	public UIManager			Menu;
	[HideInInspector]
	public GUIContent ChallengeMsg = new GUIContent();
	/// <summary>
	/// Awake sets it to 1. That value enables the slide-in and lets a started run count toward
	/// TotalGames and MissionPlayGames.
	/// </summary>
	[HideInInspector]
	public int TimesToRevive = 1;//how many times the player can revive.
	/// <summary>
	/// Pixel y of the mission banner. It rests off screen at Screen.height + Size and slides in to
	/// Screen.height - Size.
	/// </summary>
	[HideInInspector]
	public int MissionY;
	/// <summary>
	/// Seconds the mission banner stays in; pickups and goals set it to 3.
	/// </summary>
	[HideInInspector]
	public float MissionTimer;
	/// <summary>
	/// When true, Awake caches the Animator and Update enables it when the run starts, so the
	/// object needs an Animator component.
	/// </summary>
	public bool Animate = false;//whether the player has a wings animation or not.
	//cached variables
	[HideInInspector]
	public Transform MyTransform;
	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public GUIContent MissionMsg = new GUIContent();
	// This function gets called on when the level starts loading
	void Awake()
	{
        // On first launch, stores today as the challenge date and turns the challenge on, so the
        // new-day check below does not fire on that launch.
        if(PlayerPrefs.GetInt("ChallengeDateDay", -1) == -1)
		{
			PlayerPrefs.SetInt("ChallengeDateDay", System.DateTime.Now.Day);
			PlayerPrefs.SetInt("ChallengeDateMonth", System.DateTime.Now.Month);
			PlayerPrefs.SetInt("ChallengeDateYear", System.DateTime.Now.Year);
			PlayerPrefs.SetInt("ChallengeON", 1);
		}
		// On a new calendar day, the stored date moves to today. If the challenge was still open,
		// the streak restarts at day 1 with no items. If it was completed, the streak continues
		// only when today matches the next date saved at completion.
		if(PlayerPrefs.GetInt("ChallengeDateDay", -1) != System.DateTime.Now.Day || PlayerPrefs.GetInt("ChallengeDateMonth", -1) != System.DateTime.Now.Month || PlayerPrefs.GetInt("ChallengeDateYear", -1) != System.DateTime.Now.Year)
		{
			PlayerPrefs.SetInt("ChallengeDateDay", System.DateTime.Now.Day);
			PlayerPrefs.SetInt("ChallengeDateMonth", System.DateTime.Now.Month);
			PlayerPrefs.SetInt("ChallengeDateYear", System.DateTime.Now.Year);
			if(PlayerPrefs.GetInt("ChallengeON", 1) == 1)
			{
				PlayerPrefs.SetInt("ChallengeDay", 1);
				PlayerPrefs.SetInt("ChallengeRewardDay", 1);
				PlayerPrefs.SetInt("ChallengeItems", 0);
			}
			else if(PlayerPrefs.GetInt("ChallengeON", 1) == 0)
			{
				// Example: completing the challenge on the 5th stores the 6th. Opening the game on
				// the 6th advances ChallengeDay, while opening it on the 7th resets everything to
				// day 1.
				if(PlayerPrefs.GetInt("ChallengeNextDateDay",0) == System.DateTime.Now.Day && PlayerPrefs.GetInt("ChallengeNextDateMonth",0) == System.DateTime.Now.Month && PlayerPrefs.GetInt("ChallengeNextDateYear",0) == System.DateTime.Now.Year)
				{
					PlayerPrefs.SetInt("ChallengeON", 1);
					PlayerPrefs.SetInt("ChallengeDay", PlayerPrefs.GetInt("ChallengeDay", 1) + 1);
					// Reward day cycles 1, 2, 3, 4, 5, then back to 1.
					if(PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 5)
						PlayerPrefs.SetInt("ChallengeRewardDay", 1);
					else
						PlayerPrefs.SetInt("ChallengeRewardDay", PlayerPrefs.GetInt("ChallengeRewardDay", 1) + 1);
					PlayerPrefs.SetInt("ChallengeItems", 0);
				}
				else
				{
					PlayerPrefs.SetInt("ChallengeDay", 1);
					PlayerPrefs.SetInt("ChallengeRewardDay", 1);
					PlayerPrefs.SetInt("ChallengeItems", 0);
					PlayerPrefs.SetInt("ChallengeON", 1);
				}
			}
		}

		//start up the variables
		if(Bubble)
			Bubble.SetActive(false);
		if(HeadStartFlame)
			HeadStartFlame.SetActive(false);
		// The Animator is fetched only when Animate is set, so animator stays unassigned
		// otherwise.
		if(Animate)
			animator = GetComponent<Animator>();
		MyTransform = gameObject.transform;
		// Update and the trigger handler use these managers without checking them, so each one
		// must exist in the scene.
		AudioScript = FindObjectOfType(typeof(AudioManager)) as AudioManager;
		Manager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		GoalManager = FindObjectOfType(typeof(MissionsManager)) as MissionsManager;
		Menu = FindObjectOfType(typeof(UIManager)) as UIManager;
		IsRunning = false;
		IsPaused = false;
		IsLoosing = false;
		TimesToRevive = 1;
		Coins = 0;
		Score = 0;
		PowerUPs = 0;
		// Integer division: a 1080-pixel screen gives 180, a 1000-pixel screen gives 166.
		Size = Screen.height/6;
		// Calls ProtectionUpdate ten times a second, giving five visible blinks per second while
		// protected.
		InvokeRepeating("ProtectionUpdate", 0, 0.1f);
		// Starts the mission banner just above the top edge, hidden.
		MissionY = Screen.height + Size;
		// Cleared to -1 each load; the mission check in Update sets it to the ID of a power-up
		// that an unmet use goal still needs.
		PlayerPrefs.SetInt("NeededPowerUP", -1);
	}
	//updates the protections flashing
	void ProtectionUpdate()
	{
		// Flips the sprite's visibility on each call while protected. When Protection reaches 0,
		// Update turns the sprite back on, so it never stays hidden.
		if(Protection > 0)
		{
			if(gameObject.GetComponent<SpriteRenderer>().enabled == true)
			{
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
			}
			else
			{
				gameObject.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
	//update
	void Update()
	{
		// Shared output of every SmoothDamp below; each branch assigns it before use.
		float SmoothLerp;
		//moves the player in a smooth way to put him on screen
		if(CountDown > 0 && IsRunning == false && TimesToRevive == 1)
		{
            // Slide-in target is Size * 2 pixels from the screen's left edge, converted to world
            // x. For example, Size 180 aims at pixel x 360 while y stays at DefaultPosY.
            Vector3 PlayerPos = Camera.main.ScreenToWorldPoint(new Vector3(Size * 2, 0, 0));
			SmoothLerp = Mathf.SmoothDamp(MyTransform.position.x, PlayerPos.x, ref Velocity, DownSmooth/3);
			MyTransform.position = new Vector3(SmoothLerp, DefaultPosY, MyTransform.position.z);
		}
		if(IsRunning == true)
		{
			if(IsPaused == false && IsLoosing == false)
			{
				// Protection only runs down while actually playing, so pausing keeps it.
				if(Protection > 0)
				{
					Protection -= Time.deltaTime;
				}
				// Clamps an overshoot to exactly 0. The obstacle branch in OnTriggerEnter2D tests
				// Protection == 0, so without this clamp a negative value would leave the player
				// immune.
				if(Protection < 0)
				{
					Protection = 0;
					gameObject.GetComponent<SpriteRenderer>().enabled = true;
				}
                //magnet update
                if(Manager.Magnet == true)
                {
                    // Every frame under the magnet, each coin whose x is no more than 4 units
                    // ahead of the player is flagged Stop and pulled toward the player. For
                    // example, with the player at x = -3, a coin at x = 0.5 passes because -3 >=
                    // -3.5. Coins farther ahead are released again.
                    LevelObj[] Obj = (LevelObj[]) FindObjectsOfType(typeof(LevelObj));
                    foreach(LevelObj Current in Obj)
                    {
                        if(Current.Coin == true)
                        {
                            if(MyTransform.position.x >= Current.transform.position.x - 4.0f)
                            {
                                Current.Stop = true;
                                // Each pulled coin keeps its own damping velocity.
                                Current.transform.position = Vector3.SmoothDamp(Current.transform.position, MyTransform.position, ref Current.CoinVelocity, DownSmooth/15);
                            }
                            else
                            {
                                Current.Stop = false;
                            }
                        }
                    }
                }

                // Score and the mission distance counters advance per frame, not per obstacle, and
                // stop while the player is falling after a crash.
                if (GoingDown == false)
                {
                    if(Manager.HeadStart == true || Manager.Nitro == true)
                    {
                        Score += 2;
                        PlayerPrefs.SetInt("MissionTotalDistance", PlayerPrefs.GetInt("MissionTotalDistance", 0) + 2);
                        PlayerPrefs.SetInt("MissionBlankScore", PlayerPrefs.GetInt("MissionBlankScore", 0) + 2);
                    }
                    else
                    {
                        Score += 1;
                        PlayerPrefs.SetInt("MissionTotalDistance", PlayerPrefs.GetInt("MissionTotalDistance", 0) + 1);
                        PlayerPrefs.SetInt("MissionBlankScore", PlayerPrefs.GetInt("MissionBlankScore", 0) + 1);
                    }
                }
				// Holding the mouse button or Space climbs. When the direction changes, a velocity
				// pointing the other way is zeroed, so a fall at -4 units per second does not slow
				// the climb.
				if ((Input.GetMouseButton(0) && GoingDown == false) || (Input.GetKey(KeyCode.Space) && GoingDown == false))//if the player touched the iphone screen
                {

                    MovingUp = true;
                    if (Velocity < 0)
                        Velocity = 0;
                }
                else
                {
                    MovingUp = false;
                    if (Velocity > 0)
						Velocity = 0;
				}
				// Once GoingDown is set, the input test above clears MovingUp, so a crashed player
				// takes the falling path.
				if(MovingUp == true)//if the player should be moving up
				{
					if(GoingDown == false)
					{
						SmoothLerp = Mathf.SmoothDamp(MyTransform.position.y, MaxY, ref Velocity, UpSmooth);
						MyTransform.position = new Vector3(MyTransform.position.x, SmoothLerp, MyTransform.position.z);
						// Near the top the nose levels out instead of pointing up against the
						// ceiling.
						if(MyTransform.position.y > MaxY - 1)
						{
							CurrentRot = DefaultRotation;
						}
						else
						{
							CurrentRot = UpRotation;
						}
					}
					else
					{
						SmoothLerp = Mathf.SmoothDamp(MyTransform.position.y, MinY -5f, ref Velocity, DownSmooth);
						MyTransform.position = new Vector3(MyTransform.position.x, SmoothLerp, MyTransform.position.z);
					}
					//rotate up if the bool is true
					if(Rotate == true)
					{
						// Builds the target from the stored components as Euler degrees, then
						// Slerp moves RotVelocity of the way there from the current local
						// rotation.
						Quaternion EndRot = Quaternion.Euler(CurrentRot.x, CurrentRot.y, CurrentRot.z);
						transform.rotation = Quaternion.Slerp(transform.localRotation, EndRot, RotVelocity);
					}
				}
				else//else the player should be moving down
				{
					if(GoingDown == false)
					{
						// See DeathLimitON: aiming below MinY is what lets an idle fall end the
						// run.
						if(DeathLimitON == true)
							SmoothLerp = Mathf.SmoothDamp(MyTransform.position.y, MinY - 5f, ref Velocity, DownSmooth);
						else
							SmoothLerp = Mathf.SmoothDamp(MyTransform.position.y, MinY, ref Velocity, DownSmooth);
						MyTransform.position = new Vector3(MyTransform.position.x, SmoothLerp, MyTransform.position.z);
						// The nose levels near the floor only when the fall cannot end the run.
						if(MyTransform.position.y < MinY + 1 && DeathLimitON == false)
						{
							CurrentRot = DefaultRotation;
						}
						else
						{
							CurrentRot = DownRotation;
						}
					}
					else
					{
						// A crashed player falls toward MinY - 5 whatever the input, so the ground
						// check below is reached and the losing phase begins.
						SmoothLerp = Mathf.SmoothDamp(MyTransform.position.y, MinY -5f, ref Velocity, DownSmooth);
						MyTransform.position = new Vector3(MyTransform.position.x, SmoothLerp, MyTransform.position.z);
					}
					//rotate down if the bool is true
					if(Rotate == true)
					{
						Quaternion EndRot = Quaternion.Euler(CurrentRot.x, CurrentRot.y, CurrentRot.z);
						transform.rotation = Quaternion.Slerp(transform.localRotation, EndRot, RotVelocity);
					}
				}
				//checks to see if the player hit the ground
				if(MyTransform.position.y < MinY)
				{
					// Hitting the ground starts the losing phase. Counters are saved, the
					// image_slide overlay shows game over, and the losing timer is loaded.
					// GoingDown and Reviving are cleared so that a revive starts with normal
					// control.
					ReviveEffectCreated = false;
					PlayerPrefs.Save();
					IsLoosing = true;
					(FindObjectOfType(typeof(image_slide)) as image_slide).game_over();
					LoosingCountDown = Menu.LoosingCountDownTimer;
					GoingDown = false;
					Reviving = false;
				}
			}
		}
		else//if the game aint running
		{
			//counts down the time and then starts the game
			if(CountDown > 0)
			{
				// Countdown runs whenever the game is not running, both for the first start and
				// for a revive.
				CountDown -= Time.deltaTime;
				//move player up while countdown is activated
				if(Reviving == true)
				{
					// Eases the player from wherever it fell back to the vertical middle, y = 0.
					SmoothLerp = Mathf.SmoothDamp(MyTransform.position.y, 0, ref Velocity, DownSmooth/3);
					MyTransform.position = new Vector3(MyTransform.position.x, SmoothLerp, MyTransform.position.z);
				}
				// Mathf.Round gives 0 once CountDown is below 0.5, e.g. at 0.49.
				// ReviveEffectCreated makes this block act once per countdown.
				if(Mathf.Round(CountDown) == 0 && ReviveEffectCreated == false)
				{
					if(Reviving == true && IsPaused == false)
					{
						if(ReviveEffect != null)
						{
							// The effect is placed at the player's position at z = -2 and
							// destroyed after 3 seconds.
							GameObject Effect = (GameObject) Instantiate(ReviveEffect, new Vector3(MyTransform.position.x, MyTransform.position.y, -2), Quaternion.identity);
							Destroy(Effect,  3);
						}
						if(AudioScript.ReviveSound)
						{
							PlaySound(AudioScript.ReviveSound);
						}
					}
					ReviveEffectCreated = true;
				}
			}
			if(CountDown < 0)
			{
				CountDown = 0;
				// Countdown finished: the run starts and image_slide is told play can begin.
				IsRunning = true;
				IsPaused = false;
				(FindObjectOfType(typeof(image_slide)) as image_slide).can_play();
				// TotalGames and MissionPlayGames grow only while TimesToRevive is 1.
				if(IsPaused == false && TimesToRevive == 1)//don't add any games played if he is reviving!
				{
					PlayerPrefs.SetInt("TotalGames", PlayerPrefs.GetInt("TotalGames", 0) + 1);
					PlayerPrefs.SetInt("MissionPlayGames", PlayerPrefs.GetInt("MissionPlayGames", 0) + 1);
				}
				if(Animate)
				{
					animator.enabled = true;
				}
			}
		}
		if(CountDown == 0)
		{
			// The head start timer lives on the UI manager and only runs down during active play
			// after the countdown; it is clamped at 0.
			if(Menu.HeadStartTimer > 0 && IsPaused == false && IsLoosing == false && Lost == false)
			{
				Menu.HeadStartTimer -= Time.deltaTime;
			}
			if(Menu.HeadStartTimer < 0)
			{
				Menu.HeadStartTimer = 0;
			}
		}
		//checks to see if the game is in the loosing mode to count down
		if(IsLoosing == true)
		{
			// When the losing timer runs out, the level objects are cleared and the high score is
			// updated. A celebration or an obstacle sound plays, and the player is marked Lost.
			// Menu.MenuID becomes 1, and MissionBlankScore is reset so no-coin streaks never span
			// games.
			if(LoosingCountDown > 0)
			{
				LoosingCountDown -= Time.deltaTime;
			}
			if(LoosingCountDown < 0)
			{
				DestroyObstacles();
				if(PlayerPrefs.GetInt("HighScore", 0) < Score)
				{
					PlayerPrefs.SetInt("HighScore", Score);
					NewHighScore = true;
					AnnounceScore = true;
				}
                // The celebration sound covers a new high score, a completed set of goals or a
                // finished daily challenge; otherwise the obstacle sound plays.
                if (NewHighScore == true || LevelingUP == true || ChallengeFinished == true)
                {
                    if (AudioScript.HighScoreSound)
                    {
                        PlaySound(AudioScript.HighScoreSound);
                    }
                }
                else
				{
					PlaySound(AudioScript.ObstacleSound);
				}
                LoosingCountDown = 0;
                IsLoosing = false;
                IsRunning = false;
                Lost = true;
                Menu.MenuID = 1;
                PlayerPrefs.SetInt("MissionBlankScore", 0);
                PlayerPrefs.Save();
			}
		}

		//mission updates
		bool AllMissions = true;
		// Goals are checked every frame until the game is lost, while the current mission is
		// locked; each check that passes marks its goal, saves it as Mission<goal
		// 1-3>Goal<missionID> and shows a 3 second message.
		if(GoalManager.Missions[GoalManager.MissionID].Unlocked == false)
		{
			// Goal index i runs 0 to 2, while CurrentGoal runs 1 to 3 for the saved key, so each
			// mission needs at least three goals.
			for(int i = 0; i < 3; i++)
			{
				int CurrentGoal = i + 1;
				if(GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked == false)
				{
					// Computed before the Lost test, so AllMissions still reflects all three goals
					// after the game is lost.
					AllMissions = false;
				}
				// Each goal type is tested on its own, and a threshold of 0 disables that type. A
				// goal with several thresholds unlocks on whichever passes first. When several
				// pass in the same frame, the last banner text set wins.
				if(GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked == false && Lost == false)
				{
					//one distance
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].OneDistance != 0 && Score >= GoalManager.Missions[GoalManager.MissionID].Goal[i].OneDistance)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Score " + GoalManager.Missions[GoalManager.MissionID].Goal[i].OneDistance.ToString() + " points in one game.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//total distance
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalDistance != 0 && PlayerPrefs.GetInt("MissionTotalDistance", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalDistance)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Score a total of " + GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalDistance.ToString() + " points.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//one coins
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].OneCoins != 0 && Coins >= GoalManager.Missions[GoalManager.MissionID].Goal[i].OneCoins)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Collect " + GoalManager.Missions[GoalManager.MissionID].Goal[i].OneCoins.ToString() + " coins in one game.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//total coins
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalCoins != 0 && PlayerPrefs.GetInt("MissionTotalCoins", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalCoins)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Collect a total of " + GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalCoins.ToString() + " coins.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//one power up
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].OnePowerUPs != 0 && PowerUPs >= GoalManager.Missions[GoalManager.MissionID].Goal[i].OnePowerUPs)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Use " + GoalManager.Missions[GoalManager.MissionID].Goal[i].OnePowerUPs.ToString() + " Power-UPs in one game.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//total power ups
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalPowerUPs != 0 && PlayerPrefs.GetInt("MissionTotalPowerUPs", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalPowerUPs)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Use a total of " + GoalManager.Missions[GoalManager.MissionID].Goal[i].TotalPowerUPs.ToString() + " Power-UPs.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//nitro
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].UseNitro != 0)
					{
						// Until a use goal is met, NeededPowerUP is set to that power-up's ID.
						// With several unmet use goals, the last one checked (nitro, shield,
						// magnet, double, across goals 1 to 3) is stored.
						if(PlayerPrefs.GetInt("MissionUseNitro", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].UseNitro)
						{
							GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
							MissionMsg.image = Menu.CheckTexture;
							MissionMsg.text = "Use the nitro power-up " + GoalManager.Missions[GoalManager.MissionID].Goal[i].UseNitro.ToString() + " time(s)";
							MissionTimer = 3;
							PlaySound(AudioScript.GoalSound);
							PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
						}
						else
						{
							PlayerPrefs.SetInt("NeededPowerUP", Manager.GetPowerUPID("Nitro"));
						}
					}
					//shield
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].UseShield != 0)
					{
						if(PlayerPrefs.GetInt("MissionUseShield", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].UseShield)
						{
							GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
							MissionMsg.image = Menu.CheckTexture;
							MissionMsg.text = "Use the shield power-up " + GoalManager.Missions[GoalManager.MissionID].Goal[i].UseShield.ToString() + " time(s)";
							MissionTimer = 3;
							PlaySound(AudioScript.GoalSound);
							PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
						}
						else
						{
							PlayerPrefs.SetInt("NeededPowerUP", Manager.GetPowerUPID("Shield"));
						}
					}
					//magnet
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].UseMagnet != 0)
					{
						if(PlayerPrefs.GetInt("MissionUseMagnet", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].UseMagnet)
						{
							GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
							MissionMsg.image = Menu.CheckTexture;
							MissionMsg.text = "Use the magnet power-up " + GoalManager.Missions[GoalManager.MissionID].Goal[i].UseMagnet.ToString() + " time(s)";
							MissionTimer = 3;
							PlaySound(AudioScript.GoalSound);
							PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
						}
						else
						{
							PlayerPrefs.SetInt("NeededPowerUP", Manager.GetPowerUPID("Magnet"));
						}
					}
					//double
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].UseDouble != 0)
					{
						if(PlayerPrefs.GetInt("MissionUseDouble", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].UseDouble)
						{
							GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
							MissionMsg.image = Menu.CheckTexture;
							MissionMsg.text = "Use the double power-up " + GoalManager.Missions[GoalManager.MissionID].Goal[i].UseDouble.ToString() + " time(s)";
							MissionTimer = 3;
							PlaySound(AudioScript.GoalSound);
							PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
						}
						else
						{
							PlayerPrefs.SetInt("NeededPowerUP", Manager.GetPowerUPID("Double"));
						}
					}
					//headstart use
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].UseHeadStart != 0 && PlayerPrefs.GetInt("MissionUseHeadStart", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].UseHeadStart)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Use the head start " + GoalManager.Missions[GoalManager.MissionID].Goal[i].UseHeadStart.ToString() + " time(s)";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//blank score
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].BlankScore != 0 && PlayerPrefs.GetInt("MissionBlankScore", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].BlankScore)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Score " + GoalManager.Missions[GoalManager.MissionID].Goal[i].BlankScore + " points without collecting coins.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//play games
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].PlayGames != 0 && PlayerPrefs.GetInt("MissionPlayGames", 0) >= GoalManager.Missions[GoalManager.MissionID].Goal[i].PlayGames)
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Play a total of " + GoalManager.Missions[GoalManager.MissionID].Goal[i].PlayGames.ToString() + " games.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
					//beat score with highscore
					if(GoalManager.Missions[GoalManager.MissionID].Goal[i].BeatScore != 0 && Score > PlayerPrefs.GetInt("HighScore", 0))
					{
						GoalManager.Missions[GoalManager.MissionID].Goal[i].Unlocked = true;
						MissionMsg.image = Menu.CheckTexture;
						MissionMsg.text = "Beat your own best score.";
						MissionTimer = 3;
						PlaySound(AudioScript.GoalSound);
						PlayerPrefs.SetInt("Mission" + CurrentGoal + "Goal" + GoalManager.MissionID, 1);
					}
				}
			}
			if(AllMissions == true)
			{
				// While all goals are met, the level-up flags are raised every frame, including
				// during play.
				LevelingUP = true;
				AnnounceLevel = true;
			}
			if(AllMissions == true && Lost == true)
			{
				// After a loss with all goals met, the mission is unlocked and saved, the level
				// goes up, and every mission counter is cleared so the next mission starts from
				// zero. The lowest-index still-locked mission becomes current, and 500 coins are
				// awarded.
				GoalManager.Missions[GoalManager.MissionID].Unlocked = true;
				PlayerPrefs.SetInt("MissionUnlocked" + GoalManager.MissionID, 1);
				PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level", 1) + 1);
				PlayerPrefs.SetInt("MissionTotalDistance", 0);
				PlayerPrefs.SetInt("MissionTotalCoins", 0);
				PlayerPrefs.SetInt("MissionTotalPowerUPs", 0);
				PlayerPrefs.SetInt("MissionUseNitro", 0);
				PlayerPrefs.SetInt("MissionUseHeadStart", 0);
				PlayerPrefs.SetInt("MissionUseShield", 0);
				PlayerPrefs.SetInt("MissionUseMagnet", 0);
				PlayerPrefs.SetInt("MissionUseDouble", 0);
				PlayerPrefs.SetInt("MissionBlankScore", 0);
				PlayerPrefs.SetInt("MissionPlayGames", 0);
				LevelUP = true;
				bool TempLevel = false;
				// TempLevel keeps the first match, so the lowest locked index is chosen. If every
				// mission is unlocked, MissionID stays where it was.
				for(int i = 0; i < GoalManager.Missions.Length; i++)
				{
					if(GoalManager.Missions[i].Unlocked == false && TempLevel == false)
					{
						GoalManager.MissionID = i;
						TempLevel = true;
					}
				}
				AllMissions = false;
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins",0) + 500);
			}
		}

		//scrolling the text
		if(MissionTimer > 0 && IsPaused == false)
		{
			// While the banner is shown, it drops Size / 20 pixels per frame until it reaches
			// Screen.height - Size. With Size 180, that is 9 pixels a frame, so the 360-pixel trip
			// from 1260 to 900 takes 40 frames.
			MissionTimer -= Time.deltaTime;
			if(MissionY > Screen.height - Size)
			{
				MissionY -= Size/20;
			}
		}
		if(MissionTimer < 0 && IsPaused == false)
		{
			// After the timer expires, the banner rises back off screen at the same rate, and the
			// timer is then set to exactly 0 so neither block runs again.
			if(MissionY < Screen.height + Size)
			{
				MissionY += Size/20;
			}
			else
			{
				MissionTimer = 0;
			}
		}

        //daily challenge update
	    if(PlayerPrefs.GetInt("ChallengeItems", 0) == 3 && PlayerPrefs.GetInt("ChallengeON", 1) == 1)
		{
            //Challenge Updates
            PlayerPrefs.SetInt("ChallengeON", 0);
            // Triggered when the third daily item is collected while the challenge is open. The
            // challenge is closed so the reward is given once, and tomorrow's date is stored for
            // Awake's streak check.
            PlayerPrefs.SetInt("ChallengeNextDateDay", System.DateTime.Today.AddDays(1).Day);
            PlayerPrefs.SetInt("ChallengeNextDateMonth", System.DateTime.Today.AddDays(1).Month);
            PlayerPrefs.SetInt("ChallengeNextDateYear", System.DateTime.Today.AddDays(1).Year);
            ChallengeFinished = true;//play the sound for finishing the challenge
            AnnounceChallenge = true;//start the challenges reward announcement

            //add rewards
            int Temp;
            // Random.Range with integers excludes its upper bound, so day 1 gives 250 to 499
            // coins, day 2 gives 500 to 999, day 3 gives 1000 to 1499 and day 4 gives 1500 to
            // 1999. Day 5 adds free head starts instead of coins.
            if(PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 1)
            {
                ChallengeMsg.image = Menu.Coin;
                Temp = Random.Range(250, 500);
                ChallengeMsg.text = Temp.ToString();
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + Temp);
            }
            if(PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 2)
            {
                ChallengeMsg.image = Menu.Coin;
                Temp = Random.Range(500,1000);
                ChallengeMsg.text = Temp.ToString();
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + Temp);
            }
            if(PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 3)
            {
                ChallengeMsg.image = Menu.Coin;
                Temp = Random.Range(1000,1500);
                ChallengeMsg.text = Temp.ToString();
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + Temp);
            }
            if(PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 4)
            {
                ChallengeMsg.image = Menu.Coin;
                Temp = Random.Range(1500,2000);
                ChallengeMsg.text = Temp.ToString();
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + Temp);
            }
            if(PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 5)
            {
                ChallengeMsg.image = Menu.HeadStartTexture;
                Temp = Random.Range(1,2);
                ChallengeMsg.text = Temp.ToString();
                PlayerPrefs.SetInt("FreeHeadStart", PlayerPrefs.GetInt("FreeHeadStart", 0) + Temp);
            }
		}
	}
	/// <summary>
	/// Handles trigger contacts with LevelObj objects only during active play before a crash. The
	/// checks run in the order coin, daily item, power-up, obstacle, and the first that matches
	/// wins. Obstacles count only when Protection is exactly 0.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)//runs when an object trigger box hits another
	{
		//checks to see if the game is being paused or not
		if(other.gameObject.GetComponent<LevelObj>() && IsPaused == false && IsLoosing == false && GoingDown == false)
		{
            GameObject Effect;
			if(other.gameObject.GetComponent<LevelObj>().Coin == true)//checks to see if the player picked up a coin
			{
				if(AudioScript.CoinSound)
				{
					PlaySound(AudioScript.CoinSound);
				}


                // Any coin breaks the no-coin streak measured by the BlankScore goal.
                PlayerPrefs.SetInt("MissionBlankScore", 0);
                if(CoinFlare != null)
                {
                    Effect = (GameObject) Instantiate(CoinFlare, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, -5), Quaternion.identity);
			        Destroy(Effect.gameObject, 3);
                }
			    Destroy(other.gameObject);
				// Double doubles the per-game count, the spendable Coins, the mission total and
				// the lifetime total together.
				if(Manager.Double == true)
				{
					Coins += 2;
					PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 2);
					PlayerPrefs.SetInt("MissionTotalCoins", PlayerPrefs.GetInt("MissionTotalCoins", 0) + 2);
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + 2);
				}
				else
				{
					Coins += 1;
					PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 1);
					PlayerPrefs.SetInt("MissionTotalCoins", PlayerPrefs.GetInt("MissionTotalCoins", 0) + 1);
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + 1);
				}
			}
			else if (other.gameObject.GetComponent<LevelObj>().DailyItem == true)
			{
				if(PowerUPFlare != null)
                {
                    Effect = (GameObject) Instantiate(PowerUPFlare, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, -5), Quaternion.identity);
			        Destroy(Effect, 3);
                }
                Destroy(other.gameObject);
				// Update closes the challenge when this count is exactly 3.
				PlayerPrefs.SetInt("ChallengeItems", PlayerPrefs.GetInt("ChallengeItems", 0) + 1);
				MissionMsg.image = Menu.ItemTexture;
				MissionMsg.text = "daily items found: " + PlayerPrefs.GetInt("ChallengeItems", 0) + "/3";
				MissionTimer = 3;
				PlaySound(AudioScript.GoalSound);
			}
            else if(other.gameObject.GetComponent<LevelObj>().PowerUP == true)//checks to see if its a power up
			{
				// Every power-up type counts toward the generic power-up goals before its specific
				// effect is applied.
				PlayerPrefs.SetInt("MissionTotalPowerUPs", PlayerPrefs.GetInt("MissionTotalPowerUPs", 0) + 1);
				PlayerPrefs.SetInt("TotalPowerUPs", PlayerPrefs.GetInt("TotalPowerUPs",0) + 1);
				PowerUPs += 1;
				PlaySound(AudioScript.PowerUPSound);
				if(PowerUPFlare != null)
                {
                    Effect = (GameObject) Instantiate(PowerUPFlare, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, -5), Quaternion.identity);
			        Destroy(Effect, 3);
                }
				//check and see what kind of power up it is
				if(other.gameObject.GetComponent<LevelObj>().Nitro == true)
				{
					PlayerPrefs.SetInt("MissionUseNitro", PlayerPrefs.GetInt("MissionUseNitro", 0) + 1);
					// The normal speed is saved only when nitro is not already running, so a
					// second nitro does not overwrite it with the boosted speed.
					if(Manager.Nitro == false)//if its not being used yet, get info about speed
					{
						Manager.PlayerSpeed = Manager.Speed.CurrentValue;
					}
					Manager.Nitro = true;
					Manager.Speed.Change = false;//must set this to false, because this is the powerup, change will alter the speed gradually
					Manager.Speed.CurrentValue = Manager.BoostSpeed;
					Manager.LastSpeed = Manager.BoostSpeed;
					// The matching power-up slot's timer is set to the saved duration, default 6
					// seconds, plus the bonus.
					Manager.PowerUP[other.gameObject.GetComponent<LevelObj>().PowerUPID].Timer = PlayerPrefs.GetInt("NitroTime", 6) + NitroBonus;
					Destroy(other.gameObject);
					// Nitro and shield end any protection blink at once and make the sprite
					// visible.
					Protection = 0;
					gameObject.GetComponent<SpriteRenderer>().enabled = true;
					if(HeadStartFlame)
					{
						HeadStartFlame.SetActive(true);
					}
				}
				if(other.gameObject.GetComponent<LevelObj>().Shield == true)
				{
					PlayerPrefs.SetInt("MissionUseShield", PlayerPrefs.GetInt("MissionUseShield", 0) + 1);
					Manager.Shield = true;
					Manager.PowerUP[other.gameObject.GetComponent<LevelObj>().PowerUPID].Timer = PlayerPrefs.GetInt("ShieldTime", 6) + ShieldBonus;
					Protection = 0;
					gameObject.GetComponent<SpriteRenderer>().enabled = true;
					Destroy(other.gameObject);
					if(Bubble)
					{
						Bubble.SetActive(true);
					}
				}
				if(other.gameObject.GetComponent<LevelObj>().Double == true)
				{
					PlayerPrefs.SetInt("MissionUseDouble", PlayerPrefs.GetInt("MissionUseDouble", 0) + 1);
					Manager.Double = true;
					Manager.PowerUP[other.gameObject.GetComponent<LevelObj>().PowerUPID].Timer = PlayerPrefs.GetInt("DoubleTime", 6) + DoubleBonus;
					Destroy(other.gameObject);
				}
				if(other.gameObject.GetComponent<LevelObj>().Magnet == true)
				{
					PlayerPrefs.SetInt("MissionUseMagnet", PlayerPrefs.GetInt("MissionUseMagnet", 0) + 1);
					Manager.Magnet = true;
					Manager.PowerUP[other.gameObject.GetComponent<LevelObj>().PowerUPID].Timer = PlayerPrefs.GetInt("MagnetTime", 6) + MagnetBonus;
					Destroy(other.gameObject);
				}
			}
			else if(Protection == 0)
			{
				// During head start or nitro, obstacles are smashed with no cost. A shield absorbs
				// one hit and ends the shield's timer. Otherwise the player crashes.
				if(other.gameObject.GetComponent<LevelObj>().Obstacle == true)
				{
					if(Manager.HeadStart == true || Manager.Nitro == true)
					{
						if(Shockwave)
						{
							Effect = (GameObject) Instantiate(Shockwave, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, -5), Quaternion.identity);
							PlaySound(AudioScript.ObstacleSound);
							Destroy(Effect, 3);
						}
						Destroy(other.gameObject);
					}
					else if(Manager.Shield == true)
					{
						if(Shockwave)
						{
							Effect = (GameObject) Instantiate(Shockwave, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, -5), Quaternion.identity);
							PlaySound(AudioScript.ObstacleSound);
							Destroy(Effect, 3);
						}
						Destroy(other.gameObject);
						//turn off the shield power up timer
						for(int i = 0; i < Manager.PowerUP.Length; i++)
						{
							if(Manager.PowerUP[i].Shield == true)
							{
								// Setting -1 on every shield slot ends the shield after one
								// absorbed hit.
								Manager.PowerUP[i].Timer = -1;
							}
						}
					}
					else
					{
						// Crash: the sprite is hidden and the death effect is spawned where the
						// player is. GoingDown is set, so Update pulls the player below MinY to
						// start the losing phase and further triggers are ignored.
						PlaySound(AudioScript.DeathSound);
						gameObject.GetComponent<SpriteRenderer>().enabled = false;
						if(DeathObj)
						{
							TempDeathObj = (GameObject) Instantiate(DeathObj, new Vector3(MyTransform.position.x, MyTransform.position.y, -1), MyTransform.transform.rotation);
                            TempDeathObj.transform.localScale = new Vector3(DeathScale, DeathScale, 0);
							// Detached from any parent so it stays where the crash happened.
							TempDeathObj.transform.parent = null;
							TempDeathObj.SetActive(true);
						}
						// The collider becomes a trigger so the falling player passes through
						// other objects.
						gameObject.collider2D.isTrigger = true;
						GoingDown = true;
						Destroy(TempDeathObj, 6);
						if(Shockwave)
						{
							Effect = (GameObject) Instantiate(Shockwave, other.gameObject.transform.position, Quaternion.identity);
							Destroy(Effect, 2);
						}
					}
				}
			}
		}
	}
	//destroys the pillars and such
	public void DestroyObstacles()
	{
		// Removes every non-background LevelObj at the end of a game. Only obstacles, meaning
		// objects that are not coins, effects, power-ups or daily items, get a shockwave scaled to
		// their x scale. A rocket's alert object is destroyed along with the rocket.
		LevelObj[] Obj = (LevelObj[]) FindObjectsOfType(typeof(LevelObj));
		foreach(LevelObj Current in Obj)
		{
			if(Current.Background == false)
			{
                if (Current.Coin == false && Current.Effect == false && Current.PowerUP == false && Current.DailyItem == false)
				{
					if(Shockwave)
					{
						GameObject Effect;
						Effect = (GameObject) Instantiate(Shockwave, Current.MyTransform.position, Quaternion.identity);//very weird boom effect...
						Effect.particleSystem.startSize = Current.transform.localScale.x;
						Effect.SetActive(true);
						Destroy(Effect, 2);
					}
				}
                if (Current.Rocket)
                {
                    Destroy(Current.RocketAlert.gameObject);
                }
                Destroy(Current.gameObject);
			}
		}
	}
	//plays a fx sound
	public void PlaySound(AudioClip Sound)
	{
		// Sounds play only when the audio manager's sound switch is on. PlayOneShot on its
		// AudioSource lets several clips overlap.
		if(AudioScript.IsSoundON == true)
		{
			AudioScript.gameObject.audio.PlayOneShot(Sound);
		}
	}
}
