using System.Collections;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Fact]
    public void DisabledBonusIsNeverDealt()
    {
        BonusManager manager = BonusManager.GetInstance();
        manager.GetBonusById(15).Disable();
        manager.UpdateFrequencies();
        for (int i = 0; i < 500; i++) Assert.NotEqual(15, manager.GenerateRandomBonus().id);
        manager.GetBonusById(15).Enable();
        manager.UpdateFrequencies();
    }

    static IEnumerator Wait(float seconds) { yield return new WaitForSeconds(seconds); }

    [Fact]
    public void MovesCompleteOnceWhenTheLastJobEnds()
    {
        int completed = 0;
        JobCollection jobs = new JobCollection();
        jobs.allJobsComplete += () => completed++;
        jobs.AddJob(Job.make(Wait(0.1f)));
        jobs.AddJob(Job.make(Wait(0.5f)));
        Engine.Run(0.3f);
        Assert.Equal(0, completed);
        Engine.Run(0.5f);
        Assert.Equal(1, completed);
    }
}
