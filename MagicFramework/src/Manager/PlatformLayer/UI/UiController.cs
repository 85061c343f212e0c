/*
 * Binds a view and a model to GuiManager. Load places the view under the UI root and only then
 * calls InitEventHanlder, so handlers can use the loaded widgets.
 */
using MagicFramework.Manager.PlatformLayer.Base;

namespace MagicFramework.Manager.PlatformLayer.UI
{
	public abstract class UiController<TView, TModel> : Base.Base, IUiController
		where TView : UiView, new()
		where TModel : UiModel, new()
	{
		protected GuiManager GuiManager;
		protected TView UiView = new TView();
		protected TModel Model = new TModel();

		public abstract void InitEventHanlder();

		public abstract string UiPath { get; }

		public void Load(GuiManager guiManager)
		{
			this.GuiManager = guiManager;
			UiView.Load(UiPath, guiManager.UiRoot);
			InitEventHanlder();
		}

		public bool IsShow
		{
			get { return UiView.IsShow; }
		}

		public virtual void Show()
		{
			UiView.Show();
		}

		public virtual void Hide()
		{
			UiView.Hide();
		}

		public virtual void Unload()
		{
			UiView.Unload();
			// After deregistration, the next GetUiController call for this type builds a new
			// controller.
			GuiManager.UnloadUiController(GetType());
			RemoveAllEvent();
		}
	}
}
