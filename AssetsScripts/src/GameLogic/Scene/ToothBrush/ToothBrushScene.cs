/*
 * Drives a tooth-brushing scene: on load it reads the ToothBrushAnimTable config, shows the
 * brushing UI, and maps up to twelve child objects named "0" to "11" into tooth slots. Callers
 * move the role to a tooth with MoveTargetTooth and then start brushing with PlayToothBrushAnim,
 * which plays a random effect and starts a one-shot timer that returns the role to idle and turns
 * that tooth to the smile material. Platform ToothBrushState events pause, resume or end the
 * session. Pausing and unloading both drop the pending timer through its stored id.
 */
using UnityEngine;
using Assets.Scripts.Table;
using DG.Tweening;

using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Manager.PlatformLayer.Time;
using MagicFramework.Tools;

namespace Assets.Scripts.GameLogic.Scene.ToothBrush
{
	public class ToothBrushScene:AppMain.AppSceneBase
	{
		public const int MaxToothCount = 12;

		#region property

		private Assets.Scripts.UI.ToothBrush.ToothBrushController ToothBrushUi { get { return GuiManager.GetUiController<Assets.Scripts.UI.ToothBrush.ToothBrushController>(); } }

		public override MagicFramework.Manager.PlatformLayer.Scene.SceneType SceneType { get { return MagicFramework.Manager.PlatformLayer.Scene.SceneType.ToothBrush; } }

		#endregion

		/// <summary>
		/// Indexed by tooth number, which is also the child name looked up in LoadComponent;
		/// ToothBrushAnimData.ToothIndex must stay below MaxToothCount.
		/// </summary>
		public readonly ToothPosition[] ToothPostions = new ToothPosition[MaxToothCount];

		private Material toothSmileMat;
		private Material toothCryMat;

		private readonly string[] toothBrushEffectPaths = new string[] { "Effects/Prefabs/ToothBrush/Eff_Bohe", "Effects/Prefabs/ToothBrush/Eff_Molihua", "Effects/Prefabs/ToothBrush/Eff_Xiaohua" };

		/// <summary>
		/// Id of the latest brushing timer, int.MinValue until PlayToothBrushAnim first runs; only
		/// the most recent id is kept.
		/// </summary>
		private int currentToothAnimTimerId = int.MinValue;
		public bool IsPause;
		/// <summary>
		/// Last target passed to MoveTargetTooth, handed to the Idle state when the session ends.
		/// </summary>
		private ToothBrushAnimData currentAnimData;

		protected override void Init ()
		{
			base.Init ();

			TableManager.LoadTable(new MagicFramework.Tools.Pair<System.Type, string>(typeof(ToothBrushAnimTable), "Config/Table/ToothBrushAnimTable"));
			ToothBrushUi.Show();
		}

		protected override void InitEventHandler ()
		{
			RegisterEvent(MagicFramework.Manager.PlatformLayer.Platform.UnityCommondType.ToothBrushState, ToothBrushStateChange);
		}

		/// <summary>
		/// State 2 resumes and re-enters the brushing state, 1 pauses, and any other value pauses
		/// and switches to Idle; both pausing branches call RemoveAndInvokeTimer on the current
		/// brushing timer rather than only removing it.
		/// </summary>
		private void ToothBrushStateChange(object arg)
		{
			var state = (MagicFramework.Common.Platform.Data.StatePaltformData)arg;
			if( state.state == 2 )
			{
				IsPause = false;
				ChangeState(FSM.AppState.ToothBrush, 0);
			}
			else if( state.state == 1 )
			{//暂停
				IsPause = true;
				TimeManager.RemoveAndInvokeTimer(currentToothAnimTimerId);
			}
			else
			{
				IsPause = true;
				TimeManager.RemoveAndInvokeTimer(currentToothAnimTimerId);
				ChangeState(FSM.AppState.Idle, 1, currentAnimData);
			}
		}

		protected override void LoadComponent ()
		{
			base.LoadComponent ();
			toothSmileMat = ResourceManager.LoadObject<Material>("Scene/ToothBrush/Materials/ToothSmile", false);
			toothCryMat = ResourceManager.LoadObject<Material>("Scene/ToothBrush/Materials/ToothCry", false);

			for( var i = 0; i < ToothPostions.Length; i ++ )
			{
				// The child name is the slot index, e.g. slot 4 looks for a child named "4".
				var rootGo = ObjectTools.GetChildByName(gameObject, i.ToString());
				if( rootGo != null )
				{
					ToothPostions[ i ] = ToothPosition.Create(rootGo);
				}
			}
		}


		public void MoveTargetTooth( ToothBrushAnimData data )
		{
			currentAnimData = data;
			// IsLeft and IsUp are 0 or 1 and drive the animator blends; e.g. ToothIndex 7 gives
			// LeftRightBlend 0 and UpDownBlend 1.
			Role.SetAnimatorFloat("LeftRightBlend", data.IsLeft);
			Role.SetAnimatorFloat("UpDownBlend", data.IsUp);
			Role.SetAction(ActionDef.Idle, false);
			// BrushType picks which of the tooth's brush positions to stand at, so the table's
			// ToothIndex must point to a slot that holds a tooth.
			var pos = ToothPostions[ data.ToothIndex ].BrushPosition[data.BrushType];
			Role.MoveToPosition(pos.position, pos.rotation.eulerAngles, 1, null);
		}

		public void PlayToothBrushAnim( ToothBrushAnimData data )
		{
			var epath = toothBrushEffectPaths[UnityEngine.Random.Range(0, toothBrushEffectPaths.Length)];
			Role.SetAction(data.GetBrushAction(), false);
			var go = ResourceManager.LoadEffect(epath);
			go.transform.SetParent(ToothPostions[data.ToothIndex].Tooth, false);
			go.transform.localPosition = new Vector3(-10, 0, 0);
			// One-shot timer of BrushTime; the effect object rides along as the timer argument, so
			// the callback recycles exactly the effect it spawned, and the id is kept so a pause
			// or Unload can cancel it.
			this.currentToothAnimTimerId = TimeManager.AddTimer( data.BrushTime, 1, (id, o, timer) => {
				if( o != null )
				{
					var effGo = (GameObject)o;
					Role.SetAction(ActionDef.Idle, false);
					ResourceManager.RecycleObject(effGo);
					MakeToothSmile(data.ToothIndex);
				}
			}, go );
		}

		public void MakeAllToothCry()
		{
			foreach( var tp in ToothPostions )
			{
				// A slot with no tooth child stays null and is skipped.
				if( tp != null )
				{
					tp.Tooth.GetComponent<Renderer>().material = toothCryMat;
				}
			}
		}

		private void MakeToothSmile( int index )
		{
			var tp = ToothPostions[index];
			if( tp != null )
			{
				tp.Tooth.GetComponent<Renderer>().material = toothSmileMat;
			}
		}

		public override void Unload ()
		{
			base.Unload ();
			TimeManager.RemoveTimer(currentToothAnimTimerId);
			ToothBrushUi.Unload();
		}
	}
}
