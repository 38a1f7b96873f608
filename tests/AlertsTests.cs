/*
 * Follows one alert from the shipped settings to a handler: the MainMenu group is read from
 * GameSettings, Alerts is initialised before a recorder is added under Internal, and two triggers
 * must show it only once. Closing that alert with its Collect button must then raise
 * onRemoteAction with type coins and payload 100.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AlertsTests : GameTest
{
    class Recorder : IAlertHandler
    {
        public List<AlertDefinition> shown = new List<AlertDefinition>();
        public void HandleAlert(AlertDefinition definition) { shown.Add(definition); }
    }

    [Fact]
    public void ServerAlertShowsOnceAndItsButtonRunsTheRemoteAction()
    {
        LoadShippedSettings();
        AlertGroupDefinition group = new AlertGroupDefinition();
        Assert.True(GameSettings.instance.definition.GetAlert(ref group, "MainMenu"));
        Recorder handler = new Recorder();
        Alerts.Init();
        Alerts.AddHandler("Internal", handler);
        Alerts.TryTriggerAlert(group);
        Alerts.TryTriggerAlert(group);
        AlertDefinition alert = Assert.Single(handler.shown);

        RemoteAction done = null;
        System.Action<RemoteAction> record = a => done = a;
        RemoteActionManager.onRemoteAction += record;
        Alerts.CloseAlert(alert, "Collect");
        // Unsubscribed before the assertion, so a failing check cannot leave this listener on the
        // static event.
        RemoteActionManager.onRemoteAction -= record;
        Assert.Equal(("coins", "100"), (done.type, done.payload));
    }
}
