/*
 * Indexes an actor's Transforms by name so that objects can be attached to a named bone.
 */
using System.Collections.Generic;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Manager.LogicLayer.Role.Actor
{
    public class ActorBoneHandler
    {
        private readonly Dictionary<string, Transform> bones=new Dictionary<string, Transform>();

        public void InitBone(GameObject actor)
        {
            Transform[] allBones = actor.GetComponentsInChildren<Transform>();
            foreach (Transform bone in allBones)
            {
                // GetComponentsInChildren includes the root and skips inactive children. When
                // names repeat, the first transform found keeps the name and later ones are
                // skipped.
                if (!bones.ContainsKey(bone.name))
                {
                    bones.Add(bone.name,bone);
                }
            }
        }

        public void BindGameObjectInBone(string boneName, GameObject obj)
        {
            Transform bone;
            if (bones.TryGetValue(boneName,out bone))
            {
                // With worldPositionStays false the object's local position becomes its offset
                // from the bone; rotation and scale are then reset to identity.
                obj.transform.SetParent(bone,false);
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
            }
            else
            {
                // The log names the object, not the missing bone.
                LogTool.LogError("can't find bone in gameObejct:" +obj.name);
            }
        }
    }
}
