/*
 * Builds two toggle buttons and their group from bare game objects, then taps the second button.
 * Selection must move to it, the tapped button is disabled while selected, and its text is printed
 * under the text object's name.
 */
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	static T Build<T>(string name, System.Action<T> setup) where T : Component
	{
		GameObject go = new GameObject(name);
		// Inactive while the components are added, so Unity defers their Awake and OnEnable until
		// setup has filled in the fields they need.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		setup(c);
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void TapOnToggleSelectsItAndClearsTheOthers()
	{
		DefaultToggleButton[] buttons = new DefaultToggleButton[2];
		for (int i = 0; i < 2; i++)
			buttons[i] = Build<DefaultToggleButton>("toggle" + i, b =>
			{
				b.inputElement = b.gameObject.AddComponent<InputElement>();
				b.mainText = new GameObject("text" + b.name).AddComponent<tk2dTextMesh>();
			});
		buttons[0].isSelected = true;
		Build<ToggleGroup>("group", g => g.buttons = buttons);
		// One step lets the new objects start up before the tap.
		Engine.Step();

		string printed = Output(() =>
		{
			Input.Tap(buttons[1].gameObject);
			Engine.Run(0.2f);
		});
		Assert.False(buttons[0].isSelected);
		Assert.True(buttons[1].isSelected);
		Assert.False(buttons[1].enabled);
		// The printed name is "text" plus the button's name, as set in the setup above.
		Assert.Contains("texttoggle1: ", printed);
	}
}
