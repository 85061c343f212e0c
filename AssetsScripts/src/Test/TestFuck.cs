/*
 * Exposes an editable TestStr and calls TestUpdateMainViewJson once on Awake.
 */
using UnityEngine;
using MagicFramework.Tools;

namespace Assets.Scripts.Test
{
	public class TestFuck : MonoBehaviour
	{
		public string TestStr;
		// Use this for initialization
		public void Awake ()
		{
			TestUpdateMainViewJson();
		}
		
		public void TestUpdateMainViewJson ()
		{
			
		}
	}
}
