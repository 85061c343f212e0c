/*
 * Spins the object endlessly around its Z axis, one full turn every two seconds.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Test
{
	public class LoadingRound : MonoBehaviour {
		public void Start ()
		{
			transform.DOLocalRotate(new Vector3(0, 0, 360), 2, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental);
		}
	}
}
