/*
 * Checks Differ itself: one untouched copy must pass, and each tampered copy or mismatched pair
 * must make Check throw.
 */
using NUnit.Framework;
using SolraRex;
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace SolraRex
{
    [TestFixture]
    public class DifferSanityCheck
    {
        [Test]
        public void ProcessSucc()
        {
            var a = new SimpleTestObject();
            var b = HCloner.DeepCopy<SimpleTestObject>(a);

            Differ.Check(a, b);
        }

        /// <summary>
        /// With no type given, ExpectedException accepts any exception.
        /// </summary>
        [ExpectedException]
        [Test]
        public void ProcessFailSameRef()
        {
            var a = new SimpleTestObject();
            var b = HCloner.DeepCopy<SimpleTestObject>(a);
            // Pointing the copy at the original's builder makes Differ's ReferenceEquals check
            // throw.
            b.StrBuilder = a.StrBuilder;

            Differ.Check(a, b);
        }

        [ExpectedException]
        [Test]
        public void ProcessFailStringDiff()
        {
            var a = new SimpleTestObject();
            var b = HCloner.DeepCopy<SimpleTestObject>(a);
            // The original's StrProp stays null while the copy's becomes "a", so the two values
            // can no longer match.
            b.StrProp = "a";

            Differ.Check(a, b);
        }

        [Test]
        [ExpectedException]
        public void ProcessFailValueTypeDiff()
        {
            var a = new SimpleTestObject();
            var b = HCloner.DeepCopy<SimpleTestObject>(a);
            // PubInt is 5 in the original and 99 in the copy; Differ compares the boxed ints with
            // Equals and throws.
            b.PubInt = 99;

            Differ.Check(a, b);

        }

        /// <summary>
        /// Fails on the type check, since the copy's StringBuilder is not a SimpleTestObject.
        /// </summary>
        [ExpectedException(typeof(ArgumentException), ExpectedMessage = "Types are not same", MatchType = MessageMatch.Contains)]
        [Test]
        public void ProcessFailTypeDiff()
        {
            var a = new SimpleTestObject();
            var b = HCloner.DeepCopy<SimpleTestObject>(a);

            // Differ compares the runtime types first, before any field, so the type message is
            // the one expected.
            Differ.Check(a, b.StrBuilder);
        }

        /// <summary>
        /// The two collections share their element, which only a walk through the base class's
        /// private list and that list's array reaches.
        /// </summary>
        [ExpectedException(typeof(ArgumentException), ExpectedMessage = "Reference equals")]
        [Test]
        public void ProcessFailSharedElement()
        {
            var shared = new StringBuilder();

            // Each collection's own object is distinct, so the failure can only come from the
            // element both of them hold.
            Differ.Check(new ObservableCollection<StringBuilder> { shared }, new ObservableCollection<StringBuilder> { shared });
        }

    }
}
