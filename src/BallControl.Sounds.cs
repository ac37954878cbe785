/*
 * Three hit clips that play fills when it builds the ball scene.
 */
using UnityEngine;

public partial class BallControl
{
	public AudioClip hit1Sound;
	public AudioClip hit2Sound;
	public AudioClip hit3Sound;
}
