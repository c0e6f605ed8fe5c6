/*
 * Names six kinds, key through pickLock, numbered 0 to 5.
 */
using System;

[Serializable]
public enum NUSO_Tipology
{
	key = 0,
	card = 1,
	eye = 2,
	finger = 3,
	code = 4,
	pickLock = 5,
}
