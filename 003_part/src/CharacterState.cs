using System;

/// <summary>
/// Serializable character states numbered 0 to 4, Idle through Jumping.
/// </summary>
[System.Serializable]
public enum CharacterState {
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4
}
