using UnityEngine;
using Xunit;

/// <summary>Jobs checked from the start that had no test of their own.</summary>
public class FlowTests : GameTest
{
    [Fact]
    public void OldVersionNoticeShowsItsMessageAndOkGoesToTheCave()
    {
        string shown = Output(() =>
        {
            WindowManager2.GetInstance().OpenWindow("OldVersionMenu", new OldVersionMenuParams { message = "Please update" });
            Engine.Run(1);
        });
        Assert.Contains("PLEASE UPDATE", shown);
        Input.Tap(Engine.Find("OldVersionMenu").GetComponent<OldVersionMenu>().okButton.gameObject);
        Engine.Run(0.2f);
        Assert.Null(Engine.Find("OldVersionMenu"));
        Assert.NotNull(Engine.Find("Loading"));
        Assert.Equal("Cave", SceneLoader.GetInstance().queueScene);
    }
}
