/*
 * Keeps a shadow under a moving ShadowCenter. Each LateUpdate follows the center on X and Z at the
 * offset recorded in Start and keeps the shadow's own height. It then eases the uniform scale
 * toward a target based on height.
 */
using UnityEngine;

namespace Assets.Scripts.GameLogic.Role
{

    public class ShadowControl : MonoBehaviour
    {
        public Transform ShadowCenter;
        private Vector3 sourceScale;
        private float sourceShadowCubeY;
        private Vector3 offset;

        private void Start()
        {
            sourceScale = transform.localScale;
            sourceShadowCubeY = ShadowCenter.position.y;
            offset = new Vector3(transform.position.x - ShadowCenter.position.x, 0,
                transform.position.z - ShadowCenter.position.z);
        }

        private void LateUpdate()
        {
            transform.position = new Vector3(ShadowCenter.position.x, transform.position.y,
                ShadowCenter.position.z) + offset;

            // The target is sourceScale.x minus the height gain times frame time, truncated to
            // three decimals. For example, scale 1, a rise of 0.5 and deltaTime 0.02 give 0.99.
            // MoveTowards then moves the scale by at most deltaTime per frame.
            var argScale = new Vector3((int) ((sourceScale.x - (ShadowCenter.position.y - sourceShadowCubeY)*Time.deltaTime)*1000)*0.001f,
                (int) ((sourceScale.x - (ShadowCenter.position.y - sourceShadowCubeY)*Time.deltaTime)*1000)*0.001f,
                (int) ((sourceScale.x - (ShadowCenter.position.y - sourceShadowCubeY)*Time.deltaTime)*1000)*0.001f);
            if (transform.localScale != argScale)
            {
                transform.localScale = Vector3.MoveTowards(transform.localScale, argScale, Time.deltaTime);
            }
        }
    }
}
