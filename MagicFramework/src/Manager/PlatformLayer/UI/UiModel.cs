/*
 * Empty model base; NullModel satisfies the new() constraint when a controller has no model data.
 */
namespace MagicFramework.Manager.PlatformLayer.UI
{
	public abstract class UiModel
	{
		//所有模型基类
	}

	public class NullModel : UiModel{}
}
