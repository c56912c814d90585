/*
 * Serializable settings for a colliding sound source, adding nothing to the shared data fields.
 */
using System;
using UnityEngine;

[Serializable]
public class CollidingSoundSourceData : PhysicalSoundSourceData
{
	public CollidingSoundSourceData()
	{
	}
}
