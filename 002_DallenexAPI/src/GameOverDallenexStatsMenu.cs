/*
 * Overlay listing per-player result stats. ProcessOpen splits each string in dallenexResultStats
 * on commas and hands the fields to the panel at the same index. The OK button or the "OK" menu
 * item closes the overlay.
 */
using UnityEngine;
using System.Collections;

public class GameOverDallenexStatsMenuParams : Window2Params
{
	public string[] dallenexResultStats;
}

public class GameOverDallenexStatsMenu : Window2 
{
	public GameObject	mainPanel;
	public InputElement okButton;
	public DallenexResultPlayerPanel[] panels;
	
	private GameOverDallenexStatsMenuParams param;
	public MenuSelector menuSelector	= null;
	
	protected override void Enable()
	{
		okButton.inputAction += OnInputAction;

		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	protected override void Disable()
	{
		okButton.inputAction -= OnInputAction;

		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
		
	void OnSelectMenuItem (string itemId)
	{
		switch(itemId)
		{
			case "OK":
				SelectOK();
				break;
		}
	}

	void SelectOK()
	{
		CloseSelf();
	}

	void OnInputAction (InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.SELECT)
		{
			if (target == okButton)
			{
				SelectOK();
			}
		}
	}
	
	
					
	override protected IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (GameOverDallenexStatsMenuParams)parameters;

		for (int i = 0; i < param.dallenexResultStats.Length; i++)
		{
			DallenexResultPlayerPanel panel = panels[i];

			// Fields are plain comma-separated, so "a,b,c" becomes three fields; a value that
			// itself holds a comma would be split in two.
			string[] data = param.dallenexResultStats[i].Split(',');
			panel.PopulatePlayer(data);
		}
		
		OnOpenComplete();
		yield break;
	}
}
