/*
 * Base for managers: Unity's Awake calls Init, which subclasses override for their setup.
 */
using MagicFramework.Manager.PlatformLayer.Base;

namespace MagicFramework.Manager
{
public class Manager:MonoBase,IManager
	{
        public Manager()
        {
        }

        public void Awake()
        {
            Init();
        }
        protected virtual void Init()
        {
        }
	}
}
