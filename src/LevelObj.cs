/*
 * Moves a spawned level piece left each frame: at the level's current speed, at twice that for
 * rockets, or at a fixed BackgroundSpeed for backgrounds. It halts while the game is paused,
 * losing, going down or not running, or while Stop is set. Pieces other than backgrounds also
 * switch their collider between trigger and solid on loss, and destroy themselves once 40 units
 * behind or below the player.
 */
using UnityEngine;

public class LevelObj : MonoBehaviour {
	
	public bool DailyItem;
	public bool Coin;
	public bool Obstacle;
	public bool PowerUP;
	public bool Rocket;
	public bool Background;
	public bool Nitro;
	public bool Shield;
	public bool Double;
	public bool Magnet;
	public bool Effect;
	
	[HideInInspector]
	public int PowerUPID = -1;
	[HideInInspector]
	public GameObject RocketAlert;
	[HideInInspector]
	public float Speed = 10;
	public float BackgroundSpeed = 0.5f;
	[HideInInspector]
	public GameObject Player;
	[HideInInspector]
	public bool Stop;
	[HideInInspector]
	public Transform MyTransform;
	[HideInInspector]
	public float Distance;
	[HideInInspector]
	public PlayerMovement Controller;
	[HideInInspector]
	public LevelManager Manager;
	[HideInInspector]
	public Vector3 CoinVelocity;
	
	// Use this for initialization
	void Start () 
	{
		MyTransform = gameObject.transform;
		Player = GameObject.FindGameObjectWithTag("Player");
		Controller = Player.GetComponent<PlayerMovement>();
		Manager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		if(Background)
		{
			Speed = BackgroundSpeed;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// Stop holds the piece in place only while the magnet power-up is active.
		if(Stop && !Manager.Magnet)
		{
			Stop = false;
		}
		
		if(!Background)
		{
			
			// During a loss, every piece except coins, effects and power-ups becomes a solid
			// kinematic body; otherwise it is a non-kinematic trigger.
			if(Controller.IsLoosing && gameObject.collider2D != null && !Coin && !Effect && !PowerUP)
			{
				gameObject.collider2D.isTrigger = false;
				gameObject.rigidbody2D.isKinematic = true;
			}
			else if(gameObject.collider2D && !Coin && !Effect && !PowerUP)
			{
				gameObject.collider2D.isTrigger = true;
				gameObject.rigidbody2D.isKinematic = false;
			}
			
			if(!Rocket)
			{
				Speed = Manager.LastSpeed;
			}
			else if(Rocket)
			{
				Speed = Manager.LastSpeed * 2f;
				// Removes the rocket's warning once the rocket comes within 10 units of it.
				if(RocketAlert != null && Vector3.Distance(MyTransform.position, RocketAlert.transform.position) < 10)
				{
					Destroy(RocketAlert.gameObject);
				}
			}
			
			if(MyTransform.position.x + 40 < Manager.Player.transform.position.x ||
			   MyTransform.position.y + 40 < Manager.Player.transform.position.y)
			{
				Destroy(gameObject);
			}
		}
		
		
		if(!Controller.IsPaused && !Controller.IsLoosing && !Controller.GoingDown 
			&& Controller.IsRunning && !Stop)
		{
			MyTransform.position = new Vector3(MyTransform.position.x - Time.deltaTime * Speed, 
		                                       MyTransform.position.y,
		                                       MyTransform.position.z);
		}
		
	}
}
