/*
 * On each left click, casts a ray from the main camera through the cursor and, if it hits a
 * collider whose name starts with "Plane", sends the NavMeshAgent to the hit point.
 */
using UnityEngine;

namespace Assets.Scripts.Test
{
	public class NavMeshTest : MonoBehaviour
	{
		private NavMeshAgent agent;

		// Use this for initialization
		public void Awake ()
		{
			agent = GetComponent<NavMeshAgent>();
		}
		
		// Update is called once per frame
		public void Update ()
		{
			if( Input.GetMouseButtonDown(0))
			{
				RaycastHit raycastHit;
				if( Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out raycastHit) )
				{
					if( raycastHit.collider.name.StartsWith("Plane"))
					{
						agent.SetDestination(raycastHit.point);
					}
				}
			}
		}
	}
}
