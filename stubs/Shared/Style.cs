// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): Style, the base of the grid's
// GridItemStyle, written from its callers. It adds border details, padding, margin, cursor, background image and
// free CSS rules to System.Web.UI.WebControls.Style, all kept in the style's view state.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A web style with the extra settings of the Infragistics controls.
	/// </summary>
	public class Style : System.Web.UI.WebControls.Style, ISupportRollback
	{
		private BorderDetails borderDetails;
		private Margin margin;
		private Padding padding;
		private Style backup;

		/// <summary>
		/// Creates an empty style.
		/// </summary>
		public Style()
		{
		}

		#region Properties

		/// <summary>
		/// URL of the background image.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(null)]
		public string BackgroundImage
		{
			get { return (string)ViewState["BackgroundImage"]; }
			set { ViewState["BackgroundImage"] = value; }
		}

		/// <summary>
		/// The mouse cursor over the element.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(Cursors.NotSet)]
		public Cursors Cursor
		{
			get
			{
				object o = ViewState["Cursor"];
				return o == null ? Cursors.NotSet : (Cursors)o;
			}
			set { ViewState["Cursor"] = value; }
		}

		/// <summary>
		/// Further CSS rules, written as in a style attribute ("overflow:hidden;white-space:nowrap;").
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(null)]
		public string CustomRules
		{
			get { return (string)ViewState["CustomRules"]; }
			set { ViewState["CustomRules"] = value; }
		}

		/// <summary>
		/// Colors, widths and styles of the single borders.
		/// </summary>
		[NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public BorderDetails BorderDetails
		{
			get
			{
				if (this.borderDetails == null)
					this.borderDetails = new BorderDetails(ViewState);
				return this.borderDetails;
			}
		}

		/// <summary>
		/// True if any single border is set.
		/// </summary>
		[Browsable(false)]
		public bool HasBorderDetails
		{
			get { return !BorderDetails.IsEmpty(); }
		}

		/// <summary>
		/// The space around the border.
		/// </summary>
		[NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Margin Margin
		{
			get
			{
				if (this.margin == null)
					this.margin = new Margin(ViewState);
				return this.margin;
			}
		}

		/// <summary>
		/// True if any side of the margin is set.
		/// </summary>
		[Browsable(false)]
		public bool HasMargin
		{
			get { return !Margin.IsEmpty(); }
		}

		/// <summary>
		/// The space between the border and the content.
		/// </summary>
		[NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Padding Padding
		{
			get
			{
				if (this.padding == null)
					this.padding = new Padding(ViewState);
				return this.padding;
			}
		}

		/// <summary>
		/// True if any side of the padding is set.
		/// </summary>
		[Browsable(false)]
		public bool HasPadding
		{
			get { return !Padding.IsEmpty(); }
		}

		/// <summary>
		/// True if a setting was changed since the view state began to be tracked (or since <see cref="CreateBackup"/>).
		/// </summary>
		[Browsable(false)]
		public bool HasChanges
		{
			get
			{
				foreach (string key in ViewState.Keys)
					if (ViewState.IsItemDirty(key))
						return true;
				return false;
			}
		}

		#endregion

		#region Emptiness

		/// <summary>
		/// True if no setting of the style is made.
		/// </summary>
		public new virtual bool IsEmpty()
		{
			return BackColor.IsEmpty && ForeColor.IsEmpty && BorderColor.IsEmpty && BorderStyle == BorderStyle.NotSet
				&& BorderWidth.IsEmpty && Width.IsEmpty && Height.IsEmpty && (CssClass == null || CssClass.Length == 0)
				&& IsFontEmpty() && !HasData(false);
		}

		/// <summary>
		/// True if no font setting is made.
		/// </summary>
		public bool IsFontEmpty()
		{
			FontInfo f = Font;
			return f.Names.Length == 0 && f.Size.IsEmpty && !f.Bold && !f.Italic && !f.Underline && !f.Overline && !f.Strikeout;
		}

		/// <summary>
		/// True if the style holds settings that need to be kept: those of this class, and with <paramref name="control"/>
		/// also those of System.Web.UI.WebControls.Style.
		/// </summary>
		protected virtual bool HasData(bool control)
		{
			if (control && !base.IsEmpty)
				return true;
			return Cursor != Cursors.NotSet || (CustomRules != null && CustomRules.Length > 0)
				|| (BackgroundImage != null && BackgroundImage.Length > 0) || HasBorderDetails || HasMargin || HasPadding;
		}

		#endregion

		#region Copy, merge, reset

		/// <summary>
		/// Takes every setting made in another style.
		/// </summary>
		public override void CopyFrom(System.Web.UI.WebControls.Style s)
		{
			if (s == null || s == this)
				return;
			TouchFont(s);
			base.CopyFrom(s);
			Take(s as Style, false);
		}

		/// <summary>
		/// Takes the settings of another style that are not made in this one.
		/// </summary>
		public override void MergeWith(System.Web.UI.WebControls.Style s)
		{
			if (s == null || s == this)
				return;
			TouchFont(s);
			base.MergeWith(s);
			Take(s as Style, true);
		}

		/// <summary>
		/// Takes every setting made in another style, after clearing this one if <paramref name="reset"/> is true.
		/// </summary>
		public virtual void Merge(Style s, bool reset)
		{
			if (s == null || s == this)
				return;
			if (reset)
				Reset();
			TouchFont(s);
			base.CopyFrom(s);
			Take(s, false);
		}

		// Mono's Style copies and merges the font only when the source has created its FontInfo, which a style restored
		// from view state has not until its Font is read.
		private static void TouchFont(System.Web.UI.WebControls.Style s)
		{
			_ = s.Font;
		}

		// Takes the settings of this class from s; with onlyUnset, only those not made here.
		private void Take(Style s, bool onlyUnset)
		{
			if (s == null)
				return;
			if (s.Cursor != Cursors.NotSet && (!onlyUnset || Cursor == Cursors.NotSet))
				Cursor = s.Cursor;
			if (s.CustomRules != null && s.CustomRules.Length > 0 && (!onlyUnset || CustomRules == null || CustomRules.Length == 0))
				CustomRules = s.CustomRules;
			if (s.BackgroundImage != null && s.BackgroundImage.Length > 0 && (!onlyUnset || BackgroundImage == null || BackgroundImage.Length == 0))
				BackgroundImage = s.BackgroundImage;
			if (s.HasBorderDetails)
				BorderDetails.Take(s.BorderDetails, onlyUnset);
			if (s.HasMargin)
				Margin.Take(s.Margin, onlyUnset);
			if (s.HasPadding)
				Padding.Take(s.Padding, onlyUnset);
		}

		/// <summary>
		/// Clears every setting.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			ViewState.Remove("BackgroundImage");
			ViewState.Remove("Cursor");
			ViewState.Remove("CustomRules");
			BorderDetails.Reset();
			Margin.Reset();
			Padding.Reset();
		}

		#endregion

		#region ISupportRollback

		/// <summary>
		/// Takes a copy of the settings; changes made from now on count as <see cref="HasChanges"/>.
		/// </summary>
		public void CreateBackup()
		{
			this.backup = (Style)Activator.CreateInstance(GetType());
			this.backup.CopyFrom(this);
			ViewState.SetDirty(false);
			if (!IsTrackingViewState)
				TrackViewState();
		}

		/// <summary>
		/// Keeps the changes made since <see cref="CreateBackup"/>.
		/// </summary>
		public void Commit()
		{
			this.backup = null;
		}

		/// <summary>
		/// Returns to the settings copied by <see cref="CreateBackup"/>.
		/// </summary>
		public void Rollback()
		{
			if (this.backup == null)
				return;
			Reset();
			CopyFrom(this.backup);
			this.backup = null;
			ViewState.SetDirty(false);
		}

		#endregion

		#region CSS

		/// <summary>
		/// Adds the CSS of every setting to the attributes rendered for a control.
		/// </summary>
		protected override void FillStyleAttributes(CssStyleCollection attributes, IUrlResolutionService urlResolver)
		{
			foreach (KeyValuePair<string, string> d in GetCss(urlResolver))
				attributes.Add(d.Key, d.Value);
		}

		// The CSS declarations of the style, in order. A side-specific border setting is written for all four sides
		// (the others take the style's BorderColor / BorderWidth / BorderStyle), so no shorthand can override it.
		internal List<KeyValuePair<string, string>> GetCss(IUrlResolutionService urlResolver)
		{
			List<KeyValuePair<string, string>> css = new List<KeyValuePair<string, string>>();
			AddFontCss(css, Font);
			if (!ForeColor.IsEmpty)
				Add(css, "color", ColorTranslator.ToHtml(ForeColor));
			if (!BackColor.IsEmpty)
				Add(css, "background-color", ColorTranslator.ToHtml(BackColor));
			string[] sides = { "top", "right", "bottom", "left" };
			Color[] colors = BorderDetails.Colors;
			Unit[] widths = BorderDetails.Widths;
			BorderStyle[] styles = BorderDetails.Styles;
			bool sideColors = false, sideWidths = false, sideStyles = false;
			for (int i = 0; i < 4; i++)
			{
				sideColors |= !colors[i].IsEmpty;
				sideWidths |= !widths[i].IsEmpty;
				sideStyles |= styles[i] != BorderStyle.NotSet;
			}
			for (int i = 0; i < 4; i++)
			{
				Color c = colors[i].IsEmpty ? BorderColor : colors[i];
				if (sideColors && !c.IsEmpty)
					Add(css, "border-" + sides[i] + "-color", ColorTranslator.ToHtml(c));
				Unit u = widths[i].IsEmpty ? BorderWidth : widths[i];
				if (sideWidths && !u.IsEmpty)
					Add(css, "border-" + sides[i] + "-width", u.ToString(CultureInfo.InvariantCulture));
				BorderStyle b = styles[i] == BorderStyle.NotSet ? BorderStyle : styles[i];
				if (sideStyles && b != BorderStyle.NotSet)
					Add(css, "border-" + sides[i] + "-style", BorderStyleToCss(b));
			}
			if (!sideColors && !BorderColor.IsEmpty)
				Add(css, "border-color", ColorTranslator.ToHtml(BorderColor));
			if (!sideWidths && !BorderWidth.IsEmpty)
				Add(css, "border-width", BorderWidth.ToString(CultureInfo.InvariantCulture));
			if (!sideStyles && BorderStyle != BorderStyle.NotSet)
				Add(css, "border-style", BorderStyleToCss(BorderStyle));
			if (!Width.IsEmpty)
				Add(css, "width", Width.ToString(CultureInfo.InvariantCulture));
			if (!Height.IsEmpty)
				Add(css, "height", Height.ToString(CultureInfo.InvariantCulture));
			AddRectCss(css, Margin);
			AddRectCss(css, Padding);
			if (Cursor != Cursors.NotSet)
				Add(css, "cursor", Cursor == Cursors.Hand ? "pointer" : Cursor.ToString().ToLowerInvariant());
			if (BackgroundImage != null && BackgroundImage.Length > 0)
				Add(css, "background-image", "url(" + (urlResolver == null ? BackgroundImage : urlResolver.ResolveClientUrl(BackgroundImage)) + ")");
			if (CustomRules != null)
			{
				foreach (string rule in CustomRules.Split(';'))
				{
					int colon = rule.IndexOf(':');
					if (colon > 0)
						Add(css, rule.Substring(0, colon).Trim(), rule.Substring(colon + 1).Trim());
				}
			}
			return css;
		}

		private static void Add(List<KeyValuePair<string, string>> css, string name, string value)
		{
			css.Add(new KeyValuePair<string, string>(name, value));
		}

		internal static void AddFontCss(List<KeyValuePair<string, string>> css, FontInfo f)
		{
			if (f.Names.Length > 0)
				Add(css, "font-family", string.Join(",", f.Names));
			if (!f.Size.IsEmpty)
				Add(css, "font-size", f.Size.ToString(CultureInfo.InvariantCulture));
			if (f.Bold)
				Add(css, "font-weight", "bold");
			if (f.Italic)
				Add(css, "font-style", "italic");
			string decoration = (f.Underline ? " underline" : "") + (f.Overline ? " overline" : "") + (f.Strikeout ? " line-through" : "");
			if (decoration.Length > 0)
				Add(css, "text-decoration", decoration.Substring(1));
		}

		// A rectangle with four sides set is written as the shorthand, otherwise side by side.
		internal static void AddRectCss(List<KeyValuePair<string, string>> css, Rectangle r)
		{
			if (r.IsEmpty())
				return;
			if (!r.Top.IsEmpty && !r.Right.IsEmpty && !r.Bottom.IsEmpty && !r.Left.IsEmpty)
			{
				Add(css, r.CssName, string.Join(" ", new string[] { r.Top.ToString(CultureInfo.InvariantCulture), r.Right.ToString(CultureInfo.InvariantCulture), r.Bottom.ToString(CultureInfo.InvariantCulture), r.Left.ToString(CultureInfo.InvariantCulture) }));
				return;
			}
			if (!r.Top.IsEmpty)
				Add(css, r.CssName + "-top", r.Top.ToString(CultureInfo.InvariantCulture));
			if (!r.Right.IsEmpty)
				Add(css, r.CssName + "-right", r.Right.ToString(CultureInfo.InvariantCulture));
			if (!r.Bottom.IsEmpty)
				Add(css, r.CssName + "-bottom", r.Bottom.ToString(CultureInfo.InvariantCulture));
			if (!r.Left.IsEmpty)
				Add(css, r.CssName + "-left", r.Left.ToString(CultureInfo.InvariantCulture));
		}

		internal static string BorderStyleToCss(BorderStyle style)
		{
			return style == BorderStyle.NotSet ? string.Empty : style.ToString().ToLowerInvariant();
		}

		#endregion

		/// <summary>
		/// Tells the designer of a control that one of its properties was changed in code (e.g. a collection cleared).
		/// </summary>
		public static void UpdateDesigner(Control control, string propertyName)
		{
			if (control == null || control.Site == null)
				return;
			IComponentChangeService changes = (IComponentChangeService)control.Site.GetService(typeof(IComponentChangeService));
			if (changes == null)
				return;
			PropertyDescriptor property = TypeDescriptor.GetProperties(control)[propertyName];
			changes.OnComponentChanging(control, property);
			changes.OnComponentChanged(control, property, null, null);
		}
	}
}
