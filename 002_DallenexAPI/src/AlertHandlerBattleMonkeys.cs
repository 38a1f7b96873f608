/// <summary>
/// Turns an alert definition into a menu window. An alert titled "Battle Champs" opens
/// AlertChampsMenu with its first two button texts as yes and no. Otherwise, one button opens
/// AlertMenu with an OK text, and two buttons open AlertMenu in the YESNO layout. Any other button
/// count opens nothing. The definition is kept so alertButtonClicked can close it with the chosen
/// button's text.
/// </summary>
public class AlertHandlerBattleMonkeys : IAlertHandler {
	private AlertDefinition alert;
	
	public AlertHandlerBattleMonkeys() {
	}
	
	public void HandleAlert(AlertDefinition definition)	{
		UnityEngine.Debug.Log("AlertHandlerBattleMonkeys.HandleAlert()");
		
		this.alert = definition;
		
		if(alert.title == "Battle Champs"){
			Window2Params windowParams = new AlertChampsMenuParams()
			{
				alert = alert,
				yesText = alert.buttons[0].text,
				noText = alert.buttons[1].text
			};
			
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertChampsMenu", windowParams);
			
		}else if(alert.buttons.Count == 1)	{
			Window2Params windowParams = new AlertMenuParams()
			{
				alert = alert,
				text = alert.body,
				okText = alert.buttons[0].text
			};
			
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", windowParams);
		}else if(alert.buttons.Count == 2){
			Window2Params windowParams = new AlertMenuParams()
			{
				alert = alert,
				buttonConfig = AlertMenuButtonConfig.YESNO,
				text = alert.body,
				yesText = alert.buttons[0].text,
				noText = alert.buttons[1].text
			};
			
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", windowParams);
		}
	}
	
	private void alertButtonClicked(string text){
		Alerts.CloseAlert(alert, text);
	}
}
