using System.Collections.Generic;
using ModalityMenuFramework;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	static T Build<T>(string name, Transform parent, System.Action<T> setup) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		T c = go.AddComponent<T>();
		setup(c);
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void TapOnToggleSelectsItAndClearsTheOthers()
	{
		List<InputElement.InputAction> heard = new List<InputElement.InputAction>();
		DefaultToggleButton[] buttons = new DefaultToggleButton[2];
		for (int i = 0; i < 2; i++)
			buttons[i] = Build<DefaultToggleButton>("toggle" + i, null, b =>
			{
				b.inputElement = b.gameObject.AddComponent<InputElement>();
				b.mainText = new GameObject("text" + b.name).AddComponent<tk2dTextMesh>();
			});
		buttons[0].isSelected = true;
		Build<ToggleGroup>("group", null, g => g.buttons = buttons);
		buttons[1].inputElement.inputAction += (e, action, input) => heard.Add(action);
		Engine.Step();

		string printed = Output(() =>
		{
			Input.Tap(buttons[1].gameObject);
			Engine.Run(0.2f);
		});
		Assert.False(buttons[0].isSelected);
		Assert.True(buttons[1].isSelected);
		Assert.False(buttons[1].enabled);
		Assert.Contains("texttoggle1: ", printed);
		Assert.Equal(new[] { InputElement.InputAction.DOWN, InputElement.InputAction.SELECT_MOUSEDOWN, InputElement.InputAction.PRESS,
			InputElement.InputAction.UP, InputElement.InputAction.CLICK, InputElement.InputAction.TAP, InputElement.InputAction.SELECT,
			InputElement.InputAction.CONFIRM, InputElement.InputAction.RELEASE }, heard);
	}

	[Fact]
	public void TapOnElementWithDisabledColliderReachesNothing()
	{
		CameraInputHandler handler = Camera.main.GetComponent<CameraInputHandler>();
		InputElement element = new GameObject("button").AddComponent<InputElement>();
		element.collider.enabled = false;
		int hits = 0, screenWide = 0;
		element.inputAction += (e, a, i) => hits++;
		handler.inputAction += (e, a, i) => { if (e == handler) screenWide++; };
		Input.Tap(element.gameObject);
		Engine.Run(0.2f);
		Assert.Equal(0, hits);
		Assert.Equal(9, screenWide);
	}

	[Fact]
	public void ArrowKeysMoveTheQuitDialogHighlightAndReturnSelectsIt()
	{
		List<string> selected = new List<string>();
		AlertQuitGameMenuSelector selector = Build<AlertQuitGameMenuSelector>("selector", null, s =>
		{
			foreach (string id in new[] { "Yes", "No" })
				Build<MenuSelectorPoint>(id, s.transform, p => p.id = id);
		});
		selector.onSelectMenuItem += id => selected.Add(id);
		Engine.Step();

		foreach (KeyCode key in new[] { KeyCode.Return, KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.Return, KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.Return })
		{
			Input.PressKey(key);
			Engine.Run(0.1f);
		}
		selector.Pause();
		Input.PressKey(KeyCode.RightArrow);
		Engine.Run(0.1f);
		Input.PressKey(KeyCode.Return);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "Yes", "No", "Yes" }, selected);
		Object.Destroy(selector.gameObject);
	}

	[Fact]
	public void ScaleInterfaceKeepsAlignedPartsUnderScreenAnchors()
	{
		ScaleInterface ui = Build<ScaleInterface>("ui", null, s =>
		{
			s.cam = new GameObject("uicam").AddComponent<Camera>();
			Build<InterfaceAlignment>("corner", s.transform, a => a.scaleAlignment = ScaleAlignment.TOP_LEFT);
		});
		Engine.Step();
		Transform corner = ui.GetComponentInChildren<InterfaceAlignment>().transform;
		Assert.NotEqual(ui.transform, corner.parent);
		Assert.Equal(ui.transform, corner.parent.parent);
		Object.Destroy(ui.gameObject);
	}
}
