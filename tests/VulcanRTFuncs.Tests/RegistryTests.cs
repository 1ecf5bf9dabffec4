using System;
using Xunit;
using F = VulcanRTFuncs.Functions;

// The runtime's registry settings under a fresh subkey (Mono keeps its registry under ~/.mono/registry).
public class RegistryTests
{
    [Fact]
    public void SetQueryAndDeleteAKey()
    {
        string key = "RegistryTests_" + Guid.NewGuid().ToString("N");
        Assert.True(F.SetRTRegString(key, "Color", "blue"));
        Assert.True(F.SetRTRegString(key, "Count", "42"));
        Assert.Equal("blue", F.QueryRTRegString(key, "Color"));
        Assert.Equal(42u, F.QueryRTRegInt(key, "Count"));
        Assert.True(F.DeleteRTRegKey(key));
        Assert.Equal("", F.QueryRTRegString(key, "Color"));
        Assert.Equal(0u, F.QueryRTRegInt(key, "Count"));
    }
}
