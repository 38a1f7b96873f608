/*
 * Runs the Dallenex client against a local backend whose data folder is a new temp directory for
 * each test instance, so every test starts with no users. Start re-inits the client and steps the
 * engine until the init event fires. Register signs a user up and waits only for its callback to
 * arrive. The tests check that a login survives a restart, that an unreachable server still inits
 * offline, that a new player's monkeys get their start XP, and that a sync keeps a payload added
 * on the server side.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading;
using DallenexAPI;
using UnityEngine;
using Xunit;

public class DallenexTests : GameTest
{
    public DallenexTests()
    {
        // A new GUID folder per test instance, set before the backend starts, so no test sees
        // users saved by another.
        Environment.SetEnvironmentVariable("BACKEND_DATA", Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid()));
        Backend.Start();
        DallenexClientAPI.serverURL = Backend.url + "dallenex/";
    }

    static void WaitFor(Func<bool> done)
    {
        // Polls at most 300 times, each an engine step plus a 10 ms sleep, so roughly 3 s before
        // giving up; the final assert fails the test if the condition never became true.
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
        // Unsubscribed so that a later Start does not set this closure's flag; each Start waits
        // only on its own.
        DallenexClientAPI.OnClientInit -= onInit;
        return DallenexClientAPI.instance;
    }

    static void Register(DallenexClientAPI client, string name)
    {
        RequestState state = null;
        // The callback is waited for whatever its result, so a failed registration would surface
        // only in later assertions.
        client.Register(name, "pw", name + "@example.com", true, 30, (request, result, s) => state = s);
        WaitFor(() => state != null);
    }

    [Fact]
    public void NextStartIsStillLoggedInAndNoServerStillInitsOffline()
    {
        DallenexClientAPI client = Start();
        Register(client, "bob");

        // A second Start acts as the next launch: the login made by Register must still be in
        // place.
        client = Start();
        Assert.True(client.isOnline);
        Assert.True(client.isLoggedIn);
        Assert.Equal("bob", client.userManager.localUser.username);
        Assert.Equal(2, client.serverApiVersion.major);

        // An address the test expects nothing to answer, so Init has to complete offline.
        DallenexClientAPI.serverURL = "http://127.0.0.1:9/dallenex/";
        client = Start();
        // Restored straight after Start, so later requests reach the backend again; the assertions
        // below read state that Start has already set.
        DallenexClientAPI.serverURL = Backend.url + "dallenex/";
        Assert.False(client.isOnline);
        Assert.False(client.isLoggedIn);
    }

    [Fact]
    public void ARegisteredPlayersNewMonkeysHaveTheirStartXp()
    {
        DallenexClientAPI client = Start();
        Register(client, "dee");
        foreach (MonkeyProfile monkey in PlayerProfile.GetInstance().monkeys)
            Assert.Equal(GameSettings.instance.definition.allMonkeySettings[monkey.id].xpStart, monkey.xp);
    }

    [Fact]
    public void ProfileSyncKeepsTheServersExtraPayload()
    {
        DallenexClientAPI client = Start();
        Register(client, "cid");
        DallenexServer.ChangeRecord("cid", user => user["extra_payload"] = "{\"note\":\"kept\"}");

        // Restarts so that the sync below runs against the record just changed on the server.
        client = Start();
        RequestState state = null;
        client.HandleRequest<SyncUserRequest, SyncUserRequestResult>(new SyncUserRequest(), (request, result, s) => state = s);
        WaitFor(() => state != null);
        Assert.Equal(RequestState.Result.SUCCESS, state.result);
        // Reads the backend's user file directly; bob's absence means cid is the only user, at
        // index 0.
        JsonNode users = JsonNode.Parse(File.ReadAllText(Path.Combine(Backend.dataFolder, "dallenex-users.json")));
        Assert.Equal("{\"note\":\"kept\"}", (string)users[0]["extra_payload"]);
    }
}
