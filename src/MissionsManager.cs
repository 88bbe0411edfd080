/*
 * Scales a fixed set of mission targets by a saved stage number, and moves to the next stage once
 * every mission is unlocked. On Awake, LoadMissions multiplies each inspector target by the saved
 * "MissionStage" value, which counts as 1 when the key is absent, and restores the unlocked flags
 * from per-index PlayerPrefs keys. Update then checks every frame and stores in MissionID the
 * index of the first mission that is still locked. When no mission is locked, it increments the
 * saved stage and calls UnlockMissions. That method rescales the targets in memory from the old
 * stage to the new one and clears every flag, both in memory and in PlayerPrefs, so the cycle
 * starts again at mission 0.
 */
using UnityEngine;

public class MissionsManager : MonoBehaviour {

	/// <summary>
	/// Filled in the inspector. Each entry must hold at least three goals, because the loading and
	/// rescaling code reads Goal[0], Goal[1] and Goal[2] directly. The array order decides which
	/// mission MissionID points to first.
	/// </summary>
	public MissionsVars[] Missions;

	/// <summary>
	/// One mission: its goals, plus a flag that Update reads to decide whether the mission still
	/// counts as open.
	/// </summary>
	[System.Serializable]
	public class MissionsVars{
		public GoalsVars[] Goal;
		/// <summary>
		/// Restored from the "MissionUnlocked" key plus the mission index, and set back to false,
		/// along with that key, by UnlockMissions.
		/// </summary>
		[HideInInspector]
		public bool Unlocked;
	}

	/// <summary>
	/// Target counts for one goal. The values entered in the inspector act as stage-1 targets;
	/// after loading, every int field holds that value times the saved stage.
	/// </summary>
	[System.Serializable]
	public class GoalsVars{
		public int OneDistance;
		public int TotalDistance;
		public int OneCoins;
		public int TotalCoins;
		public int OnePowerUPs;
		public int TotalPowerUPs;
		public int UseNitro;
		public int UseShield;
		public int UseDouble;
		public int UseMagnet;
		public int UseHeadStart;
		public int BlankScore;
		public int PlayGames;
		public int BeatScore;
		/// <summary>
		/// Restored from "Mission1Goal", "Mission2Goal" or "Mission3Goal" plus the mission index,
		/// chosen by the goal's position 0, 1 or 2.
		/// </summary>
		[HideInInspector]
		public bool Unlocked;
	}

	/// <summary>
	/// Index of the first mission whose Unlocked flag is false. In a frame where every mission is
	/// unlocked it keeps its previous value, and the reset in that frame makes the next Update set
	/// it to 0.
	/// </summary>
	[HideInInspector]
	public int MissionID;

	/// <summary>
	/// Update does nothing while this is false. Awake sets it before LoadMissions runs, and Awake
	/// comes before any Update.
	/// </summary>
	[HideInInspector]
	public bool Loaded;

	void Awake(){
		Loaded = true;
		LoadMissions ();
	}


	/// <summary>
	/// Must run only once per component instance, because it multiplies the serialized targets in
	/// place. A second call would apply the stage twice: at stage 3, a base of 100 would become 900
	/// instead of 300. With a saved stage of 2, a base OneDistance of 500 becomes 1000.
	/// </summary>
	void LoadMissions(){
		for (int m=0; m<Missions.Length; m++) {
			// A missing key yields 1, so on a first launch the inspector values stay as they are.
			Missions[m].Goal[0].OneDistance *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].TotalDistance *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].OneCoins *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].TotalCoins *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].OnePowerUPs *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].TotalPowerUPs *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseNitro *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseShield *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseDouble *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseMagnet *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseHeadStart *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].BlankScore *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].PlayGames *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].BeatScore *= PlayerPrefs.GetInt("MissionStage",1);

			// The same scaling for the second goal and, below, the third; every target field of
			// each goal is multiplied by the same stage value.
			Missions[m].Goal[1].OneDistance *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].TotalDistance *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].OneCoins *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].TotalCoins *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].OnePowerUPs *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].TotalPowerUPs *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseNitro *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseShield *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseDouble *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseMagnet *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseHeadStart *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].BlankScore *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].PlayGames *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].BeatScore *= PlayerPrefs.GetInt("MissionStage",1);

			Missions[m].Goal[2].OneDistance *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].TotalDistance *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].OneCoins *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].TotalCoins *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].OnePowerUPs *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].TotalPowerUPs *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseNitro *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseShield *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseDouble *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseMagnet *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseHeadStart *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].BlankScore *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].PlayGames *= PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].BeatScore *= PlayerPrefs.GetInt("MissionStage",1);

			// Flags are only ever set to true here. A key that is 0 or absent leaves the field
			// with whatever value it already holds.
			if (PlayerPrefs.GetInt("Mission1Goal"+m,0)==1){
				Missions[m].Goal[0].Unlocked=true;
			}

			if (PlayerPrefs.GetInt("Mission2Goal"+m,0)==1){
				Missions[m].Goal[1].Unlocked=true;
			}

			if (PlayerPrefs.GetInt("Mission3Goal"+m,0)==1){
				Missions[m].Goal[2].Unlocked=true;
			}

			// The mission-level flag is restored separately from its three goal flags; nothing
			// here derives it from them.
			if (PlayerPrefs.GetInt("MissionUnlocked"+m,0)==1){
				Missions[m].Unlocked=true;
			}

		}
		// Loaded is set again here, so it is true once the targets and flags are in place.
		Loaded = true;

	}

	void Update(){
		// The loop returns at the first locked mission. The code after it therefore runs only in a
		// frame where every mission is unlocked, and it advances the stage just once, because the
		// reset locks them all again.
		if (!Loaded) return;
		for (int m=0; m<Missions.Length; m++){
			if (!Missions[m].Unlocked){ 
				// Returning here also skips the stage increase below.
				MissionID=m;
				return;
			}
		}
		// Reached only after the loop has found every mission unlocked.
		if (Missions[Missions.Length-1].Unlocked){
			// The stage must be saved before UnlockMissions runs, because that method reads the
			// new stage and divides by it minus one. If it ran first at stage 1, it would divide
			// by zero.
			PlayerPrefs.SetInt("MissionStage",PlayerPrefs.GetInt("MissionStage",1)+1);
			UnlockMissions ();
		}
	}
	
	/// <summary>
	/// Each target in memory equals base times old stage, so the integer division is exact. The
	/// result is base times new stage, the same value LoadMissions computes from the saved stage on
	/// the next launch. For example, a base of 500 at stage 2 is held as 1000, and 1000 / 2 * 3
	/// gives 1500.
	/// </summary>
	void UnlockMissions(){
		for (int m=0; m<Missions.Length; m++) {

			// These targets are the ones currently in memory, already scaled by the previous
			// stage, so each is divided by that stage before the new one multiplies it. For
			// example, a target of 1000 at stage 2 becomes 1500 when the stage goes to 3.
			Missions[m].Goal[0].OneDistance = Missions[m].Goal[0].OneDistance / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].TotalDistance = Missions[m].Goal[0].TotalDistance / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].OneCoins = Missions[m].Goal[0].OneCoins / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].TotalCoins = Missions[m].Goal[0].TotalCoins / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].OnePowerUPs = Missions[m].Goal[0].OnePowerUPs / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].TotalPowerUPs = Missions[m].Goal[0].TotalPowerUPs / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseNitro = Missions[m].Goal[0].UseNitro / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseShield = Missions[m].Goal[0].UseShield / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseDouble = Missions[m].Goal[0].UseDouble / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseMagnet = Missions[m].Goal[0].UseMagnet / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].UseHeadStart = Missions[m].Goal[0].UseHeadStart / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].BlankScore = Missions[m].Goal[0].BlankScore / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].PlayGames = Missions[m].Goal[0].PlayGames / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[0].BeatScore = Missions[m].Goal[0].BeatScore / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			
			// The second goal, and below it the third, are rescaled with the same
			// divide-then-multiply step, so all three goals stay in step with the saved stage.
			Missions[m].Goal[1].OneDistance = Missions[m].Goal[1].OneDistance / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].TotalDistance = Missions[m].Goal[1].TotalDistance / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].OneCoins = Missions[m].Goal[1].OneCoins / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].TotalCoins = Missions[m].Goal[1].TotalCoins / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].OnePowerUPs = Missions[m].Goal[1].OnePowerUPs / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].TotalPowerUPs = Missions[m].Goal[1].TotalPowerUPs / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseNitro = Missions[m].Goal[1].UseNitro / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseShield = Missions[m].Goal[1].UseShield / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseDouble = Missions[m].Goal[1].UseDouble / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseMagnet = Missions[m].Goal[1].UseMagnet / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].UseHeadStart = Missions[m].Goal[1].UseHeadStart / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].BlankScore = Missions[m].Goal[1].BlankScore / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].PlayGames = Missions[m].Goal[1].PlayGames / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[1].BeatScore = Missions[m].Goal[1].BeatScore / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			
			Missions[m].Goal[2].OneDistance = Missions[m].Goal[2].OneDistance / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].TotalDistance = Missions[m].Goal[2].TotalDistance / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].OneCoins = Missions[m].Goal[2].OneCoins / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].TotalCoins = Missions[m].Goal[2].TotalCoins / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].OnePowerUPs = Missions[m].Goal[2].OnePowerUPs / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].TotalPowerUPs = Missions[m].Goal[2].TotalPowerUPs / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseNitro = Missions[m].Goal[2].UseNitro / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseShield = Missions[m].Goal[2].UseShield / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseDouble = Missions[m].Goal[2].UseDouble / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseMagnet = Missions[m].Goal[2].UseMagnet / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].UseHeadStart = Missions[m].Goal[2].UseHeadStart / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].BlankScore = Missions[m].Goal[2].BlankScore / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].PlayGames = Missions[m].Goal[2].PlayGames / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);
			Missions[m].Goal[2].BeatScore = Missions[m].Goal[2].BeatScore / (PlayerPrefs.GetInt("MissionStage",1) - 1) * PlayerPrefs.GetInt("MissionStage",1);

			// The saved keys are cleared as well as the fields, so that the next LoadMissions does
			// not restore the old stage's flags at the new stage.
			PlayerPrefs.SetInt("Mission1Goal"+m,0);
			Missions[m].Goal[0].Unlocked=false;
			PlayerPrefs.SetInt("Mission2Goal"+m,0);
			Missions[m].Goal[1].Unlocked=false;
			PlayerPrefs.SetInt("Mission3Goal"+m,0);
			Missions[m].Goal[2].Unlocked=false;
			// With every mission flag now false, the next Update finds mission 0 locked first and
			// sets MissionID to 0.
			PlayerPrefs.SetInt("MissionUnlocked"+m,0);
			Missions[m].Unlocked=false;
		}
		
	}
}
