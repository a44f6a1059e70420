/*
 * Small state machines. An FSMDesc holds only its current StateDesc, and FSMService sets that
 * state and calls the listeners registered for that FSM. FSMState lets a scene object check
 * whether its state is the current one. FSMStack is a separate global stack of states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.StateMachine
{
	public class StateDesc
	{
		public string Name;
	}

	public class FSMDesc
	{
		public StateDesc CurrentState;
	}

	/// <summary>
	/// A scene object standing for one state of one FSM.
	/// </summary>
	public class FSMState : MonoBehaviour
	{
		[SerializeField]
		private FSMDesc fsm;
		[SerializeField]
		private StateDesc state;

		public FSMDesc FSM { get { return fsm; } }

		/// <summary>
		/// Compares by reference, so it is true only for the very StateDesc this object was given.
		/// </summary>
		public bool IsCurrentState { get { return fsm.CurrentState == state; } }
	}

	public static class FSMService
	{
		private static readonly Dictionary<FSMDesc, Action<FSMDesc, StateDesc>> listeners = new Dictionary<FSMDesc, Action<FSMDesc, StateDesc>>();

		public static void AddStateChangedListener(Action<FSMDesc, StateDesc> listener, FSMDesc fsm)
		{
			// A missing key gives null, and null plus the listener is the listener alone. Adding
			// the same listener twice makes it run twice.
			listeners[fsm] = listeners.TryGetValue(fsm) + listener;
		}

		public static void ChangeState(FSMDesc fsm, StateDesc state)
		{
			// The state is set before the listeners run, so they already see it as current.
			fsm.CurrentState = state;
			Action<FSMDesc, StateDesc> listener = listeners.TryGetValue(fsm);
			if (listener != null)
			{
				listener(fsm, state);
			}
		}
	}

	/// <summary>
	/// The states pushed over the current one, such as a popup's.
	/// </summary>
	public static class FSMStack
	{
		private static readonly Stack<StateDesc> states = new Stack<StateDesc>();

		public static int Count { get { return states.Count; } }

		public static void Push(StateDesc state)
		{
			states.Push(state);
		}

		public static StateDesc Pop()
		{
			return states.Pop();
		}
	}
}
