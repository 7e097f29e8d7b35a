using UnityEngine;

/// <summary>
/// The player's weapons; GameController only holds a reference to it.
/// </summary>
public class PlayerWeapons : MonoBehaviour {
}
