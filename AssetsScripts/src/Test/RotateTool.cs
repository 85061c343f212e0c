/*
 * Rotates the object about its back axis by Speed degrees per second.
 */
using UnityEngine;

namespace Assets.Scripts.Test
{
	public class RotateTool : MonoBehaviour
	{
		public float Speed;

		public void Update () {
			transform.Rotate(Vector3.back,Time.deltaTime * Speed);
		}
	}
}
