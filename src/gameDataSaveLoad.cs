using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the data of the level in play; null when no level is loaded.
/// </summary>
public class gameDataSaveLoad {

	public static object	_DataLevel;
}
