/*
 * Names the three stances: standing, crouched and aiming, numbered 0 to 2.
 */
using System;

[Serializable]
public enum StandingState
{
	Standing = 0,
	Crouched = 1,
	Aiming = 2,
}
