/*
 * Runs countdown timers driven by Unity frame time, each with an increasing int id. AddTimer and
 * RemoveTimer only queue changes, because the timers dictionary cannot change while it is being
 * enumerated. Update first ticks and fires active timers, then moves queued timers in, then drops
 * queued removals. A timer added during a frame therefore starts counting on the next Update.
 */
using System.Collections.Generic;

namespace MagicFramework.Manager.PlatformLayer.Time
{
	//时间管理器
	public class TimeManager : Manager
	{
		private readonly Dictionary<int, TimeObject> timers = new Dictionary<int, TimeObject>(64);
            
		//由于在foreach中不能修改，所以这里要用一个临时队列，用于缓存当前添加计时器的申请信息
		private readonly List<TimeObject> waitAddTimers = new List<TimeObject>(8);

		private int id = 0;
		private readonly List<int> removeTimerIds = new List<int>(64);

		/// <param name="time">计时时间长度，单位为秒</param>
		///<param name="repeatTime">执行次数，小于等于1为一次</param>
		///<param name="timeHanlder">计数器事件，无论是否存在如果其中有弹窗等阻塞消息，
		///应该用自己的em以免公用的timeHanlder被阻塞</param>
		public int AddTimer(float time, int repeatTime, TimeHanlder timeHanlder, object arg)
		{
			var obj = new TimeObject()
			{
				Id = id++,
				OrigialTime = time,
				SurplusTime = time,
				RepeatTime = repeatTime,
				Arg = arg,
				TimeHanlder = timeHanlder,
			};
			
			// The id is returned at once, but Contains stays false for it until the next Update
			// moves it in.
			waitAddTimers.Add(obj);
			return obj.Id;
		}

		public void RemoveTimer(int timerId)
		{
			// A timer still waiting to be added is simply dropped from the queue.
			waitAddTimers.RemoveAll(t => t.Id == timerId);
			if (Contains(timerId))
			{
				// Clearing the handler stops the timer from firing again if Update reaches it
				// before the queued removal runs.
				timers[timerId].TimeHanlder = null;
				removeTimerIds.Add(timerId);
			}
		}

		public void RemoveAndInvokeTimer(int timeId)
		{
			TimeObject obj;

			if (timers.TryGetValue(timeId, out obj))
			{
				if (obj.TimeHanlder != null)
				{
					// Fires immediately, whatever time remains; timers still in the add queue are
					// not found here.
					obj.TimeHanlder(obj.Id, obj.Arg, obj);
				}
				RemoveTimer(timeId);
			}
		}

		public bool Contains(int timerId)
		{
			return timers.ContainsKey(timerId);
		}

		public void RestartTimer(int timerId)
		{
			TimeObject obj;
			if (timers.TryGetValue(timerId, out obj))
			{
				obj.Restart();
			}
		}

		public void Update()
		{
			var en = timers.GetEnumerator();
			while (en.MoveNext())
			{
				var item = en.Current.Value;
				// Example: with time 1, repeat 2 and a deltaTime of 0.25, the timer fires on its
				// 4th and 8th tick after becoming active, then its id is queued for removal.
				item.SurplusTime -= UnityEngine.Time.deltaTime;
				if (item.SurplusTime <= 0)
				{
					//执行
					if (item.TimeHanlder != null)
					{
						item.TimeHanlder(item.Id, item.Arg, item);
					}

					item.RepeatTime--;
					if (item.RepeatTime <= 0)
					{
						//移除timer,不能在foreach中修改,所以这里不能直接移除
						removeTimerIds.Add(item.Id);
					}
					else
					{
						//重新计时
						item.SurplusTime = item.OrigialTime;
					}
				}
			}

			//处理等待添加的timer
			for (var i = 0; i < waitAddTimers.Count; i++)
			{
				var t = waitAddTimers[i];
				timers.Add(t.Id, t);
			}
			waitAddTimers.Clear();

			//处理等待移除的timer
			for (var i = 0; i < removeTimerIds.Count; i++)
			{
				timers.Remove(removeTimerIds[i]);
			}
			removeTimerIds.Clear();
		}
	}

	public class TimeObject
	{
		/// <summary>
		/// 时间id
		/// </summary>
		public int Id;

		/// <summary>
		/// 计时时间长度，单位为秒
		/// </summary>
		public float OrigialTime;

		/// <summary>
		/// 当前剩余时间,单位为秒
		/// </summary>
		public float SurplusTime;

		/// <summary>
		/// 剩余执行次数 小于等于1为一次
		/// </summary>
		public int RepeatTime;

		/// <summary>
		/// 自定义参数
		/// </summary>
		public object Arg;

		/// <summary>
		/// 计时事件
		/// </summary>
		public TimeHanlder TimeHanlder;

		public void Restart()
		{
			// Adds back the run that Update subtracts after the handler returns. Calling it from
			// inside the handler therefore keeps the count unchanged and starts a fresh full
			// period.
			RepeatTime++;
			SurplusTime = OrigialTime;
		}
	}
}
