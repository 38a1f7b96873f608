using System;
using System.IO;
using System.Threading;
using DallenexAPI;
using UnityEngine;
using Xunit;

public class DallenexTests : GameTest
{
    public DallenexTests()
    {
        Environment.SetEnvironmentVariable("BACKEND_DATA", Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid()));
        Backend.Start();
        DallenexClientAPI.serverURL = Backend.url + "dallenex/";
    }

    static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) { Engine.Step(); Thread.Sleep(10); }
        Assert.True(done());
    }

    static DallenexClientAPI Start()
    {
        bool ready = false;
        Action onInit = () => ready = true;
        DallenexClientAPI.OnClientInit += onInit;
        DallenexClientAPI.Init(2, 2, "test", new BMUserProvider());
        WaitFor(() => ready);
        DallenexClientAPI.OnClientInit -= onInit;
        return DallenexClientAPI.instance;
    }

    static RequestState Login(DallenexClientAPI client, string name, string password)
    {
        RequestState state = null;
        client.Login(name, password, (request, result, s) => state = s);
        WaitFor(() => state != null);
        return state;
    }

    [Fact]
    public void RegisteredPlayerLogsInWithRightPasswordOnly()
    {
        DallenexClientAPI client = Start();
        RequestState state = null;
        client.Register("ann", "secret", "ann@example.com", false, 20, (request, result, s) => state = s);
        WaitFor(() => state != null);
        Assert.True(client.isLoggedIn);
        client.Logout();
        Assert.False(client.isLoggedIn);

        state = Login(client, "ann", "wrong");
        Assert.Equal(RequestState.Result.FAIL, state.result);
        Assert.Equal("Incorrect username or password", state.error.description);
        Assert.False(client.isLoggedIn);
        Assert.Equal(RequestState.Result.SUCCESS, Login(client, "ann", "secret").result);
        Assert.Equal("ann", client.userManager.localUser.username);
    }

    [Fact]
    public void NextStartIsStillLoggedInAndNoServerStillInitsOffline()
    {
        DallenexClientAPI client = Start();
        RequestState state = null;
        client.Register("bob", "pw", "bob@example.com", true, 30, (request, result, s) => state = s);
        WaitFor(() => state != null);

        client = Start();
        Assert.True(client.isOnline);
        Assert.True(client.isLoggedIn);
        Assert.Equal("bob", client.userManager.localUser.username);
        Assert.Equal(2, client.serverApiVersion.major);

        DallenexClientAPI.serverURL = "http://127.0.0.1:9/dallenex/";
        client = Start();
        DallenexClientAPI.serverURL = Backend.url + "dallenex/";
        Assert.False(client.isOnline);
        Assert.False(client.isLoggedIn);
    }

    [Fact]
    public void RegisterRefusesTakenNameAndForgottenPasswordNeedsKnownEmail()
    {
        DallenexClientAPI client = Start();
        RequestState state = null;
        client.Register("cat", "pw", "cat@example.com", false, 20, (request, result, s) => state = s);
        WaitFor(() => state != null);
        client.Logout();
        state = null;
        client.Register("Cat", "pw2", "other@example.com", false, 20, (request, result, s) => state = s);
        WaitFor(() => state != null);
        Assert.Equal("That username is taken", state.error.description);
        Assert.False(client.isLoggedIn);

        foreach (string email in new[] { "nobody@example.com", "cat@example.com" })
        {
            state = null;
            client.HandleRequest<ForgottenPasswordRequest, ForgottenPasswordRequestResult>(new ForgottenPasswordRequest(email), (request, result, s) => state = s);
            WaitFor(() => state != null);
            Assert.Equal(email == "cat@example.com" ? RequestState.Result.SUCCESS : RequestState.Result.FAIL, state.result);
        }
    }
}
