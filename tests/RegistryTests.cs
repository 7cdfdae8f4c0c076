/*
 * Checks that Registry reads back values that Device.Describe set up, one "reg" line per value,
 * and that lookups which miss give an empty string or zero instead of failing.
 */
using ALRALIO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one after another, so these tests don't overlap with
    /// others in "device".
    /// </summary>
    [Collection("device")]
    public class RegistryTests
    {
        [Fact]
        public void ReadsStringAndIntValues()
        {
            Device.Describe(@"reg HKLM\Drivers\Active\05 Name sz COM5:", @"reg HKLM\Drivers\Active\05 Index dword 5");
            Assert.Equal("COM5:", Registry.GetString(Registry.RootKey.LocalMachine, @"Drivers\Active\05", "Name"));
            Assert.Equal(5, Registry.GetInt(Registry.RootKey.LocalMachine, @"Drivers\Active\05", "Index"));
        }

        [Fact]
        public void MissingKeyOrValueGivesEmptyOrZero()
        {
            Device.Describe(@"reg HKLM\Drivers\Active\05 Name sz COM5:");
            Assert.Equal("", Registry.GetString(Registry.RootKey.LocalMachine, @"Drivers\Active\06", "Name"));
            Assert.Equal("", Registry.GetString(Registry.RootKey.LocalMachine, @"Drivers\Active\05", "Key"));
            // The entry exists only under LocalMachine, so the CurrentUser root finds nothing and
            // gives 0.
            Assert.Equal(0, Registry.GetInt(Registry.RootKey.CurrentUser, @"Drivers\Active\05", "Name"));
        }
    }
}
