/*
 * Byte flags for property scope; GameAndActor is Game | Actor (1 | 2 = 3).
 */
using System;

[Flags]
public enum PropertyTypeFlag : byte
{
	None = 0,

	Game = 1,

	Actor = 2,

	GameAndActor = 3
}
