/*
 * Checks that Packet acts as a string-keyed map of text values, returning null for missing keys
 * and the latest value after overwrites. It also checks that GetBytes output, fed back into the
 * byte-array constructor, rebuilds the same entries, including non-ASCII text. A fresh Packet is
 * created before every test, so no test sees entries left by another.
 */
using System;
using System.Text;
using NUnit.Framework;

namespace TorvaZa.FactoryTalk.FTActivationBoost.UnitTests
{
    [ TestFixture ]
    public class TestPacket
    {
        private Packet packet;

        [ SetUp ]
        public void PerTestSetup()
        {
            packet = new Packet();
        }

        [ Test ]
        public void Test_AddNormalText()
        {
            packet[ "color" ] = "red";
            packet[ "shape" ] = "circle";

            Assert.IsNotNull( packet[ "color" ] );
            Assert.IsNotNull( packet[ "shape" ] );

            Assert.AreEqual( packet[ "color" ], "red" );
            Assert.AreEqual( packet[ "shape" ], "circle" );
        }

        [ Test ]
        public void Test_MissingKeys()
        {
            Assert.IsNull( packet[ "notthere" ] );
        }

        [ Test ]
        public void Test_ChangedValue()
        {
            Assert.IsNull( packet[ "name" ] );
            packet[ "name" ] = "Fabrikam";
            Assert.AreEqual( packet[ "name" ], "Fabrikam" );
            packet[ "name" ] = "Northwind Traders";
            Assert.AreEqual( packet[ "name" ], "Northwind Traders" );
        }

        [ Test ]
        public void Test_EvilXmlValues()
        {
            // The value mimics a closing tag, and the test expects the indexer to return it
            // unchanged.
            packet[ "evil" ] = "</packet>";

            Assert.AreEqual( packet[ "evil" ], "</packet>" );
        }

        [ Test ]
        public void Test_Unicode()
        {
            // "The quick brown fox" in Chinese
            packet[ "chinese" ] = "快速棕色狐狸";

            Assert.AreEqual( packet[ "chinese" ], "快速棕色狐狸" );
        }

        [ Test ]
        public void Test_InitializingConstructor()
        {
            var pcTarget = new Packet();

            pcTarget[ "dog" ] = "Australian Shepherd";

            // Serialize and rebuild: the byte-array constructor must accept GetBytes output and
            // yield the same key and value.
            var newPacket = new Packet( pcTarget.GetBytes() );
            Assert.IsNotNull( newPacket );
            Assert.AreEqual( newPacket[ "dog" ], "Australian Shepherd" );
        }

        [ Test ]
        public void Test_InitializingConstructorWithWideChars()
        {
            var pcTarget = new Packet();

            pcTarget[ "chinese" ] = "快速棕色狐狸";

            // Same round trip with characters outside ASCII, so the byte form must keep multi-byte
            // characters intact.
            var newPacket = new Packet( pcTarget.GetBytes() );
            Assert.IsNotNull( newPacket );
            Assert.AreEqual( newPacket[ "chinese" ], "快速棕色狐狸" );
        }

        [ Test ]
        public void Test_InitializingConstructorWithNull()
        {
            // Null is bad.  Very bad.
            Assert.Throws<NullReferenceException>( () => new Packet( null ) );
        }

        /// <summary>
        /// UTF-16 bytes of an ordinary sentence aren't a valid packet, and the test expects
        /// ArgumentException rather than an empty packet.
        /// </summary>
        [ Test ]
        public void Test_InitializingConstructorWithGarbage()
        {
            // Passing garbage to the constructor ought to throw an exception.
            Assert.Throws<ArgumentException>( () => new Packet( Encoding.Unicode.GetBytes( "There ain't no such thing as a free lunch." ) ) );
        }
    }
}
