/*
 * Publishes the most recently awoken instance statically, alongside one link string.
 */
using UnityEngine;

public class AppLinks : MonoBehaviour {
	public static AppLinks _Instance;
	public string s1Link;

	void Awake()
	{
		_Instance = this;
	}
}
