using UnityEngine;

namespace Assets.Scripts.Test
{
	/// <summary>
	/// Behaviour that only hooks the per-frame Update.
	/// </summary>
	public class TestMovie : MonoBehaviour
	{
		// Update is called once per frame
		void Update()
		{

		}
	}
}
