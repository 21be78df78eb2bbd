/*
 * Delegate types for loading assets and mapping GUIDs to paths, plus a preference-type enum.
 */
using UnityEngine;
using System;

public delegate UnityEngine.Object LoadAssetDelegate(string path, Type type);
public delegate string PathFromGUIDDelegate(string guid);

public enum PrefDataType
{
	stringType,
	intType,
	floatType
}
