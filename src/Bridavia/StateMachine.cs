using System;
using System.Collections.Generic;

namespace Bridavia
{
	/// <summary>
	/// A state machine over the values of T: each state has an enter, an update and an exit action,
	/// any of them null. Setting CurrentState runs the exit of the state left and then the enter of
	/// the new one; Update runs the update of the current state.
	/// </summary>
	public class StateMachine<T>
	{
		private class State
		{
			public Action enter;
			public Action update;
			public Action exit;
		}

		private readonly Dictionary<T, State> states = new Dictionary<T, State>();
		private T currentState;

		public T CurrentState
		{
			get => currentState;
			set
			{
				if (states.TryGetValue(currentState, out State previous))
					previous.exit?.Invoke();
				currentState = value;
				if (states.TryGetValue(currentState, out State next))
					next.enter?.Invoke();
			}
		}

		public void AddState(T state, Action enter, Action update = null, Action exit = null)
		{
			states[state] = new State { enter = enter, update = update, exit = exit };
		}

		public void Update()
		{
			if (states.TryGetValue(currentState, out State state))
				state.update?.Invoke();
		}
	}
}
