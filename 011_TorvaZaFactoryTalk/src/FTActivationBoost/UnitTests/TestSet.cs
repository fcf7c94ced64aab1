/*
 * Tests the generic Set collection: adding ignores duplicates, Remove and Contains report
 * membership as a boolean, Clear empties it, and both the constructors and the bulk Add and Remove
 * accept any sequence of items. The tests expect Add(null) to throw, while Remove(null) and
 * Contains(null) return false. Each test checks its result through AssertSetsAreEqual against a
 * set built from an array.
 */
using System.Collections.Generic;
using NUnit.Framework;

// ReSharper disable RedundantThisQualifier
// ReSharper disable ObjectCreationAsStatement

namespace TorvaZa.FactoryTalk.FTActivationBoost.UnitTests
{
    [ TestFixture ]
    public class TestSet
    {
        /// <summary>
        /// Compares by count plus one-way membership: a set holds no duplicates, so equal counts
        /// and every expected item present mean both sets hold the same items. Order is never
        /// checked.
        /// </summary>
        private void AssertSetsAreEqual( Set<string> setExpected, Set<string> setTest )
        {
            Assert.AreEqual( setExpected.Count, setTest.Count, "Set did not contain the expected number of elements" );

            foreach ( var s in setExpected )
            {
                if ( !setTest.Contains( s ) )
                {
                    Assert.Fail( "Set did not contain expected item \"{0}\"", s );
                }
            }
        }

        [ Test ]
        public void Test_AddUnique()
        {
            var set = new Set<string>();
            set.Add( "one" );
            set.Add( "two" );
            set.Add( "three" );

            AssertSetsAreEqual( new Set<string>( new[] { "one", "two", "three" } ), set );
        }

        [ Test ]
        public void Test_AddDuplicates()
        {
            var set = new Set<string>();
            set.Add( "one" );
            set.Add( "two" );
            set.Add( "one" );
            set.Add( "three" );
            set.Add( "two" );

            // Five adds with two repeats must leave a count of 3, so adding an existing item
            // leaves the set unchanged.
            AssertSetsAreEqual( new Set<string>( new[] { "one", "two", "three" } ), set );
        }

        [ Test ]
        public void Test_Remove()
        {
            var set = new Set<string>( new[] { "one", "two", "three", "four" } );

            // Remove returns true only when the item was present; the check after each call
            // confirms what remains, ending with an empty set on which a further Remove returns
            // false.
            Assert.IsTrue( set.Remove( "two" ), "Expected Remove to return true for success (removing two)" );
            AssertSetsAreEqual( new Set<string>( new[] { "one", "three", "four" } ), set );

            Assert.IsTrue( set.Remove( "three" ), "Expected Remove to return true for success (removing three)" );
            AssertSetsAreEqual( new Set<string>( new[] { "one", "four" } ), set );

            Assert.IsFalse( set.Remove( "BONK!" ), "Expected Remove to return false for failure (removing BONK!)" );
            AssertSetsAreEqual( new Set<string>( new[] { "one", "four" } ), set );

            Assert.IsTrue( set.Remove( "four" ), "Expected Remove to return true for success (removing four)" );
            AssertSetsAreEqual( new Set<string>( new[] { "one" } ), set );

            Assert.IsTrue( set.Remove( "one" ), "Expected Remove to return true for success (removing one)" );
            AssertSetsAreEqual( new Set<string>(), set );

            Assert.IsFalse( set.Remove( "WONK!" ), "Expected Remove to return false for failure (removing WONK!)" );
        }

        [ Test ]
        public void Test_Clear()
        {
            var set = new Set<string>( new[] { "one", "two", "three", "four" } );

            set.Clear();
            Assert.AreEqual( 0, set.Count, "Clear didn't remove all the items from the set" );
        }

        [ Test ]
        public void Test_Contains()
        {
            var set = new Set<string>( new[] { "one", "two", "three" } );

            Assert.IsTrue( set.Contains( "one" ), "Set should've contained \"one\"" );
            Assert.IsTrue( set.Contains( "two" ), "Set should've contained \"two\"" );
            Assert.IsTrue( set.Contains( "three" ), "Set should've contained \"three\"" );
            Assert.IsFalse( set.Contains( "four" ), "Hey, \"four\" isn't in the set! What gives?" );
        }

        [ Test ]
        public void Test_AddingNullThrowsException()
        {
            var set = new Set<string>( new[] { "one", "two", "three" } );
            string foo = null;
            // The lambda delays the call so that Assert.Throws can catch the ArgumentNullException
            // from Add.
            Assert.Throws<System.ArgumentNullException>( () => set.Add( foo ) );
        }

        [ Test ]
        public void Test_RemovingNullFailsGracefully()
        {
            var set = new Set<string>( new[] { "one", "two", "three" } );
            string foo = null;
            // Unlike Add, Remove with null must not throw but must report that nothing was
            // removed.
            Assert.IsFalse( set.Remove( foo ),
                "Expected \"Remove( null )\" to return false" );
        }

        [ Test ]
        public void Test_ContainsNullFailsGracefully()
        {
            var set = new Set<string>( new[] { "one", "two", "three" } );
            Assert.IsFalse( set.Contains( null ), "Expected \"Contains( null )\" to return false" );
        }

        [ Test ]
        public void Test_CopyConstructor()
        {
            var set = new Set<string>( new List<string> { "five", "six", "seven" } );
            AssertSetsAreEqual( new Set<string>( new[] { "five", "six", "seven" } ), set );
            // The copy is discarded; the check after it confirms that building a set from another
            // leaves the source with the same three items.
            new Set<string>( set );
            AssertSetsAreEqual( new Set<string>( new[] { "five", "six", "seven" } ), set );
        }

        [ Test ]
        public void Test_BulkAdd()
        {
            var set = new Set<string>( new[] { "one", "two", "three", "four" } );
            var foo = new List<string>();

            foo.Add( "five" );
            foo.Add( "six" );
            foo.Add( "seven" );

            // The overload taking a sequence adds every item: 4 existing items plus 3 new ones
            // gives 7.
            set.Add( foo );

            AssertSetsAreEqual( new Set<string>( new[] { "one", "two", "three", "four", "five", "six", "seven" } ), set );
        }

        [ Test ]
        public void Test_BulkRemove()
        {
            var set = new Set<string>( new[] { "one", "two", "three", "four", "five", "six", "seven" } );
            var foo = new List<string>();

            foo.Add( "five" );
            foo.Add( "six" );
            foo.Add( "seven" );

            // Bulk Remove takes out each listed item, leaving the original four.
            set.Remove( foo );

            AssertSetsAreEqual( new Set<string>( new[] { "one", "two", "three", "four" } ), set );
        }
    }
}
