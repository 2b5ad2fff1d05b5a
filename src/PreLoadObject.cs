/*
 * Tags an instance with the name of the pool it came from, for Despawn.
 */
using UnityEngine;

public class PreLoadObject: MonoBehaviour
{
	public string poolName;
}
