using UnityEngine;

/// <summary>
/// Marks a wave's child where LevelManager may place a power-up.
/// </summary>
public class PowerUPSpawn : MonoBehaviour {
	
}
