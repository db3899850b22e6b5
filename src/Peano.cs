/*
 * Represents natural numbers in Peano form, as a Zero case, a Succ case wrapping its predecessor,
 * and an Invalid case that marks results with no natural value, such as a subtraction that would
 * go below zero. Arithmetic works case by case: addition and subtraction loop by peeling one Succ
 * at a time, while multiplication, power and the BigInteger conversions recurse once per unit.
 * Modulo is built on Subtract, Multiply on Add, and Power on Multiply. Nat compares, equates and
 * hashes by case tag first, then recursively by predecessor.
 */
using System;
using System.Collections;
using System.Numerics;
using Microsoft.FSharp.Core;

namespace StackOverflow
{
    public static class Peano
    {
        /// <summary>
        /// Counts the Succ layers recursively, so Succ (Succ Zero) gives 2 and stack depth grows
        /// with the value. Invalid gives -1, but only at the innermost level, so Succ Invalid
        /// yields 0.
        /// </summary>
        public static BigInteger ToInteger(Nat value)
        {
            switch (value)
            {
                default:
                    return -1;
                case Nat.Succ succ:
                    return ToInteger(succ.Item) + 1;
                case Nat.ZeroCase _:
                    return 0;
            }
        }

        /// <summary>
        /// Builds one Succ per unit by recursion, so 2 becomes Succ (Succ Zero). The value must be
        /// non-negative, because a negative value never reaches zero.
        /// </summary>
        public static Nat OfInteger(BigInteger value)
        {
            return value.IsZero ? Nat.Zero : Nat.NewSucc(OfInteger(value - 1));
        }

        /// <summary>
        /// Moves one Succ from left onto right per pass, so depth does not grow with left. For 2 +
        /// 1, two passes leave left as Zero and right as three Succ layers.
        /// </summary>
        public static Nat Add(Nat left, Nat right)
        {
            while (true)
            {
                switch (left)
                {
                    default:
                        return Nat.Invalid;
                    case Nat.Succ succ:
                        right = Nat.NewSucc(right);
                        left = succ.Item;
                        break;
                    case Nat.ZeroCase _:
                        return right;
                }
            }
        }

        /// <summary>
        /// Strips one Succ from both sides per pass until right is Zero. For 3 - 1 this leaves 2.
        /// For 1 - 2, left becomes Zero while right still has a Succ, so the result is Invalid.
        /// </summary>
        public static Nat Subtract(Nat left, Nat right)
        {
            while (true)
            {
                switch (right)
                {
                    default:
                        return Nat.Invalid;
                    case Nat.Succ rightSucc:
                        if (!(left is Nat.Succ leftSucc))
                        {
                            return Nat.Invalid;
                        }
                        left = leftSucc.Item;
                        right = rightSucc.Item;
                        break;
                    case Nat.ZeroCase _:
                        return left;
                }
            }
        }

        /// <summary>
        /// Uses left * right = right + (left - 1) * right, recursing once per unit of left. For 2 *
        /// 3 this gives 3 + (3 + 0) = 6.
        /// </summary>
        public static Nat Multiply(Nat left, Nat right)
        {
            switch (left)
            {
                default:
                    return Nat.Invalid;
                case Nat.Succ succ:
                    return Add(right, Multiply(succ.Item, right));
                case Nat.ZeroCase _:
                    return Nat.Zero;
            }
        }

        /// <summary>
        /// Subtracts right repeatedly. An Invalid difference means left is already below right, so
        /// left is the remainder; a Zero difference means an exact multiple. For 7 mod 3, the steps
        /// go 7, 4, 1, then Subtract(1, 3) is Invalid, giving 1.
        /// </summary>
        public static Nat Modulo(Nat left, Nat right)
        {
            while (true)
            {
                if (right is Nat.InvalidCase)
                {
                    return Nat.Invalid;
                }
                Nat difference = Subtract(left, right);
                if (difference is Nat.InvalidCase)
                {
                    return left;
                }
                if (difference is Nat.ZeroCase)
                {
                    return Nat.Zero;
                }
                left = difference;
            }
        }

        /// <summary>
        /// Uses value^0 = Succ Zero and value^n = value * value^(n-1). For 2^3 this gives 2 * 2 * 2
        /// * 1 = 8.
        /// </summary>
        public static Nat Power(Nat value, Nat exponent)
        {
            switch (exponent)
            {
                default:
                    return Nat.Invalid;
                case Nat.Succ succ:
                    return Multiply(value, Power(value, succ.Item));
                case Nat.ZeroCase _:
                    return Nat.NewSucc(Nat.Zero);
            }
        }

        /// <summary>
        /// These accessors return static fields held on Program without changing them.
        /// </summary>
        public static Nat Message
        {
            get { return Program.message; }
        }

        public static Nat Exponent
        {
            get { return Program.exponent; }
        }

        public static Nat Modulus
        {
            get { return Program.modulus; }
        }

        public static BigInteger Result
        {
            get { return Program.result; }
        }

        internal static PrintfFormat<FSharpFunc<string, Unit>, System.IO.TextWriter, Unit, Unit> LineFormat
        {
            get { return Program.lineFormat; }
        }

        internal static byte[] ResultBytes
        {
            get { return Program.resultBytes; }
        }

        [Serializable]
        public abstract class Nat : IEquatable<Nat>, IStructuralEquatable, IComparable<Nat>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Shared instances returned by Zero and Invalid. Equality goes by tag, so separate
            /// instances of these cases still compare equal.
            /// </summary>
            internal static readonly Nat zero = new ZeroCase();

            internal static readonly Nat invalid = new InvalidCase();

            internal Nat()
            {
            }

            public static Nat NewSucc(Nat item)
            {
                return new Succ(item);
            }

            public bool IsSucc
            {
                get { return this is Succ; }
            }

            public static Nat Zero
            {
                get { return zero; }
            }

            public bool IsZero
            {
                get { return this is ZeroCase; }
            }

            public static Nat Invalid
            {
                get { return invalid; }
            }

            public bool IsInvalid
            {
                get { return this is InvalidCase; }
            }

            /// <summary>
            /// Tag drives ordering and hashing. Succ is 0, Zero is 1 and Invalid is 2, so CompareTo
            /// places every Succ value before Zero.
            /// </summary>
            public int Tag
            {
                get
                {
                    if (this is InvalidCase)
                    {
                        return 2;
                    }
                    if (this is ZeroCase)
                    {
                        return 1;
                    }
                    return 0;
                }
            }

            public override string ToString()
            {
                if (this is Succ succ)
                {
                    // Nested Succ items are parenthesised, giving "Succ (Succ Zero)" for two.
                    return succ.Item is Succ ? "Succ (" + succ.Item + ")" : "Succ " + succ.Item;
                }
                return IsZero ? "Zero" : "Invalid";
            }

            public int CompareTo(Nat other)
            {
                return CompareTo(other, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object other)
            {
                return CompareTo((Nat)other);
            }

            /// <summary>
            /// A null other sorts this value after it. Tags of different cases are compared by
            /// subtraction, while two Succ values recurse on their predecessors, one level per
            /// unit. A non-Nat argument makes the cast throw.
            /// </summary>
            public int CompareTo(object other, IComparer comparer)
            {
                Nat that = (Nat)other;
                if (that == null)
                {
                    return 1;
                }
                int thisTag = Tag;
                int thatTag = that.Tag;
                if (thisTag != thatTag)
                {
                    return thisTag - thatTag;
                }
                if (this is Succ succ)
                {
                    return succ.Item.CompareTo(((Succ)that).Item, comparer);
                }
                return 0;
            }

            public int GetHashCode(IEqualityComparer comparer)
            {
                if (this is Succ succ)
                {
                    // Each Succ layer adds a fixed constant to its predecessor's hash. Zero and
                    // Invalid hash to their tags, 1 and 2.
                    return -1640531527 + succ.Item.GetHashCode(comparer);
                }
                return Tag;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object other, IEqualityComparer comparer)
            {
                // Any non-Nat or a different case is unequal. Two Succ values then recurse on
                // their predecessors.
                if (!(other is Nat that) || Tag != that.Tag)
                {
                    return false;
                }
                if (this is Succ succ)
                {
                    return succ.Item.Equals(((Succ)that).Item, comparer);
                }
                return true;
            }

            public bool Equals(Nat other)
            {
                return Equals(other, LanguagePrimitives.GenericEqualityComparer);
            }

            public sealed override bool Equals(object other)
            {
                // The as cast yields null for non-Nat objects, which then compare unequal instead
                // of throwing.
                Nat that = other as Nat;
                if (that != null)
                {
                    return Equals(that);
                }
                return false;
            }

            [Serializable]
            public class Succ : Nat
            {
                /// <summary>
                /// The predecessor, so the value of a Succ is one more than the value of item.
                /// </summary>
                internal readonly Nat item;

                internal Succ(Nat item)
                {
                    this.item = item;
                }

                public Nat Item
                {
                    get { return item; }
                }
            }

            [Serializable]
            internal class ZeroCase : Nat
            {
                internal ZeroCase()
                {
                }
            }

            [Serializable]
            internal class InvalidCase : Nat
            {
                internal InvalidCase()
                {
                }
            }
        }
    }
}
