/*
 * Enum of three play modes, from a single run to ping-pong looping.
 */
using UnityEngine;

public enum MCTPlayMode
{
	once,
	loop,
	pingPongLoop
}
