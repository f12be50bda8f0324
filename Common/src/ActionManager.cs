/*
 * Runs callbacks on numbered channels, driven by a time step passed to Update. Each channel holds
 * a first-in first-out queue of ActionHandler objects. Update advances only the head of each queue
 * and dequeues it once Run returns true, so actions on one channel run one after another while
 * separate channels run side by side. A channel is created on its first enqueue and dropped on the
 * first Update that finds its queue empty. The overloads without a channel pick an unused channel
 * number and return it.
 */
namespace Common
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class ActionHandler
	{
		public object context;
		public float waitTime;
		public float runTime;
		public float loopTime;
		public float currentLoopTime;
		public int runCount;
		public ActionType type;
		public ImmediateAction immAction;
		public LoopAction loopAction;
		public PersistAction persistAction;
		public float planTime = -1;
		public int planCount = -1;

		/// <summary>
		/// Returns true when the handler is finished. waitTime is counted down first, so nothing
		/// runs until the delay has passed; a type matching none of the three branches finishes at
		/// once.
		/// </summary>
		public bool Run(float timeDelta)
		{
			waitTime -= timeDelta;

			if (waitTime > 0)
				return false;

			if (type == ActionType.Immediate)
			{
				immAction(context);
				return true;
			}
			else if(type == ActionType.Persist)
			{
				bool result = persistAction(context, runTime);
				// The planTime check comes after the callback, so the callback gets one last call
				// with runTime at or past planTime; with planTime not positive, only its own
				// return value ends it.
				if (planTime > 0 && runTime >= planTime)
					return true;
				runCount++;
				runTime += timeDelta;
				return result;
			}
			else if(type == ActionType.Loop)
			{
				currentLoopTime += timeDelta;
				runTime += timeDelta;
				// Fires at most once per call and keeps the remainder. Example with loopTime 1 and
				// steps of 0.6: 1.6 fires (0.6 left), 1.2 fires (0.2 left), 0.8 waits, 1.4 fires.
				if (currentLoopTime >= loopTime)
				{
					currentLoopTime -= loopTime;
					bool result = loopAction(context,runCount);
					runCount++;
					// runCount is 0 on the first firing, so planCount 3 ends after the callback
					// sees 0, 1 and 2.
					if (planCount > 0 && runCount >= planCount)
						return true;
					return result;
				}
				else
				{
					return false;
				}
			}
			return true;
		}
	}

	public class ActionManager
	{
		private Dictionary<int,Queue<ActionHandler>> actions = new Dictionary<int, Queue<ActionHandler>>();

		private Random random = new Random();

		private void CreateChannel(int channel)
		{
			if (!actions.ContainsKey(channel))
			{
				actions[channel] = new Queue<ActionHandler>();
			}
		}

		public void DoImmediateAction(int channel, ImmediateAction action, object context, float waitTime)
		{
			CreateChannel(channel);
			ActionHandler handler = new ActionHandler();
			handler.immAction = action;
			handler.waitTime = waitTime;
			handler.context = context;
			handler.type = ActionType.Immediate;
			actions[channel].Enqueue(handler);
		}

		public int DoImmediateAction(ImmediateAction action, object context, float waitTime)
		{
			int channel = GetFreeChannel();
			DoImmediateAction(channel, action, context, waitTime);
			return channel;
		}

		public void DoLoopAction(int channel, LoopAction action, object context, float waitTime, int planCount, float loopTime)
		{
			CreateChannel(channel);
			ActionHandler handler = new ActionHandler();
			handler.loopAction = action;
			handler.loopTime = loopTime;
			handler.planCount = planCount;
			handler.waitTime = waitTime;
			handler.context = context;
			// Starting at loopTime makes the first tick after the wait fire immediately.
			handler.currentLoopTime = loopTime;
			handler.type = ActionType.Loop;
			actions[channel].Enqueue(handler);
		}

		public int DoLoopAction(LoopAction action, object context, float waitTime, int planCount, float loopTime)
		{
			int channel = GetFreeChannel();
			DoLoopAction(channel, action, context, waitTime, planCount, loopTime);
			return channel;
		}

		public void DoPersistAction(int channel, PersistAction action, object context, float waitTime, float planTime)
		{
			CreateChannel(channel);
			ActionHandler handler = new ActionHandler();
			handler.persistAction = action;
			handler.waitTime = waitTime;
			handler.planTime = planTime;
			handler.context = context;
			handler.type = ActionType.Persist;
			actions[channel].Enqueue(handler);
		}

		public int DoPersistAction(PersistAction action, object context, float waitTime, float planTime)
		{
			int channel = GetFreeChannel();
			DoPersistAction(channel, action, context, waitTime, planTime);
			return channel;
		}

		public void ClearAll()
		{
			actions.Clear();
		}

		/// <summary>
		/// Returns false for an unknown or already empty channel; the emptied queue stays until the
		/// next Update removes it.
		/// </summary>
		public bool ClearChannel(int channel)
		{
			if(actions.ContainsKey(channel) && actions[channel].Count > 0)
			{
				actions[channel].Clear();
				return true;
			}

			return false;
		}

		public int GetFreeChannel()
		{
			// random.Next() lies in [0, int.MaxValue), so channels are 0 or negative; it retries
			// until the number is unused.
			int channel = - random.Next();
			while (actions.ContainsKey(channel))
				channel = -random.Next();
			return channel;
		}

		public void Update(float timeDelta)
		{
            if (actions == null)
                return;

			var removeList = new List<int>();
			// Keys are copied because callbacks may add or clear channels during this loop.
			int[] keys = actions.Keys.ToArray();
			foreach (int channel in keys)
			{
				// An earlier callback in this pass may have called ClearAll.
				if (!actions.ContainsKey(channel))
					continue;
				if (actions[channel].Count == 0)
					removeList.Add(channel);
				else
				{
					ActionHandler handler = actions[channel].Peek();
					if (handler.Run(timeDelta))
					{
						// Dequeues only if the finished handler is still the head, since its
						// callback may have cleared or refilled the channel.
						if (actions.ContainsKey(channel) && actions[channel].Count > 0 && actions[channel].Peek() == handler)
							actions[channel].Dequeue();
					}
				}
			}
			foreach(int channel in removeList)
			{
				actions.Remove(channel);
			}
		}
	}
}
