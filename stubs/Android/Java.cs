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

        public Object()
        {
        }

        protected Object(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString() => Value != null ? Value.ToString() : base.ToString();
        public override bool Equals(object o) => Value != null && o is Object j ? Equals(Value, j.Value) : base.Equals(o);
        public override int GetHashCode() => Value != null ? Value.GetHashCode() : base.GetHashCode();

        // The .NET value a Java object stands for (wrapped values unwrapped).
        public static object Unwrap(Object o) => o == null ? null : o.Value ?? o;
        public static Object From(object v) => v == null ? null : v as Object ?? new Object { Value = v };

        public static implicit operator Object(int v) => From(v);
        public static implicit operator Object(long v) => From(v);
        public static implicit operator Object(float v) => From(v);
        public static implicit operator Object(double v) => From(v);
        public static implicit operator Object(bool v) => From(v);
        public static implicit operator Object(string v) => From(v);
        public static implicit operator Object(Object[] v) => From(v);
        public static explicit operator int(Object o) => Convert.ToInt32(o.Value);
        public static explicit operator long(Object o) => Convert.ToInt64(o.Value);
        public static explicit operator float(Object o) => Convert.ToSingle(o.Value);
        public static explicit operator double(Object o) => Convert.ToDouble(o.Value);
        public static explicit operator bool(Object o) => Convert.ToBoolean(o.Value);
        public static explicit operator string(Object o) => o?.ToString();
        public static explicit operator Object[](Object o) => (Object[])o.Value;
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
        public Exception()
        {
        }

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
            Value = new Uri(spec).ToString();
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class ResourceIdManager
    {
        // The app's resource ids are its Designer constants already; nothing to renumber.
        public static void UpdateIdValues()
        {
        }
    }
}
