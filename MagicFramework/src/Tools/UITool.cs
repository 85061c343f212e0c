/*
 * Reports whether the mouse is over any UI element by raycasting the current pointer position
 * through the scene's EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using MagicFramework.Manager.PlatformLayer.UI;

/// <summary>
/// UGUI 工具类
/// </summary>

namespace MagicFramework.Tools
{
    public class UITool
    {
        public static bool IsPointerOverGameObject()
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.pressPosition = Input.mousePosition;
            eventDataCurrentPosition.position = Input.mousePosition;

            List<RaycastResult> results = new List<RaycastResult>();
            // A hit from any raycaster counts, so non-interactive raycast targets also return
            // true; EventSystem.current must exist.
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

            return results.Count > 0;
        }

    }
}
