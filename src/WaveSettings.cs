using UnityEngine;

/// <summary>
/// Sits on a wave prefab; LevelManager places each new wave at PosY.
/// </summary>
public class WaveSettings : MonoBehaviour {
	
	public float PosY;
}
