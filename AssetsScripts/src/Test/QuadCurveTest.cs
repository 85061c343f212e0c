/*
 * Each frame, places the object's children on a circle of Radius in the local XZ plane, spaced
 * evenly by child order and shifted by Offset radians. A second method gives points on a quadratic
 * Bezier curve from left, pulled toward forward, to right of the object.
 */
using UnityEngine;

namespace Assets.Scripts.Test
{
	public class QuadCurveTest : MonoBehaviour {

		private Transform[] trans;

		public float Radius = 10;
		public float Offset = 0.01f;

		public void Awake ()
		{
			trans = new Transform[transform.childCount];
			for( var i = 0; i < transform.childCount; i ++ )
			{
				trans[i] = transform.GetChild(i);
			}
		}
		
		// Update is called once per frame
		public void Update ()
		{
			

			for( var i = 0; i < trans.Length; i ++ )
			{
				trans[i].transform.localPosition = GetRoundnessPoint(i, trans.Length);
			}
		}

		public Vector3 GetQuadCurvePoint( int index, int maxIndex )
		{
			var point = transform.localPosition;

			var p0 = point + Vector3.left * Radius;
			var p1 = point + Vector3.forward * Radius;
			var p2 = point + Vector3.right * Radius;

			// t is index over child count minus Offset; with 4 children and Offset 0.01, index 2
			// gives t = 0.49.
			var t = (float)index / trans.Length - Offset;

			return Mathf.Pow(1 - t, 2) * p0  + 2 * t * (1 - t) * p1 + Mathf.Pow(t, 2) * p2;
		}

		public Vector3 GetRoundnessPoint( int index, int maxIndex )
		{
			// E.g. child 1 of 4 with Offset 0.01: rad = π/2 − 0.01, giving about (0.1, 0, 10) for
			// Radius 10.
			var rad = ((float)index / maxIndex) * Mathf.PI * 2 - Offset;
			var posx = Radius * Mathf.Cos( rad );
			var posz = Radius * Mathf.Sin( rad );

			return new Vector3( posx, 0, posz );
		}
	}
}
