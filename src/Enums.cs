/*
 * Shared enumerations for AI states, screen alignment, view modes, nebula channel sources, output
 * scaling, render queues, spacetime effects and target movement.
 */
using UnityEngine;


public enum AIState
{
    Idle,
    Patrol,
    Attacking,
    TurnPosition
}

public enum Alignment
{
	None,
	LeftTop,
	RightTop,
	LeftBot,
	RightBot,
	MiddleTop,
	MiddleBot
}

public enum NavMode
{
    Third,
    Cockpit,
    None
}

public enum SgtNebulaSource
{
	None,
	Red,
	Green,
	Blue,
	Alpha,
	AverageRgb,
	MinRgb,
	MaxRgb
}

public enum SgtOutputMode
{
	Linear,
	Logarithmic
}

public enum SgtRenderQueue
{
	/// <summary>
	/// These numbers match Unity's built-in render queue values, so casting a member to int gives a
	/// usable queue index.
	/// </summary>
	Background = 1000,
	Geometry   = 2000,
	AlphaTest  = 2450,
	Transparent = 3000,
	Overlay    = 4000,
}

public enum SgtSpacetimeEffect
{
	Pinch,
	Offset
}

public enum TargetBehavior
{
    Static,
    Moving,
    Flying
}
