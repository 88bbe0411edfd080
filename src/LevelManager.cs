/*
 * Builds the endless level. Awake picks the saved character, reads which effect each power-up
 * prefab carries and starts a once-a-second speed ramp. Each frame LastX, the right edge of the
 * level built so far, scrolls left at LastSpeed. When LastX comes within StartSpace of the player,
 * a random wave is spawned and its objects are detached, at most one power-up is placed on a spawn
 * point, and LastX moves past the wave. Power-up expiry, head starts and random rockets are also
 * timed here, using the pause, run and loss state from PlayerMovement.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
	
	[System.Serializable]
	public class WaveVars
	{
		public string Name;
		public GameObject Obj;
	}
	
	[System.Serializable]
	public class PowerUPVars
	{
		public GameObject Obj;
		/// <summary>
		/// Remaining effect time of this slot; counts down in Update and clears the matching shared
		/// flags once it drops below zero.
		/// </summary>
		[HideInInspector]
		public float Timer;
		[HideInInspector]
		public bool Nitro;
		[HideInInspector]
		public bool Shield;
		[HideInInspector]
		public bool Double;
		[HideInInspector]
		public bool Magnet;
	}
	
	[System.Serializable]
	public class SpeedVars
	{
		public float Default = 1f;
		public float Max = 5f;
		public bool Changeable;
		[HideInInspector]
		public bool Change = true;
		[HideInInspector]
		public float CountDown;
		[HideInInspector]
		public float CurrentValue;
		public float ChangeValue;
		public int ChangeEvery = 30;
	}
	
	/// <summary>
	/// Score range for the gap between daily-item spawns; each new threshold is drawn from it.
	/// </summary>
	public int ItemMinScore;
	public int ItemMaxScore;
	[HideInInspector]
	public int ItemScore;
	public GameObject DailyItem;
	[HideInInspector]
	public bool CreateDailyItem;
	
	[HideInInspector]
	public GameObject[] Players;
	[HideInInspector]
	public GameObject Player;
	[HideInInspector]
	public float LastX;
	public float StartSpace = 30f;
	public WaveVars[] Wave;
	public float WaveSpace = 20f;
	
	public GameObject Rocket;
	public GameObject RocketAlert;
	[HideInInspector]
	public float RocketTimer;
	public float RocketReload;
	public int RocketChance;
	
	public PowerUPVars[] PowerUP;
	[HideInInspector]
	public float PowerUPTimer;
	public float PowerUPReload = 10f;
	public int PowerUPChance = 10;
	[HideInInspector]
	public int PowerUPID = -1;
	/// <summary>
	/// Spawn points taken from the newest wave; emptied again before the next wave is built.
	/// </summary>
	[HideInInspector]
	public GameObject[] PowerUPs;
	[HideInInspector]
	public bool CreatePowerUP;
	[HideInInspector]
	public bool NeededPowerUP;
	[HideInInspector]
	public bool Shield;
	[HideInInspector]
	public bool Double;
	[HideInInspector]
	public bool Nitro;
	[HideInInspector]
	public bool Magnet;
	/// <summary>
	/// Seconds left of a head start; when it drops below zero the run speed is restored and
	/// HeadStart is cleared.
	/// </summary>
	[HideInInspector]
	public float PowerUPTime;
	public float BoostSpeed = 50f;
	[HideInInspector]
	public bool HeadStart;
	
	public SpeedVars Speed;
	/// <summary>
	/// Speed actually applied to level objects; it takes CurrentValue only when a wave spawns or a
	/// boost ends, so ramp steps show up at the next wave.
	/// </summary>
	[HideInInspector]
	public float LastSpeed;
	[HideInInspector]
	public float PlayerSpeed;
	[HideInInspector]
	public PlayerMovement Controller;
	[HideInInspector]
	public UIManager MainMenu;
	
	void Awake()
	{
		//Get Players
		MainMenu = FindObjectOfType(typeof(UIManager)) as UIManager;
		// Expects a UIManager in the scene; its character list supplies the player objects indexed
		// by PlayerID.
		if(MainMenu.Players.Length > 0)
		{
			Players = new GameObject[MainMenu.Players.Length];
			for(int i=0; i < MainMenu.Players.Length; i++)
			{
				Players[i] = MainMenu.Players[i].Obj;
			}
		}
		
		//Setup Current Character Vars
		LoadCharacter();
		
		
		//Get PowerUP Types
		for(int i=0; i < PowerUP.Length; i++)
		{
			
			// Copies each prefab's effect flags so expiry handling and GetPowerUPID can tell which
			// slot is which effect.
			if(PowerUP[i].Obj.GetComponent<LevelObj>().Nitro)
			{
				PowerUP[i].Nitro = true;
			}
			
			if(PowerUP[i].Obj.GetComponent<LevelObj>().Shield)
			{
				PowerUP[i].Shield = true;
			}
			
			if(PowerUP[i].Obj.GetComponent<LevelObj>().Magnet)
			{
				PowerUP[i].Magnet = true;
			}
			
			if(PowerUP[i].Obj.GetComponent<LevelObj>().Double)
			{
				PowerUP[i].Double = true;
			}
			
		}
		
		//Speed
		Speed.CurrentValue = Speed.Default;
		Speed.CountDown = Speed.ChangeEvery;
		LastSpeed = Speed.CurrentValue;
		// SecondUpdate runs every second from now, so CountDown and ChangeEvery are in seconds.
		InvokeRepeating("SecondUpdate", 0f, 1f);
		
		//First Reload
		RocketTimer = RocketReload;
		PowerUPTimer = PowerUPReload;
		
		//Item
		ItemScore = Random.Range(ItemMinScore, ItemMaxScore);
		
		//First Level Position
		LastX = Player.transform.position.x + StartSpace;
		
	}
	
	public void LoadCharacter()
	{
		Player = Players[PlayerPrefs.GetInt("PlayerID", 0)];
		Controller = Player.GetComponent<PlayerMovement>();
	}
	
	void SecondUpdate()
	{
		//Speed
		if(Speed.CountDown > 0 && Controller.IsRunning && !Controller.IsPaused && !Controller.IsLoosing)
			Speed.CountDown--;
		
		if(Speed.CountDown <= 0)
		{
			Speed.CountDown = 0;
			// Change is false only while a boost holds the speed, so no speed steps happen then.
			if(Speed.Change && Speed.Changeable && Speed.CurrentValue < Speed.Max)
			{
				// Example: Default 1, ChangeValue 0.5, Max 2 and ChangeEvery 30 give 1.5 after 30
				// running seconds and 2 after 60. A step that would overshoot Max is clamped and
				// leaves CountDown at 0, which ends the ramp.
				if(Speed.CurrentValue + Speed.ChangeValue > Speed.Max)
				{
					Speed.CurrentValue = Speed.Max;
				}
				else
				{
					Speed.CurrentValue += Speed.ChangeValue;
					Speed.CountDown = Speed.ChangeEvery;
				}
			}
			
			
		}
		
		
		
	}

	// Update is called once per frame
	void Update () 
	{
		//Move Level
		if(!Controller.IsPaused && !Controller.IsLoosing && Controller.IsRunning)
			LastX -= Time.deltaTime * LastSpeed;
		
		//PowerUP Reload
		if(PowerUPTimer > 0 && !Controller.IsPaused && !Controller.IsLoosing && Controller.IsRunning && !CreatePowerUP)
		{
			PowerUPTimer -= Time.deltaTime;
		}
		
		// The daily item takes priority over the random roll. Once Score reaches ItemScore and
		// fewer than 3 challenge items are stored, the next wave gets the daily item. With
		// ItemScore 100, Min 50 and Max 150 the next threshold falls in 150 to 249.
		if(Controller.Score >= ItemScore && !HeadStart && PlayerPrefs.GetInt("ChallengeItems", 0) < 3)
		{
			PowerUPTimer = PowerUPReload;
			CreatePowerUP = true;
			CreateDailyItem = true;
			ItemScore = Random.Range(ItemScore + ItemMinScore, ItemScore + ItemMaxScore);
		}
		else if(PowerUPTimer < 0 && !HeadStart)
		{
			PowerUPTimer = PowerUPReload;
			// RNG doubles as the power-up index, so a spawn happens only when it lands below
			// PowerUP.Length: with PowerUPChance 10 and 4 power-ups that is 4 in 10 per reload.
			int RNG = Random.Range(0, PowerUPChance);
			if(RNG < PowerUP.Length)
			{
				
				// Once per run, a coin flip may use the stored NeededPowerUP index instead.
				if(Random.Range(0, 2) == 0 && PlayerPrefs.GetInt("NeededPowerUP", -1) != -1 && !NeededPowerUP)
				{
					CreatePowerUP = true;
					PowerUPID = PlayerPrefs.GetInt("NeededPowerUP", -1);
					NeededPowerUP = true;
				}
				else
				{
					CreatePowerUP = true;
					PowerUPID = RNG;
				}
				
			}
		}
		
		//PowerUP Time
		for(int i=0; i < PowerUP.Length;i++)
		{
			// The frame after a timer passes below zero, the expiry branch runs once and sets the
			// timer to 0.
			if(PowerUP[i].Timer > 0 && !Controller.IsPaused)
			{
				PowerUP[i].Timer -= Time.deltaTime;
			}
			else if(PowerUP[i].Timer < 0 && !Controller.IsPaused)
			{
				PowerUP[i].Timer = 0;
				// Ending Nitro, or ending a Shield while Nitro is not running, sets
				// Controller.Protection to 3.
				if(PowerUP[i].Nitro || (PowerUP[i].Shield && !Nitro))
				{
					Controller.Protection = 3f;
				}
				if(PowerUP[i].Nitro)
				{
					Speed.CurrentValue = PlayerSpeed;
					LastSpeed = Speed.CurrentValue;
					Speed.Change = true;
				}
				if(PowerUP[i].Nitro)
				{
					Nitro = false;
				}
				if(PowerUP[i].Shield)
				{
					Shield = false;
				}
				if(PowerUP[i].Double)
				{
					Double = false;
				}
				if(PowerUP[i].Magnet)
				{
					Magnet = false;
				}
				
				if(!Shield && Controller.Bubble)
				{
					Controller.Bubble.active = false;
				}
				
				if(!Nitro && Controller.HeadStartFlame)
				{
					Controller.HeadStartFlame.active = false;
				}
				
			}
		}
		
		//PowerUP Time
		if(PowerUPTime > 0 && !Controller.IsPaused)
		{
			PowerUPTime -= Time.deltaTime;
		}
		
		if(PowerUPTime < 0 && !Controller.IsPaused)
		{
			PowerUPTime = 0;
			
			Controller.Protection = 3f;
			
			Speed.CurrentValue = PlayerSpeed;
			LastSpeed = Speed.CurrentValue;
			Speed.Change = true;
			
			HeadStart = false;
			if(Controller.HeadStartFlame)
			{
				Controller.HeadStartFlame.active = false;
			}
		}
		
		//Create Enemies
		if(RocketTimer > 0 && !Controller.IsPaused && !Controller.IsLoosing && Controller.IsRunning)
		{
			RocketTimer -= Time.deltaTime;
		}
		if(RocketTimer < 0 && !Controller.IsPaused && !Controller.IsLoosing && Controller.IsRunning)
		{
			RocketTimer = RocketReload;
			// Each reload sends a rocket with a chance of 1 in RocketChance.
			int RNG = Random.Range(0, RocketChance);
			if(RNG == 0)
			{
				// The int overload of Random.Range excludes MaxY. The rocket starts 120 units
				// ahead of the player, and its alert sits 2 units inside the right screen edge at
				// the same height.
				int ypos = Random.Range((int) Controller.MinY, (int) Controller.MaxY);
				Vector3 alertPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
				GameObject newRocket;
				GameObject newRocketAlert;
				newRocket = (GameObject) Instantiate(Rocket, new Vector3(Player.gameObject.transform.position.x + 120, ypos, 0), Quaternion.identity);
				//Rocket Alert
				newRocketAlert = (GameObject) Instantiate(RocketAlert, new Vector3(alertPos.x - 2.0f, ypos, 0), Quaternion.identity);
				newRocket.gameObject.GetComponent<LevelObj>().RocketAlert = newRocketAlert;
				Controller.PlaySound(Controller.AudioScript.AlertSound);
			}
		}
		
		//New Level
		if(LastX < Player.transform.position.x + StartSpace && Controller.IsRunning)
		{
			
			LastSpeed = Speed.CurrentValue;
			
			int obstacleID = 0;
			float XMax = 0;
			float XMax2 = 0;
			
			obstacleID = Random.Range(0, Wave.Length);
			
			GameObject newWave;
			newWave = (GameObject) Instantiate(Wave[obstacleID].Obj, new Vector3(LastX, Wave[obstacleID].Obj.GetComponent<WaveSettings>().PosY, 0), Quaternion.identity);
			
			List<GameObject> NewArray;
			
			//Get Transforms
			Transform[] allChildren = newWave.GetComponentsInChildren<Transform>();
			
			foreach (Transform child in allChildren)
			{
				
				// XMax2 ends up as the x of the last child, in hierarchy order, that lies left of
				// the spawn point.
				if(child.position.x < LastX)
				{
					XMax2 = child.position.x;
				}
				
			}
			
			if(XMax2 != 0)
			{
				// Shifts LastX and the wave right by that child's overhang: with LastX 50 and the
				// child at 45, both move to 55, which puts that child at 50.
				LastX = LastX + (LastX - XMax2);
				newWave.transform.position = new Vector3(LastX, newWave.transform.position.y, newWave.transform.position.z);
			}
			
			//Get Objects
			foreach (Transform child in allChildren)
			{
				// Level objects and spawn points are detached so they survive the Destroy of the
				// wave root below; XMax tracks the rightmost of them.
				if(child.gameObject.GetComponent<LevelObj>())
				{
					//Movement
					child.parent = null;
					child.gameObject.GetComponent<LevelObj>().Speed = LastSpeed;
					
					if(child.position.x > XMax)
					{
						XMax = child.position.x;
					}
				}
				else if(child.gameObject.GetComponent<PowerUPSpawn>())
				{
					//Movement
					child.parent = null;
					
					if(child.position.x > XMax)
					{
						XMax = child.position.x;
					}
					
					//PowerUPs
					NewArray = new List<GameObject>(PowerUPs);
					NewArray.Add(child.gameObject);
					PowerUPs = NewArray.ToArray();
				}
			}
			
			
			//Create PowerUP
			if(CreatePowerUP && PowerUPs.Length > 0)
			{
				// One spawn point is picked at random; if there is none, the pending power-up
				// waits for a later wave.
				int RandomID = Random.Range(0, PowerUPs.Length);
				GameObject newPowerUP;
				if(CreateDailyItem)
				{
					//Create PowerUP
					newPowerUP = (GameObject) Instantiate(DailyItem, new Vector3(PowerUPs[RandomID].transform.position.x,
													 				 PowerUPs[RandomID].transform.position.y,
													 				 PowerUPs[RandomID].transform.position.z), 
															Quaternion.identity);
					CreatePowerUP = false;
					CreateDailyItem = false;
					newPowerUP.gameObject.GetComponent<LevelObj>().Speed = LastSpeed;
				}
				else
				{
					//Create PowerUP
					newPowerUP = (GameObject) Instantiate(PowerUP[PowerUPID].Obj, new Vector3(PowerUPs[RandomID].transform.position.x,
													 				 PowerUPs[RandomID].transform.position.y,
													 				 PowerUPs[RandomID].transform.position.z), 
															Quaternion.identity);
					CreatePowerUP = false;
					newPowerUP.gameObject.GetComponent<LevelObj>().PowerUPID = PowerUPID;
					newPowerUP.gameObject.GetComponent<LevelObj>().Speed = LastSpeed;
				}
			}
			
			//Kill PowerUPs
			foreach(GameObject child in PowerUPs) 
			{
				// foreach keeps walking the original array, so every spawn point is destroyed
				// while the field is replaced by an empty array.
				Destroy(child);
				NewArray = new List<GameObject>(PowerUPs);
				NewArray.Clear();
				PowerUPs = NewArray.ToArray();
			}
			
			//Destroy First
			Destroy(newWave);
			
			//New Last X
			LastX = XMax + WaveSpace;
			
		}
		
	}
	
	/// <summary>
	/// Returns the index of the first slot whose flag matches Name, or -1 if none does; any other
	/// name returns 0 when PowerUP is not empty.
	/// </summary>
	public int GetPowerUPID(string Name)
	{
		for(int i=0; i < PowerUP.Length; i++)
		{
			if(Name == "Nitro")
			{
				if(PowerUP[i].Nitro)
					return i;
			}
			else if(Name == "Magnet")
			{
				if(PowerUP[i].Magnet)
					return i;
			}
			else if(Name == "Shield")
			{
				if(PowerUP[i].Shield)
					return i;
			}
			else if(Name == "Double")
			{
				if(PowerUP[i].Double)
					return i;
			}
			else
			{
				return i;
			}
			
		}
		
		return -1;
	}
	
}
