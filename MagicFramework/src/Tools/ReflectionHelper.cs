/*
 * Finds members that carry a given attribute through reflection and passes each member with its
 * attribute to a callback, which UiView uses to bind widget fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MagicFramework.Tools
{
    public static class ReflectionHelper
    {
       
        private static List<Pair<MemberInfo, Attribute>> GetMemberInfoAndAttributePairs<T>(Type type) where T : Attribute
        {
            var result = new List<Pair<MemberInfo, Attribute>>(16);

            // Static and instance members of any visibility are scanned; GetMembers does not
            // return private members declared only in base classes.
            var members = type.GetMembers(BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
            var typeT = typeof(T);

            for (var i = 0; i < members.Length; i++)
            {
                var m = members[i];

                // The returned array has element type T, so the cast holds; inherited attribute
                // instances are included.
                var atrs = (T[])Attribute.GetCustomAttributes(m, typeT);

                for (var j = 0; j < atrs.Length; j++)
                {
                    var atr = atrs[j];
                    // One pair is made per attribute instance, so a member with two matching
                    // attributes is processed twice.
                    result.Add(new Pair<MemberInfo, Attribute>(m, atr));
                }
            }
            return result;
        }

        private static void HandleList<TAttribyteType, TMemberType>(object instance, Action<object, TMemberType, TAttribyteType> pro, List<Pair<MemberInfo, Attribute>> list) where TAttribyteType : Attribute where TMemberType : MemberInfo
        {
            for (var i = 0; i < list.Count; i++)
            {
                var pair = list[i];
                // A tagged member that is not a TMemberType, such as a property when FieldInfo is
                // requested, makes this cast throw.
                pro(instance, (TMemberType)pair.First, (TAttribyteType)pair.Second);
            }
        }
		#region 反射处理

        public static void ProcessMemberWithCustomAttribute<T, TMemberType>(object instance, Action<object, TMemberType, T> pro) where TMemberType : MemberInfo where T : Attribute
		{
			var pairs = GetMemberInfoAndAttributePairs<T>(instance.GetType());
			HandleList(instance, pro, pairs);
		}

		#endregion
	}
}
