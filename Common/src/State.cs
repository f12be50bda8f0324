/*
 * Runs game states on a stack, where each state is also an ActionManager with its own timed
 * actions. StateMachine keeps prototype states by name. Push clones one with CreateInstance, wires
 * its PopState, PushState and PostEvent delegates back to the machine, tells the current top
 * through CoverBy, then calls Enter. Update ticks every stacked state, bottom first. DoEvent
 * offers an event to each state except the sender, bottom first, until one returns true.
 */
using System.Collections.Generic;
using System;

namespace Common
{
	public abstract class State : ActionManager
	{
		public string Name;
		public float PassedTime;
		public float StateTime;
		private bool timeOut;

		public Action PopState;
	    public Action<string> PushState;
	    public Action<int, object> PostEvent;

		public abstract State CreateInstance();

		/// <summary>
		/// Hides the non-virtual ActionManager.Update. OnTimeOut runs once, on the first tick where
		/// PassedTime reaches StateTime, and that tick skips OnUpdate.
		/// </summary>
		public void Update(float elapsedTime)
		{
			base.Update(elapsedTime);

			PassedTime += elapsedTime;
			if (PassedTime >= StateTime && !timeOut)
			{
				OnTimeOut();
				timeOut = true;
			}
			else
				OnUpdate(elapsedTime);
		}

		public void Enter()
		{
			PassedTime = 0;
			timeOut = false;
			OnEnter();
		}

		public void Exit()
		{
			OnExit();
		}

		public virtual void CoverBy(State state)
		{

		}

		public virtual void ExposeBy(State state)
		{

		}

		/// <summary>
		/// Pop removes the top of the stack, which is this state only when it is on top; the named
		/// state is then pushed.
		/// </summary>
		public void SwitchTo(string name) {
			PopState();
			PushState(name);
		}

		protected virtual void OnEnter()
		{

		}

		protected virtual void OnExit()
		{

		}

		protected virtual void OnTimeOut()
		{

		}

		public virtual void OnUpdate(float elapsedTime)
		{

		}

		public virtual bool OnEvent(State sender, int eventid, object context) {
			return false;
		}
	}

	public class StateMachine<S>
	 where S : State
	{
		protected SortedDictionary<string, S> templates = new SortedDictionary<string, S>();
		protected List<S> stateStack = new List<S>();

		public S Peek()
		{
			if (stateStack.Count == 0)
				return null;
			return stateStack[stateStack.Count - 1];
		}

		public void RegistSatate(S state)
		{
			templates.Add(state.Name, state);
		}

		public void Push(string stateName)
		{
			// Unknown names are ignored.
			if (templates.ContainsKey(stateName))
			{
				var s = templates[stateName];
				State ns = s.CreateInstance();

				ns.PopState = () => { Pop(); };
				ns.PushState = (name) => { Push(name); };

                ns.PostEvent = (eventid, context) => { this.DoEvent(ns, eventid, context); };

				if (stateStack.Count > 0)
				{
					s = stateStack[stateStack.Count - 1];
					s.CoverBy(ns);
				}

				stateStack.Add((S)ns);

				ns.Enter();
			}
		}

		public void Pop()
		{
			// Throws on an empty stack. The newly exposed state hears ExposeBy before the removed
			// state's Exit.
			State s = stateStack[stateStack.Count - 1];
			stateStack.RemoveAt(stateStack.Count - 1);
			if (stateStack.Count > 0)
			{
				S ss = stateStack[stateStack.Count - 1];
				ss.ExposeBy(s);
			}

			s.Exit();
		}

		public void Update(float elapsedTime)
		{
			// Copied because a state's update may push or pop.
			State[] arr = stateStack.ToArray();
			foreach (var s in arr)
				s.Update(elapsedTime);
		}

		public void DoEvent(State sender, int eventid, object context) {
			State[] arr = stateStack.ToArray();
			foreach (var s in arr) {
				if (s == sender)
					continue;
				if (s.OnEvent(sender, eventid, context))
					return;
			}
		}
	}
}
