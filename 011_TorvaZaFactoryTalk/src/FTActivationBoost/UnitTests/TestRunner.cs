/*
 * Checks that Runner.Run throws Win32Exception when given an executable name that can't be found;
 * a new Runner and an empty output string are set up before each test.
 */
using System.ComponentModel;
using NUnit.Framework;

namespace TorvaZa.FactoryTalk.FTActivationBoost.UnitTests
{
    [ TestFixture ]
    public class TestRunner
    {
        private Runner runner;
        private string output;

        [ SetUp ]
        public void PerTestSetup()
        {
            runner = new Runner();
            output = string.Empty;
        }

        [ Test ]
        public void Test_MissingCommand()
        {
            // Tests that missing commands will throw a nice win32 exception.
            Assert.Throws<Win32Exception>( () => runner.Run( "some-dumb-invalid-command.exe", 10, out output ) );
        }
    }
}
