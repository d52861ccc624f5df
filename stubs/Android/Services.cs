// Stand-in for Android.Graphics(.Drawables), Net, Locations, Telephony, Text, Util and Provider (no Android
// runtime here): graphics are plain data holders; system services answer from the phone's settings (Host/Phone.cs).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content.Res;
using Android.Host;
using Android.OS;

namespace Android.App
{
    public class PendingIntent : Java.Lang.Object
    {
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public Color(int argb) : this((argb >> 16) & 255, (argb >> 8) & 255, argb & 255, (argb >> 24) & 255)
        {
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }
        public int ToArgb() => A << 24 | R << 16 | G << 8 | B;
        public static int Rgb(int r, int g, int b) => new Color(r, g, b).ToArgb();

        // "#RRGGBB" or "#AARRGGBB", as Android parses them.
        public static Color ParseColor(string s)
        {
            // Only hex forms are read here; Android's parseColor also accepts color names such as
            // "red" and throws IllegalArgumentException for unknown ones, while here a name makes
            // Convert.ToUInt32 throw a FormatException.
            var v = Convert.ToUInt32(s.TrimStart('#'), 16);
            return new Color(unchecked((int)(s.Length == 7 ? v | 0xFF000000 : v)));
        }

        public override string ToString() => "#" + ToArgb().ToString("X8");
    }

    public class Bitmap : Java.Lang.Object
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };
        public class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }
    }

    public static class BitmapFactory
    {
        // Reads the size from a PNG header; other formats give an empty size.
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            bool png = length > 24 && data[offset + 1] == 'P' && data[offset + 2] == 'N' && data[offset + 3] == 'G';
            int Int(int at) => data[offset + at] << 24 | data[offset + at + 1] << 16 | data[offset + at + 2] << 8 | data[offset + at + 3];
            // Data that is not a PNG gives a 0x0 bitmap here, where Android's decodeByteArray
            // returns null for data it cannot decode.
            return Bitmap.CreateBitmap(png ? Int(16) : 0, png ? Int(20) : 0, Bitmap.Config.Argb8888);
        }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; }
        public float Top { get; }
        public float Right { get; }
        public float Bottom { get; }
    }

    public class Paint : Java.Lang.Object
    {
        public bool AntiAlias { get; set; }
        public bool Dither { get; set; }
        public bool FilterBitmap { get; set; }
    }

    public class Path : Java.Lang.Object
    {
        public void AddCircle(float x, float y, float radius, Direction dir) { }

        public class Direction : Java.Lang.Object
        {
            public static Direction Ccw { get; } = new Direction();
        }
    }

    // Drawing has no pixels here: the canvas only holds its bitmap.
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
        public void DrawOval(RectF oval, Paint paint) { }
        /// <summary>
        /// Always true here; Android returns whether the clip left after intersecting with the path
        /// is non-empty.
        /// </summary>
        public bool ClipPath(Path path) => true;
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
    }

    public enum TypefaceStyle
    {
        Normal = 0
    }

    public class Typeface : Java.Lang.Object
    {
        public string Name { get; private set; }
        public TypefaceStyle Style { get; private set; }
        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface { Name = path ?? throw new Java.Lang.Exception("native typeface cannot be made: no asset path") };
        public override string ToString() => Name;
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public ColorDrawable(int color) : this(new Color(color))
        {
        }

        public Color Color { get; }
        public override string ToString() => "color " + Color;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        Uri(string s)
        {
            Value = s;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Always true here; on Android a NetworkInfo can also describe a network that is not
        /// connected.
        /// </summary>
        public bool IsConnected => true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => Phone.Settings.Network ? new NetworkInfo() : null;
    }
}

namespace Android.Locations
{
    public enum Accuracy
    {
        Coarse = 2
    }

    public enum Power
    {
        Medium = 2
    }

    public enum Availability
    {
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
        public Power PowerRequirement { get; set; }
    }

    // Fixes come from the phone's settings; a new fix (host `location`) goes to every registered listener.
    public class LocationManager : Java.Lang.Object
    {
        public const string NetworkProvider = "network";
        /// <summary>
        /// minTime and minDistance are ignored here; Android uses them to limit how often the
        /// listener is called.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (!Phone.LocationListeners.Contains(listener))
            {
                Phone.LocationListeners.Add(listener);
            }
            var fix = Phone.Fix(provider);
            if (fix != null)
            {
                Phone.Post(() => listener.OnLocationChanged(fix));
            }
        }

        public void RemoveUpdates(ILocationListener listener) => Phone.LocationListeners.Remove(listener);
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId => Phone.Settings.DeviceId;
    }

    public class SmsManager : Java.Lang.Object
    {
        public static SmsManager Default { get; } = new SmsManager();

        /// <summary>
        /// Nothing is sent, and sentIntent and deliveryIntent are ignored here, while Android fires
        /// them when the message is sent and delivered.
        /// </summary>
        public void SendTextMessage(string destinationAddress, string scAddress, string text, Android.App.PendingIntent sentIntent, Android.App.PendingIntent deliveryIntent)
        {
            if (string.IsNullOrEmpty(destinationAddress) || string.IsNullOrEmpty(text))
            {
                throw new ArgumentException("Invalid destinationAddress or text");
            }
            lock (Phone.Log)
            {
                Phone.Intents.Add($"sms to {destinationAddress}: {text}");
            }
        }
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public class SpannedString : Java.Lang.String, ISpanned
    {
        public SpannedString(string s) : base(s)
        {
        }
    }

    // The text of the HTML: tags dropped (line breaks kept), entities decoded.
    public static class Html
    {
        public static ISpanned FromHtml(string source) => new SpannedString(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(source ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")));
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2;
    }

    // Writes to the phone's log ("E/tag: message").
    public static class Log
    {
        public static int Error(string tag, string msg) => Write("E", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            lock (Phone.Log)
            {
                Phone.Log.Add($"{level}/{tag}: {msg}");
            }
            // Android's Log.e returns the number of bytes written to the log, which counts more
            // than the message; here it is the message's length.
            return msg?.Length ?? 0;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
    }
}
