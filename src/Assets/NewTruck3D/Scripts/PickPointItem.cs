/*
 * Shows or hides a pick point's items by setting each direct child active or inactive.
 */
using UnityEngine;

public class PickPointItem : MonoBehaviour {
	public void ShowItem()
	{
		SetItems (true);
	}

	public void HideItem()
	{
		SetItems (false);
	}

	void SetItems(bool show)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild (i).gameObject.SetActive (show);
		}
	}
}
