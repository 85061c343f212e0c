/*
 * Caches the object's Animator on start and sets one trigger on it.
 */
using UnityEngine;

namespace Assets.Scripts.Test
{
	public class TestAnimator : MonoBehaviour {

		private Animator animator;

		public void Start()
		{
			animator = GetComponent<Animator>();
			animator.SetTrigger ("");
		}
	}
}
