using System;

/// <summary>
/// None is 0, the default; later values add ground influence in the air: at jump start, ongoing,
/// then locked.
/// </summary>
[System.Serializable]
public enum MovementTransferOnJump {
	None = 0, // do not transfer velocity from the ground to the air
	InitTransfer = 1, // upon jumping, take over velocity of the ground for one frame. ignore vertical.
	PermaTransfer = 2, // influence movement in air by ground forever. needs some kind of admittance factor otherwise you can steer faster in the air.
	PermaLocked = 3, // like permatransfer, but the player can not change the acceleration/direction in the air.
}
