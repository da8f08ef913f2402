/*
 * Provides shades of a face color through ControlPaint and reads surface, border and text colors
 * from an ambient display, falling back to the system Control colors when there is no ambient
 * display. The two button helpers copy colors into a ColorButton, skipping any color whose
 * override flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoTec.WinForms.CategBar
{
	internal class ControlColorHelper
	{
		#region Shades and ambient colors
		internal static Color DarkColor(Color face)
		{
			return ControlPaint.Dark(face);
		}// function DarkColor

		internal static Color DarkDarkColor(Color face)
		{
			return ControlPaint.DarkDark(face);
		}// function DarkDarkColor

		internal static Color LightColor(Color face)
		{
			return ControlPaint.Light(face);
		}// function LightColor

		internal static Color LightLightColor(Color face)
		{
			return ControlPaint.LightLight(face);
		}// function LightLightColor

		internal static void ReadAmbientColors(DravoTec.WinForms.Internal.IAmbientDisplay ambient, out Color surface, out Color border, out Color text)
		{
			// Without an ambient display, the border is the dark shade of the system Control
			// color.
			if(ambient==null) {
				surface=Color.FromKnownColor(KnownColor.Control);
				border=DarkColor(surface);
				text=Color.FromKnownColor(KnownColor.ControlText);
			}else{
				surface=ambient.GetElementColor(DravoTec.WinForms.Internal.ElementColor.Surface);
				border=ambient.GetElementColor(DravoTec.WinForms.Internal.ElementColor.Border);
				text=ambient.GetElementColor(DravoTec.WinForms.Internal.ElementColor.Text);
			}// if else
		}// function ReadAmbientColors

		#endregion
		#region Button colors
		internal static void ApplyAmbientToButton(DravoTec.WinForms.Internal.IAmbientDisplay ambient, ColorButton colors, ColorButton ambientColors)
		{
			Color surface, border, text;
			ReadAmbientColors(ambient, out surface, out border, out text);
			Color light=LightColor(surface);

			// Override flags come from ambientColors and are copied into colors at the end. Face
			// and ActiveFace both take the surface color, and ActiveText takes the plain text
			// color.
			if((ambientColors.Flags&CategoryVisualEffects.Plain)==0) {
				colors.Face=surface;
			}
			if((ambientColors.Flags&CategoryVisualEffects.ActiveFace2)==0) {
				colors.ActiveFace=surface;
			}
			if((ambientColors.Flags&CategoryVisualEffects.Dark2)==0) {
				colors.Dark=border;
			}
			if((ambientColors.Flags&CategoryVisualEffects.Light2)==0) {
				colors.Light=light;
			}
			if((ambientColors.Flags&CategoryVisualEffects.Text2)==0) {
				colors.Text=text;
			}
			if((ambientColors.Flags&CategoryVisualEffects.ActiveText2)==0) {
				colors.ActiveText=text;
			}
			colors.Flags=ambientColors.Flags;
		}// function ApplyAmbientToButton

		internal static void CopyButtonColors(ColorButton dstColors, ColorButton srcColors)
		{
			// Here the destination's own flags decide what is skipped, and text colors are not
			// copied.
			CategoryVisualEffects flags=dstColors.Flags;
			if((flags&CategoryVisualEffects.Plain)==0) {
				dstColors.Face=srcColors.Face;
			}
			if((flags&CategoryVisualEffects.ActiveFace2)==0) {
				dstColors.ActiveFace=srcColors.ActiveFace;
			}
			if((flags&CategoryVisualEffects.Dark2)==0) {
				dstColors.Dark=srcColors.Dark;
			}
			if((flags&CategoryVisualEffects.Light2)==0) {
				dstColors.Light=srcColors.Light;
			}
			dstColors.Flags=flags;
		}// function CopyButtonColors
		#endregion
	}// class
}// namespace
