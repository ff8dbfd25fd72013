/*
 * A lazily created singleton wrapping a stack of screens. The top state is the active one, and
 * each push or pop calls Initialise on the new top.
 */
using System.Collections.Generic;
using SFML.System;
using SFML.Graphics;

public class StateStack
{
	private static StateStack instance;
	public Stack<State> stateStack = new Stack<State>();
	public static StateStack Instance
	{
		get
		{
			if (instance == null)
				instance = new StateStack();
			return instance;
		}
	}

	public void PushState(State state)
	{
		this.stateStack.Push(state);
		stateStack.Peek().Initialise();
	}

	/// <summary>
	/// This needs at least two states, since Peek throws on an empty stack. The exposed state is
	/// initialised again.
	/// </summary>
	public void PopState()
	{
		this.stateStack.Pop();
		stateStack.Peek().Initialise();
	}

	public State PeekState()
	{
		return this.stateStack.Peek();
	}
}
