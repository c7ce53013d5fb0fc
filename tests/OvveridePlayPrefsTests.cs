/*
 * Checks OvveridePlayPrefs against the stub PlayerPrefs, in which it keeps every entry in one
 * string under the key AllKeys. The assembly attribute stops xUnit from running test classes in
 * parallel, because both classes clear the same static PlayerPrefs.
 */
using UnityEngine;
using Xunit;

// The scripts share static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OvveridePlayPrefsTests
{
    public OvveridePlayPrefsTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void NothingStoredGivesNullAndFalse()
    {
        Assert.Null(OvveridePlayPrefs.GetAllKeys(true));
        Assert.False(OvveridePlayPrefs.GetBool("cat"));
    }

    [Fact]
    public void SetBoolAddsThenOverwritesOnlyTheWholeKey()
    {
        OvveridePlayPrefs.SetBool("wildcat", true);
        OvveridePlayPrefs.SetBool("cat", false);
        Assert.True(OvveridePlayPrefs.GetBool("wildcat"));
        Assert.False(OvveridePlayPrefs.GetBool("cat"));
        OvveridePlayPrefs.SetBool("cat", true);
        // cat was first stored false. Setting it true replaces its entry in place, and wildcat,
        // whose name contains cat, is left untouched.
        Assert.Equal(";wildcat,1;cat,1", PlayerPrefs.GetString("AllKeys"));
        Assert.Equal(new[] { "wildcat", "cat" }, OvveridePlayPrefs.GetAllKeys(true));
    }
}
