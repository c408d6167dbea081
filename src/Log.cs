using UnityEngine;

/// <summary>
/// The game's log: each line goes to Debug.Log.
/// </summary>
public class Log {
	public static void Add(string text){
		Debug.Log(text);
	}
}
