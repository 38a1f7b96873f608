/*
 * Spawns a copy of the Resources asset named by window whenever target reports a press, hooking
 * its input delegate in Start and unhooking it in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadResourceAction : MonoBehaviour
{
	public InputElement target;
	public string window;

	public void Start()
	{
		this.target.inputAction = (InputElement.OnInputAction)Delegate.Combine(this.target.inputAction, new InputElement.OnInputAction(this.OnInputAction));
	}

	public void OnDestroy()
	{
		// Delegate.Remove matches by method and target, so this new delegate removes the one added
		// in Start.
		this.target.inputAction = (InputElement.OnInputAction)Delegate.Remove(this.target.inputAction, new InputElement.OnInputAction(this.OnInputAction));
	}

	public void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.PRESS)
		{
			UnityEngine.Object.Instantiate(Resources.Load(this.window));
		}
	}
}
