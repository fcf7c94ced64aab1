/*
 * Tests CommandProcessor with NUnit by building requests as Packet objects keyed by "command",
 * sending them to ProcessPacket or CommandRestartCodeMeter, and checking the returned boolean and
 * reply Packet. The restart test plugs in a recording CodeMeter controller and a RegistryOpMock.
 * This lets it see that a restart was requested and which IsNetworkServer value was written,
 * without a real service or registry. The four restart cases share one mock registry and run in
 * order, each reading back the value its own request wrote over the previous one.
 */
using NUnit.Framework;

namespace TorvaZa.FactoryTalk.FTActivationBoost.UnitTests
{
    [ TestFixture ]
    public class TestCommandProcessor
    {
        /// <summary>
        /// Checks the three things a good reply must meet: processing continues, a reply exists,
        /// and its serialized bytes aren't empty.
        /// </summary>
        private void VerifyResponseValid( bool shouldContinue, Packet response )
        {
            // Tests that assume a response valid will call this first to check the return values and save lines.
            Assert.IsTrue( shouldContinue, "CommandProcessor.ProcessPacket should've returned true." );

            Assert.IsNotNull( response, "CommandProcessor.ProcessPacket returned null in the response." );

            Assert.IsNotEmpty( response.GetBytes(), "CommandProcessor.ProcessPacket returned an empty string in the response." );
        }

        private string GetValue( Packet response, string key )
        {
            // The Packet indexer gives null for an absent key, so null here means the reply lacked
            // the key; the message includes the whole packet text to show what came back.
            string retval = response[ key ];
            Assert.IsNotNull( retval, "The {0} key was not found in the returned packet: \"{1}\"", key, response.ToString() );
            return retval;
        }

        [ Test ]
        public void Test_Stop()
        {
            Packet reply;
            var request = new Packet();
            request[ "command" ] = "stop";
            // Stop is the case where the test expects ProcessPacket to return false, telling the
            // caller to end the service, and to send no reply.
            Assert.IsFalse( CommandProcessor.ProcessPacket( request, out reply ),
                "CommandProcessor.ProcessPacket should've returned false to stop the service." );

            Assert.IsNull( reply, "CommandProcessor.ProcessPacket should've returned a response of null for the stop command." );
        }

        [ Test ]
        public void Test_GetVersion()
        {
            Packet reply;
            var request = new Packet();
            request[ "command" ] = "getinfo";
            Assert.IsTrue(
                CommandProcessor.ProcessPacket( request, out reply ),
                "CommandProcessor.ProcessPacket should've returned true for the getinfo command." );
            Assert.IsNotNull( reply, "CommandProcessor.ProcessPacket returned a response of null for the getinfo command." );
            Assert.IsNotEmpty( GetValue( reply, "version" ), "No version information was returned." );
        }

        [ Test ]
        public void Test_RestartCodeMeter()
        {
            var fake = new CodeMeterControlMock();
            // Install the recording controller before any restart request so the RestartAsync
            // calls land on the mock and set RestartCalled.
            CommandProcessor.CodeMeterController = fake;

            // The default mock constructor pre-creates a CurrentVersion key with three child keys
            // and no values.
            var fakeRegistry = new RegistryOpMock();

            var request = new Packet();
            request[ "command" ] = "restartcodemeter";

            Assert.IsNotNull( CommandProcessor.CommandRestartCodeMeter( fakeRegistry, request )[ "success" ],
                "Request should have succeeded but didn't (test 1)" );
            Assert.IsTrue( fake.RestartCalled,
                "CodeMeterControl.RestartAsync not called (test 1)" );

            // Reset the flag so this case proves its own request reached RestartAsync, not the
            // earlier one.
            fake.RestartCalled = false;
            request = new Packet();
            request[ "command" ] = "restartcodemeter";
            request[ "serveonlan" ] = "true";
            Assert.IsNotNull( CommandProcessor.CommandRestartCodeMeter( fakeRegistry, request )[ "success" ],
                "Request should have succeeded but didn't (test 2)" );
            Assert.IsTrue( fake.RestartCalled,
                "CodeMeterControl.RestartAsync not called (test 2)" );
            // The mock reads by the last path segment, CurrentVersion, and each HKLMWrite replaces
            // that entry with a fresh key holding only the written value, so this read sees
            // exactly what the serveonlan=true request stored.
            Assert.AreEqual( "1",
                fakeRegistry.HKLMRead( "SOFTWARE\\WIBU-SYSTEMS\\CodeMeter\\Server\\CurrentVersion", "IsNetworkServer" ),
                "IsNetworkServer should have been 1 (test 2)" );

            fake.RestartCalled = false;
            request = new Packet();
            request[ "command" ] = "restartcodemeter";
            request[ "serveonlan" ] = "false";
            Assert.IsNotNull( CommandProcessor.CommandRestartCodeMeter( fakeRegistry, request )[ "success" ],
                "Request should have succeeded but didn't (test 3)" );
            Assert.IsTrue( fake.RestartCalled,
                "CodeMeterControl.RestartAsync not called (test 3)" );
            Assert.AreEqual( "0",
                fakeRegistry.HKLMRead( "SOFTWARE\\WIBU-SYSTEMS\\CodeMeter\\Server\\CurrentVersion", "IsNetworkServer" ),
                "IsNetworkServer should have been 0 (test 3)" );

            fake.RestartCalled = false;
            request = new Packet();
            request[ "command" ] = "restartcodemeter";
            // A value that is neither true nor false; the test expects it to be treated like false
            // and to store 0.
            request[ "serveonlan" ] = "periwinkle";
            Assert.IsNotNull( CommandProcessor.CommandRestartCodeMeter( fakeRegistry, request )[ "success" ],
                "Request should have succeeded but didn't (test 4)" );
            Assert.IsTrue( fake.RestartCalled,
                "CodeMeterControl.RestartAsync not called (test 4)" );
            Assert.AreEqual( "0",
                fakeRegistry.HKLMRead( "SOFTWARE\\WIBU-SYSTEMS\\CodeMeter\\Server\\CurrentVersion", "IsNetworkServer" ),
                "IsNetworkServer should have been 0 (test 4)" );
        } // Test_RestartCodeMeter

        [ Test ]
        public void Test_BadCommand()
        {
            Packet resp;
            var request = new Packet();
            request[ "command" ] = "badcommand";
            Assert.IsTrue( CommandProcessor.ProcessPacket( request, out resp ),
                "CommandProcessor.ProcessPacket should've returned true on an invalid command." );

            Assert.IsNotNull( resp, "CommandProcessor.ProcessPacket returned a response of null for an invalid command." );

            // An unknown command still returns true with a reply, so the service keeps running and
            // reports the problem in the error key.
            var errorstr = GetValue( resp, "error" );
            Assert.AreEqual( "error_unknown_command",
                errorstr,
                "Unknown command should have returned \"error_unknown_command\"" );
        }

        /// <summary>
        /// Stands in for the real controller and only records that a restart was requested.
        /// </summary>
        private class CodeMeterControlMock : ICodeMeterControl
        {
            public bool RestartCalled { get; set; }

            public void RestartAsync()
            {
                RestartCalled = true;
            }
        }
    }
}
