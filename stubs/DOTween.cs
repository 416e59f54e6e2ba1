// Stand-in for DOTween's DOTweenAnimation (DG.Tweening), not DOTween itself: the tween plays on nothing and draws nothing.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DOPlayBackwards() { }
	}
}
