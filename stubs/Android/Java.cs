// Stand-in for Java.Lang / Java.Net and Android.Runtime (no Java VM here): Java.Lang.Object wraps the plain
// .NET value it was converted from (Tag = position, (int)Tag, (float)AnimatedValue, strings, arrays).
using System;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object : IDisposable
    {
        internal object Value;

        /// <summary>
        /// Disposing releases nothing here, whereas in Xamarin.Android it frees the object's
        /// reference to its Java peer.
        /// </summary>
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString() => Value != null ? Value.ToString() : base.ToString();
        public override bool Equals(object o) => Value != null && o is Object j ? Equals(Value, j.Value) : base.Equals(o);
        public override int GetHashCode() => Value != null ? Value.GetHashCode() : base.GetHashCode();
        public static Object From(object v) => v == null ? null : v as Object ?? new Object { Value = v };

        public static implicit operator Object(int v) => From(v);
        public static implicit operator Object(float v) => From(v);
        public static implicit operator Object(string v) => From(v);
        public static implicit operator Object(Object[] v) => From(v);
        public static explicit operator int(Object o) => Convert.ToInt32(o.Value);
        public static explicit operator float(Object o) => Convert.ToSingle(o.Value);
    }

    public class String : Object, ICharSequence
    {
        public String(string s)
        {
            Value = s ?? "";
        }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        public URL(string spec)
        {
            // A malformed spec raises System.UriFormatException here, not the
            // Java.Net.MalformedURLException that Android's URL throws.
            Value = new Uri(spec).ToString();
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        // The app's resource ids are its Designer constants already; nothing to renumber.
        public static void UpdateIdValues()
        {
        }
    }
}
