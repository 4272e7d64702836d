/*
 * Models a value that may be absent: an Option<T> is either a None<T> or a Some<T> that carries a
 * value, and a tag fixed at construction tells them apart. The static Option class builds either
 * case. Callers test with MatchNone or MatchSome, or call GetValue, which yields default(T) for
 * None.
 */
namespace SyvaRex.Server.Common.Core.ValueObjects
{
    public abstract class Option<T>
    {
        readonly OptionType _Tag;

        protected Option(OptionType tag)
        {
            _Tag = tag;
        }

        public OptionType Tag
        {
            get { return _Tag; }
        }

        public bool MatchNone()
        {
            return Tag == OptionType.None;
        }
        
        public bool MatchSome(out T value)
        {
            // The cast to Some<T> runs only when the tag says Some; for None the out value becomes
            // default(T), for example 0 for int or null for a reference type.
            value = Tag == OptionType.Some ? ((Some<T>)this).Value : default(T);
            return Tag == OptionType.Some;
        }

        public T GetValue()
        {
            var result = default(T);

            if (Tag == OptionType.Some)
            {
                result = ((Some<T>) this).Value;
            }
        
            return result;
        }
    }

    public class None<T> : Option<T>
    {
        public None() : base(OptionType.None) { }
    }

    public class Some<T> : Option<T>
    {
        public Some(T value) : base(OptionType.Some)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public static class Option
    {
        public static Option<T> None<T>()
        {
            return new None<T>();
        }

        public static Option<T> Some<T>(T value)
        {
            return new Some<T>(value);
        }
    }
}
