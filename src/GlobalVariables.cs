/*
 * Static settings and shared game state, read and written by the player, enemy and game-over
 * scripts across scene loads.
 */
using UnityEngine;

public static class GlobalVariables
{
	public static float mouseSensivity = 1;
	public static bool MouseSmoothing = true;
	public static int MouseQueueLength = 4;
	public static bool playerControl;
	public static bool WASDControl = true;
	public static int treasureLeft = 10;
	public static bool canBlink;
	public static int panic;
	public static int sanity = 92;
}
