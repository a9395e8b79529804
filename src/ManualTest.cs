/*
 * Calls HCloner.DeepCopy directly on single values (null, primitives, strings, arrays, lists, a
 * nullable, a dictionary and the marked classes) and checks each result with NUnit asserts or
 * Differ. Reference-type results must be new objects with equal contents, and null input must
 * throw ArgumentNullException.
 */
using SolraRex;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolraRex
{
    [TestFixture]
    public class ManualTest
    {
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void NullFail()
        {
            // A null source must throw ArgumentNullException rather than return null.
            HCloner.DeepCopy<List<int>>(null);
        }

        [Test]
        public void ValueType()
        {
            // Each call is made twice, so a second copy of the same value must give the same
            // result as the first.
            Assert.AreEqual(3, HCloner.DeepCopy<int>(3));
            Assert.AreEqual(3, HCloner.DeepCopy<int>(3));
            // The copy of 4 must not equal 3, so a copy has to follow its input.
            Assert.AreNotEqual(3, HCloner.DeepCopy<int>(4));
            Assert.AreNotEqual(3, HCloner.DeepCopy<int>(4));
            Assert.AreEqual(true, HCloner.DeepCopy<bool>(true));
            Assert.AreNotEqual(true, HCloner.DeepCopy<bool>(false));
        }

        [Test]
        public void String()
        {
            Assert.AreEqual("abba", HCloner.DeepCopy<string>("abba"));
            Assert.AreNotEqual("abba", HCloner.DeepCopy<string>("abbb"));
        }

        [Test]
        public void ManualSimpleObject()
        {
            SimpleTestObject so = new SimpleTestObject();
            SimpleTestObject so2 = HCloner.DeepCopy<SimpleTestObject>(so);
            // The top object must be new and its StringBuilder unshared, while PubInt 5,
            // "teststring" and the null StrProp carry over.
            Assert.IsFalse(Object.ReferenceEquals(so, so2));
            Assert.IsFalse(Object.ReferenceEquals(so.StrBuilder, so2.StrBuilder));
            Assert.AreEqual(so.PubInt, so2.PubInt);
            Assert.AreEqual(so.StrProp, so2.StrProp);
            Assert.AreEqual(so.StrProp2, so2.StrProp2);
        }

        [Test]
        public void AutomaticProperyValueTyped()
        {
            AutomaticPropsTestObject o = new AutomaticPropsTestObject();
            AutomaticPropsTestObject c = HCloner.DeepCopy<AutomaticPropsTestObject>(o);
            Assert.IsFalse(Object.ReferenceEquals(o, c));
            // Fresh instance: SB and Str are null and Integer is 0, so the first copy is checked
            // against defaults only.
            Assert.AreEqual(o.SB, null);
            Assert.AreEqual(c.SB, null);
            Assert.AreEqual(o.Integer, c.Integer);
            Assert.AreEqual(o.Str, c.Str);

            // Once set, the copy must hold -5 and "abba" and a builder of its own.
            o.SB = new StringBuilder();
            o.Integer = -5;
            o.Str = "abba";

            var c2 = HCloner.DeepCopy<AutomaticPropsTestObject>(o);
            Assert.IsFalse(Object.ReferenceEquals(o, c2));
            Assert.IsFalse(Object.ReferenceEquals(o.SB, c2.SB));
            Assert.AreEqual(c2.Integer, -5);
            Assert.AreEqual(c2.Str, "abba");
        }

        [Test]
        public void ArrayValueTyped()
        {
            int[] val = new int[] {2, 4, 9};
            int[] val2 = HCloner.DeepCopy<int[]>(val);
            // A new array must come back holding 2, 4 and 9 in order.
            Assert.IsFalse(Object.ReferenceEquals(val, val2));

            Assert.AreEqual(val2.Length, 3);
            Assert.AreEqual(val2[0], 2);
            Assert.AreEqual(val2[1], 4);
            Assert.AreEqual(val2[2], 9);
        }

        [Test]
        public void ArrayRefTyped()
        {
            var val1 = new StringBuilder[2] { new StringBuilder(), new StringBuilder() };
            var val2 = HCloner.DeepCopy<StringBuilder[]>(val1);

            Assert.IsFalse(Object.ReferenceEquals(val1, val2));
            Assert.AreEqual(val2.Length, 2);
            Assert.IsTrue(val2[0] != null);
            Assert.IsFalse(Object.ReferenceEquals(val1[0], val2[0]));
            Assert.IsFalse(Object.ReferenceEquals(val1[1], val2[1]));
        }

        [Test]
        public void ArrayMultiDimensional()
        {
            // The 2 by 2 array includes a null cell, which Differ passes because both sides are
            // null; its enumerator walks both arrays in the same element order.
            var val1 = new StringBuilder[2, 2] { { new StringBuilder("a"), null }, { new StringBuilder("c"), new StringBuilder("d") } };
            Differ.Check(val1, HCloner.DeepCopy<StringBuilder[,]>(val1));
        }

        [Test]
        public void ArrayEmpty()
        {
            int[] val = new int[0];
            // Even an empty array must be copied into a new instance, not returned as is.
            int[] val2 = HCloner.DeepCopy<int[]>(val);
            Assert.IsFalse(Object.ReferenceEquals(val, val2));
            Assert.AreEqual(val2.Length, 0);
        }

        [Test]
        public void ListEmpty()
        {
            List<int> val = new List<int>();
            List<int> val2 = HCloner.DeepCopy<List<int>>(val);
            Assert.IsFalse(ReferenceEquals(val, val2));
            Assert.AreEqual(val2.Count, 0);
        }

        [Test]
        public void ListValueTyped()
        {
            // Besides the count of 3, the values 2, 4 and 9 must be read back through the copy's
            // indexer.
            var val = new List<int>( new int[] { 2, 4, 9 });
            List<int> val2 = HCloner.DeepCopy<List<int>>(val);
            Assert.IsFalse(Object.ReferenceEquals(val, val2));

            Assert.AreEqual(val2.Count, 3);
            Assert.AreEqual(val2[0], 2);
            Assert.AreEqual(val2[1], 4);
            Assert.AreEqual(val2[2], 9);
        }

        [Test]
        public void ListRefTyped()
        {
            var val1 = new List<StringBuilder>() {new StringBuilder( ), new StringBuilder( )};
            // Both copied elements must be new builders, not the originals.
            var val2 = HCloner.DeepCopy<List<StringBuilder>>(val1);

            Assert.IsFalse(Object.ReferenceEquals(val1, val2));
            Assert.AreEqual(val2.Count, 2);
            Assert.IsTrue(val2[0] != null);
            Assert.IsFalse(Object.ReferenceEquals(val1[0], val2[0]));
            Assert.IsFalse(Object.ReferenceEquals(val1[1], val2[1]));
        }

        [Test]
        public void Nullable()
        {
            int? i = null;
            // The null is overwritten before copying, so only a nullable holding 4 is tested.
            i = 4;
            Assert.AreEqual(HCloner.DeepCopy<int?>(i).Value, 4);
        }

        [Test]
        public void DictionaryKeysRead()
        {
            // Reading Keys leaves the dictionary holding a key collection that points back at it,
            // so the copy, and Differ, must reach the dictionary again and not recurse endlessly.
            var val = new Dictionary<string, int>() { { "a", 1 } };
            Assert.AreEqual(val.Keys.Count, 1);
            var val2 = HCloner.DeepCopy<Dictionary<string, int>>(val);
            Differ.Check(val, val2);
            // Adding "b" to the copy must leave the original at one key, and the copy must still
            // map "a" to 1.
            val2.Add("b", 2);

            Assert.AreEqual(val2.Keys.Count, 2);
            Assert.AreEqual(val.Keys.Count, 1);
            Assert.AreEqual(val2["a"], 1);
        }
    }
}
