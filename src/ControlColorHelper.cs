using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// Helpers that derive button colors from ambient settings or system colors using ControlPaint
	/// shades.
	/// </summary>
	internal class ControlColorHelper
	{
		#region // CreateColorsButton // _/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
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

		internal static void ReadAmbientColors(DravoTec.WinForms.Internal.IAmbientDisplay ctl, out Color sc, out Color oc, out Color tc)
		{
			// Without an ambient source the system Control and ControlText colors are used and the
			// border is the dark shade of Control.
			if(ctl==null) {
				sc=Color.FromKnownColor(KnownColor.Control);
				oc=DarkColor(sc);
				tc=Color.FromKnownColor(KnownColor.ControlText);
			}else{
				sc=ctl.GetElementColor(DravoTec.WinForms.Internal.ElementColor.Surface);
				oc=ctl.GetElementColor(DravoTec.WinForms.Internal.ElementColor.Border);
				tc=ctl.GetElementColor(DravoTec.WinForms.Internal.ElementColor.Text);
			}// if else
		}// function ReadAmbientColors

		#endregion //
		#region // SetDefaultColorsSchema // _/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
		/// <summary>
		/// Copies ambient colors into colors except for those flagged in ambientColors, then gives
		/// colors the same flags.
		/// </summary>
		internal static void ApplyAmbientToButton(DravoTec.WinForms.Internal.IAmbientDisplay ambient, ColorButton colors, ColorButton ambientColors)
		{
			Color sc, bc, tc;
			ReadAmbientColors(ambient, out sc, out bc, out tc);
			Color lc=LightColor(sc);

			if((ambientColors.Flags&CategoryVisualEffects.Plain)==0) {
				colors.Face=sc;
			}
			if((ambientColors.Flags&CategoryVisualEffects.ActiveFace2)==0) {
				colors.ActiveFace=sc;
			}
			if((ambientColors.Flags&CategoryVisualEffects.Dark2)==0) {
				colors.Dark=bc;
			}
			if((ambientColors.Flags&CategoryVisualEffects.Light2)==0) {
				colors.Light=lc;
			}
			if((ambientColors.Flags&CategoryVisualEffects.Text2)==0) {
				colors.Text=tc;
			}
			if((ambientColors.Flags&CategoryVisualEffects.ActiveText2)==0) {
				colors.ActiveText=tc;
			}
			colors.Flags=ambientColors.Flags;
		}// function ApplyAmbientToButton

		internal static void CopyButtonColors(ColorButton dstColors, ColorButton srcColors)
		{
			// Flags are read from the destination, so colors it marks as user-set keep their
			// values.
			CategoryVisualEffects a_flags=dstColors.Flags;
			if((a_flags&CategoryVisualEffects.Plain)==0) {
				dstColors.Face=srcColors.Face;
			}
			if((a_flags&CategoryVisualEffects.ActiveFace2)==0) {
				dstColors.ActiveFace=srcColors.ActiveFace;
			}
			if((a_flags&CategoryVisualEffects.Dark2)==0) {
				dstColors.Dark=srcColors.Dark;
			}
			if((a_flags&CategoryVisualEffects.Light2)==0) {
				dstColors.Light=srcColors.Light;
			}
			dstColors.Flags=a_flags;
		}// function CopyButtonColors
		#endregion //
	}// class
}// namespace
