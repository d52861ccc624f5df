/*
 * Two Android text views, one editable and one read-only, load a font file from the app assets
 * named by the customFont layout attribute. The public constructors chain to the three-argument
 * one, which reads that attribute and calls SetCustomFont, so fonts set in XML apply when the view
 * is inflated. SetCustomFont can be called again later and keeps the view's bold or italic style.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using SolneNia.Droid;
using System;
namespace MaterialDesignMocks
{
    public class x2EditText: EditText
    {
		private const string Tag = "EditText";
		
		/// <summary>
		/// Used by the runtime to wrap an existing Java object; it reads no attributes and sets no
		/// font.
		/// </summary>
		protected x2EditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{

		}
		
		public x2EditText(Context context) : this(context, null)
		{		
		}
		
		public x2EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{

		}

		public x2EditText (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			var attributeArray = context.ObtainStyledAttributes (attrs, Resource.Styleable.CustomFonts);
			// Null when the layout sets no customFont; it is passed on unchanged.
			var fontName = attributeArray.GetString(Resource.Styleable.CustomFonts_customFont);
			SetCustomFont(fontName);
			// Returns the attribute array to the system, so no reads may follow this call.
			attributeArray.Recycle ();
		}
		
		public void SetCustomFont (string asset)
		{
			Typeface typeface = null;
			try 
			{
				typeface = Typeface.CreateFromAsset (Context.Assets, asset);
			}	
			catch (Exception e) 
			{
				// Any load failure is logged, and the view keeps its current typeface.
				Log.Error(Tag, string.Format("Could not get Typeface: {0} Error: {1}", asset, e));
				return;
			}
			
			if (typeface == null)
				return;
			
			// A bold view stays bold with the new face; Normal is used only when no typeface is
			// set yet.
			var currentStyle = TypefaceStyle.Normal;
			if (Typeface != null)
				currentStyle = Typeface.Style;

			SetTypeface(typeface, currentStyle);
		}
    }

    public class x2TextView:TextView
    {
		private const string Tag = "TextView";
		
		protected x2TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			
		}
		
		public x2TextView(Context context) : this(context, null)
		{		
		}
		
		public x2TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{

		}

		public x2TextView (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			var attributeArray = context.ObtainStyledAttributes (attrs, Resource.Styleable.CustomFonts);
			var fontName = attributeArray.GetString(Resource.Styleable.CustomFonts_customFont);
			SetCustomFont(fontName);
			attributeArray.Recycle ();
		}
		
		public void SetCustomFont (string asset)
		{
			Typeface typeface = null;
			try 
			{
				typeface = Typeface.CreateFromAsset (Context.Assets, asset);
			}	
			catch (Exception e) 
			{
				Log.Error(Tag, string.Format("Could not get Typeface: {0} Error: {1}", asset, e));
				return;
			}
			
			if (typeface == null)
				return;
			
			var currentStyle = TypefaceStyle.Normal;
			// Keeps the style in the same way as x2EditText does.
			if (Typeface != null)
				currentStyle = Typeface.Style;

			SetTypeface(typeface, currentStyle);
		}
    }
}
