/*
 * Checks Base's unlocking, best-distance, revive, time-format, booster and save rules on
 * Base.Instance, read after Started has the player wait 0.1 seconds. Tests assert return values
 * and, for saved values, the PlayerPrefs keys that hold them; the last test calls Boot() between
 * writing and reading to show that the values come back.
 */
using UnityEngine;
using Xunit;

/// <summary>Base's rules, through the Base object that the boot scene starts.</summary>
public class BaseRulesTests : PlayerTest
{
    Base Started()
    {
        Do("wait 0.1");
        return Base.Instance;
    }

    [Fact]
    public void UnlockingStepsOneDoodlePerCallAtItsDistanceAndSavesTheIndex()
    {
        Base b = Started();
        // 299 leaves Doodling_0 locked, while 5000 opens it but not Doodling_1, so one call
        // unlocks one doodle; the saved index reads 3 after that call and 4 after the next one.
        b.IsUnlockDistance(299);
        Assert.False(b.GetDoodlingState("Doodling_0"));
        b.IsUnlockDistance(5000);
        Assert.True(b.GetDoodlingState("Doodling_0"));
        Assert.False(b.GetDoodlingState("Doodling_1"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockDoodlingIndex"));
        b.IsUnlockDistance(5000);
        Assert.Equal(4, b.GetUnlockIndex());
    }

    [Fact]
    public void BestDistanceKeepsTheLargerAndHandsOutTheOld()
    {
        Base b = Started();
        Assert.Equal(100, b.GetStoryMaxDistance(100, out long old));
        Assert.Equal(0, old);
        // A smaller distance keeps the stored best: 50 returns 100 with old 100, and endless keeps
        // its own best, starting from 0.
        Assert.Equal(100, b.GetStoryMaxDistance(50, out old));
        Assert.Equal(100, old);
        Assert.Equal(150, b.GetStoryMaxDistance(150, out old));
        Assert.Equal(100, old);
        Assert.Equal(20, b.GetEndlessMaxDistance(20, out old));
        Assert.Equal(0, old);
    }

    [Fact]
    public void SetReviveCountClampsAtZero()
    {
        Base b = Started();
        b.SetReviveCount(1);
        b.SetReviveCount(-3);
        Assert.Equal(0, b.GetReviveCount());
        Assert.Equal(0, PlayerPrefs.GetInt("ReviveCount"));
    }

    [Fact]
    public void GetTimeFormatGivesMinutesAndSeconds()
    {
        Base b = Started();
        Assert.Equal("02:05", b.GetTimeFormat(125));
        // Negative input floors at 00:00, and 6000 seconds gives 100 minutes, so minutes are not
        // capped at two digits.
        Assert.Equal("00:00", b.GetTimeFormat(-5));
        Assert.Equal("100:00", b.GetTimeFormat(6000));
    }

    [Fact]
    public void BoosterBoughtTwiceStacksItsExpiry()
    {
        Base b = Started();
        long now = b.GetNowTime();
        b.AddInvTime();
        b.AddInvTime();
        // Two purchases put the expiry 600 seconds past now; the range allows one second of clock
        // tick between reading now and buying.
        Assert.InRange(b.GetMaxInvDurationTime() - now, 600, 601);
        Assert.Equal(15, b.GetInvTime());
        Assert.Equal(b.GetMaxInvDurationTime().ToString(), PlayerPrefs.GetString("MaxInvDurationTime"));
    }

    [Fact]
    public void SavedValuesComeBackOnTheNextStart()
    {
        Base b = Started();
        b.SetGameStarCount(7);
        b.SetReviveCount(2);
        b.GetStoryMaxDistance(500, out _);
        b.GetEndlessMaxDistance(40, out _);
        b.IsUnlockDistance(300);
        b.SetGuideState(true);
        b.AddConversion();
        long expiry = b.GetMaxConversionDurationTime();

        Boot();
        b = Started();
        Assert.Equal(7, b.GetGameStarCount());
        Assert.Equal(2, b.GetReviveCount());
        Assert.Equal(500, b.GetStoryMaxDistance(0, out _));
        Assert.Equal(40, b.GetEndlessMaxDistance(0, out _));
        Assert.True(b.GetDoodlingState("Doodling_0"));
        Assert.True(b.GetGuideState());
        Assert.Equal(expiry, b.GetMaxConversionDurationTime());
    }
}
