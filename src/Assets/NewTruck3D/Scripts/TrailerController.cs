/*
 * GetTrailer shows only loader num and remembers it. TrailerOff hides all loaders, and TrailerOn
 * reshows the remembered one, 0 by default.
 */
using UnityEngine;

public class TrailerController : MonoBehaviour {
	public GameObject[] PlayerLoader;
	int trailerNum;

	public void GetTrailer(int num)
	{
		trailerNum = num;
		for (int i = 0; i < PlayerLoader.Length; i++)
		{
			PlayerLoader [i].SetActive (i == num);
		}
	}

	public void TrailerOn()
	{
		PlayerLoader [trailerNum].SetActive (true);
	}

	public void TrailerOff()
	{
		foreach (GameObject loader in PlayerLoader)
		{
			loader.SetActive (false);
		}
	}
}
