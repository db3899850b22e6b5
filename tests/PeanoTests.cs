/*
 * Tests Peano naturals: chains of Succ cells that end in Zero or Invalid. Of builds a chain from
 * an int, and AssertValue reads it back through ToInteger. The facts cover conversion, arithmetic,
 * equality and hashing, comparison order and the string form.
 */
using System.Numerics;
using Xunit;

namespace StackOverflow.Tests
{
    public class PeanoTests
    {
        private static Peano.Nat Of(int value)
        {
            return Peano.OfInteger(value);
        }

        private static void AssertValue(int expected, Peano.Nat actual)
        {
            // The expected int is widened to BigInteger so both arguments of Assert.Equal share
            // one type.
            Assert.Equal(new BigInteger(expected), Peano.ToInteger(actual));
        }

        [Fact]
        public void OfIntegerAndToIntegerRoundTripAndCountSuccCellsAboveInvalid()
        {
            AssertValue(0, Of(0));
            AssertValue(3, Of(3));
            // Invalid reads as -1, and each Succ over it adds one, so two Succ cells over Invalid
            // read as 1, not 2.
            AssertValue(-1, Peano.Nat.Invalid);
            AssertValue(1, Peano.Nat.NewSucc(Peano.Nat.NewSucc(Peano.Nat.Invalid)));
        }

        [Fact]
        public void AddAndSubtract()
        {
            AssertValue(5, Peano.Add(Of(2), Of(3)));
            AssertValue(1, Peano.Subtract(Of(3), Of(2)));
            // 2 minus 3 would fall below zero, so the result is expected to be Invalid.
            Assert.True(Peano.Subtract(Of(2), Of(3)).IsInvalid);
        }

        [Fact]
        public void MultiplyAndPowerWithZeroPowerBeingOne()
        {
            AssertValue(12, Peano.Multiply(Of(3), Of(4)));
            AssertValue(8, Peano.Power(Of(2), Of(3)));
            AssertValue(1, Peano.Power(Of(0), Of(0)));
        }

        [Fact]
        public void ModuloRemainderExactMultipleSmallerLeftAndInvalidDivisor()
        {
            AssertValue(2, Peano.Modulo(Of(11), Of(3)));
            AssertValue(0, Peano.Modulo(Of(9), Of(3)));
            // A left value smaller than the divisor comes back unchanged: 2 mod 5 is 2.
            AssertValue(2, Peano.Modulo(Of(2), Of(5)));
            Assert.True(Peano.Modulo(Of(4), Peano.Nat.Invalid).IsInvalid);
        }

        [Fact]
        public void EqualChainsAreEqualAndHashAlikeOtherLengthsAreNot()
        {
            Assert.True(Of(3).Equals(Of(3)));
            Assert.True(Of(3).Equals((object)Of(3)));
            Assert.Equal(Of(3).GetHashCode(), Of(3).GetHashCode());
            Assert.False(Of(3).Equals(Of(2)));
            Assert.NotEqual(Of(3).GetHashCode(), Of(2).GetHashCode());
            Assert.False(Peano.Nat.Zero.Equals(Peano.Nat.Invalid));
        }

        [Fact]
        public void CompareToFollowsTagOrderNotNumericOrder()
        {
            Assert.True(Of(1).CompareTo(Peano.Nat.Zero) < 0);
            Assert.True(Peano.Nat.Zero.CompareTo(Peano.Nat.Invalid) < 0);
            // Comparison walks the chains with Succ before Zero before Invalid. For 2 and 3, both
            // lose two Succ cells, then Zero meets Succ, so 2 ranks above 3.
            Assert.True(Of(2).CompareTo(Of(3)) > 0);
            Assert.Equal(0, Of(2).CompareTo(Of(2)));
            // Any value ranks above null.
            Assert.True(Of(1).CompareTo((Peano.Nat)null) > 0);
        }

        [Fact]
        public void ToStringNestsSuccessorsInParentheses()
        {
            Assert.Equal("Zero", Of(0).ToString());
            Assert.Equal("Succ Zero", Of(1).ToString());
            // Every Succ but the outermost is wrapped in parentheses.
            Assert.Equal("Succ (Succ (Succ Zero))", Of(3).ToString());
            Assert.Equal("Invalid", Peano.Nat.Invalid.ToString());
        }
    }
}
