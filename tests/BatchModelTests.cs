/*
 * Checks small rules of the Batch model types through direct constructor calls and predicates,
 * with no scene loaded or player loop run.
 */
using System;
using System.Collections.Generic;
using Batch;
using Xunit;

// Job 22: the Batch model rules of src/Batch.
public class BatchModelTests
{
    [Fact]
    public void ItemsFeaturesAndErrorsFollowTheirRules()
    {
        Assert.True(new Resource("COINS", "pack", 5).IsInBundle());
        Assert.False(new Resource("COINS", null, 5).IsInBundle());
        Assert.Throws<ArgumentNullException>(() => new Feature(null, null, "1", 0));

        // An empty third argument still counts as a value where null does not; a last argument of
        // 0 makes the feature lifetime, 3600 does not.
        Assert.True(new Feature("NOADS", null, "", 3600).HasValue());
        Assert.False(new Feature("NOADS", null, null, 0).HasValue());
        Assert.True(new Feature("NOADS", null, null, 0).IsLifetime());
        Assert.False(new Feature("NOADS", null, null, 3600).IsLifetime());

        // Missing applications are reported only for a non-empty list; no list and an empty list
        // both give false.
        Assert.False(new CodeErrorInfo(default).HasMissingApplications());
        Assert.False(new CodeErrorInfo(default, new List<Application>()).HasMissingApplications());
        Assert.True(new CodeErrorInfo(default, new List<Application> { new Application() }).HasMissingApplications());
    }
}
