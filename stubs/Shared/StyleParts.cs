// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): the parts of a Style
// (BorderDetails, Padding, Margin), written from their callers. Inside a Style each part keeps its values in the
// style's own view state, so they are saved, restored, reset and backed up with the style.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Colors, widths and styles of the four borders of an element, each one on its own.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BorderDetails : IStateManager
	{
		private StateBag bag;
		private bool ownBag;
		private const string prefix = "BorderDetails.";

		/// <summary>
		/// Creates border details that keep their own view state.
		/// </summary>
		public BorderDetails()
		{
			this.bag = new StateBag();
			this.ownBag = true;
		}

		internal BorderDetails(StateBag bag)
		{
			this.bag = bag;
		}

		private Color GetColor(string name)
		{
			object o = this.bag[prefix + name];
			return o == null ? Color.Empty : (Color)o;
		}

		private Unit GetUnit(string name)
		{
			object o = this.bag[prefix + name];
			return o == null ? Unit.Empty : (Unit)o;
		}

		private BorderStyle GetStyle(string name)
		{
			object o = this.bag[prefix + name];
			return o == null ? BorderStyle.NotSet : (BorderStyle)o;
		}

		/// <summary>Color of the left border.</summary>
		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorLeft { get { return GetColor("ColorLeft"); } set { this.bag[prefix + "ColorLeft"] = value; } }

		/// <summary>Color of the top border.</summary>
		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorTop { get { return GetColor("ColorTop"); } set { this.bag[prefix + "ColorTop"] = value; } }

		/// <summary>Color of the right border.</summary>
		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorRight { get { return GetColor("ColorRight"); } set { this.bag[prefix + "ColorRight"] = value; } }

		/// <summary>Color of the bottom border.</summary>
		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorBottom { get { return GetColor("ColorBottom"); } set { this.bag[prefix + "ColorBottom"] = value; } }

		/// <summary>Width of the left border.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthLeft { get { return GetUnit("WidthLeft"); } set { this.bag[prefix + "WidthLeft"] = value; } }

		/// <summary>Width of the top border.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthTop { get { return GetUnit("WidthTop"); } set { this.bag[prefix + "WidthTop"] = value; } }

		/// <summary>Width of the right border.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthRight { get { return GetUnit("WidthRight"); } set { this.bag[prefix + "WidthRight"] = value; } }

		/// <summary>Width of the bottom border.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthBottom { get { return GetUnit("WidthBottom"); } set { this.bag[prefix + "WidthBottom"] = value; } }

		/// <summary>Line style of the left border.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleLeft { get { return GetStyle("StyleLeft"); } set { this.bag[prefix + "StyleLeft"] = value; } }

		/// <summary>Line style of the top border.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleTop { get { return GetStyle("StyleTop"); } set { this.bag[prefix + "StyleTop"] = value; } }

		/// <summary>Line style of the right border.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleRight { get { return GetStyle("StyleRight"); } set { this.bag[prefix + "StyleRight"] = value; } }

		/// <summary>Line style of the bottom border.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleBottom { get { return GetStyle("StyleBottom"); } set { this.bag[prefix + "StyleBottom"] = value; } }

		// Colors, widths and styles in CSS side order (top, right, bottom, left).
		internal Color[] Colors { get { return new Color[] { ColorTop, ColorRight, ColorBottom, ColorLeft }; } }
		internal Unit[] Widths { get { return new Unit[] { WidthTop, WidthRight, WidthBottom, WidthLeft }; } }
		internal BorderStyle[] Styles { get { return new BorderStyle[] { StyleTop, StyleRight, StyleBottom, StyleLeft }; } }

		internal bool IsEmpty()
		{
			Color[] colors = Colors;
			Unit[] widths = Widths;
			BorderStyle[] styles = Styles;
			for (int i = 0; i < 4; i++)
				if (!colors[i].IsEmpty || !widths[i].IsEmpty || styles[i] != BorderStyle.NotSet)
					return false;
			return true;
		}

		internal void Reset()
		{
			foreach (string name in new string[] { "ColorLeft", "ColorTop", "ColorRight", "ColorBottom", "WidthLeft", "WidthTop", "WidthRight", "WidthBottom", "StyleLeft", "StyleTop", "StyleRight", "StyleBottom" })
				this.bag.Remove(prefix + name);
		}

		// Takes the values set in source; with onlyUnset, only where this object has none (merge).
		internal void Take(BorderDetails source, bool onlyUnset)
		{
			if (!source.ColorLeft.IsEmpty && (!onlyUnset || ColorLeft.IsEmpty)) ColorLeft = source.ColorLeft;
			if (!source.ColorTop.IsEmpty && (!onlyUnset || ColorTop.IsEmpty)) ColorTop = source.ColorTop;
			if (!source.ColorRight.IsEmpty && (!onlyUnset || ColorRight.IsEmpty)) ColorRight = source.ColorRight;
			if (!source.ColorBottom.IsEmpty && (!onlyUnset || ColorBottom.IsEmpty)) ColorBottom = source.ColorBottom;
			if (!source.WidthLeft.IsEmpty && (!onlyUnset || WidthLeft.IsEmpty)) WidthLeft = source.WidthLeft;
			if (!source.WidthTop.IsEmpty && (!onlyUnset || WidthTop.IsEmpty)) WidthTop = source.WidthTop;
			if (!source.WidthRight.IsEmpty && (!onlyUnset || WidthRight.IsEmpty)) WidthRight = source.WidthRight;
			if (!source.WidthBottom.IsEmpty && (!onlyUnset || WidthBottom.IsEmpty)) WidthBottom = source.WidthBottom;
			if (source.StyleLeft != BorderStyle.NotSet && (!onlyUnset || StyleLeft == BorderStyle.NotSet)) StyleLeft = source.StyleLeft;
			if (source.StyleTop != BorderStyle.NotSet && (!onlyUnset || StyleTop == BorderStyle.NotSet)) StyleTop = source.StyleTop;
			if (source.StyleRight != BorderStyle.NotSet && (!onlyUnset || StyleRight == BorderStyle.NotSet)) StyleRight = source.StyleRight;
			if (source.StyleBottom != BorderStyle.NotSet && (!onlyUnset || StyleBottom == BorderStyle.NotSet)) StyleBottom = source.StyleBottom;
		}

		/// <summary>
		/// Returns an empty string, so that the property grid shows no text for the object.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}

		// Inside a Style the values live in the style's view state, which the style saves itself.
		bool IStateManager.IsTrackingViewState { get { return ((IStateManager)this.bag).IsTrackingViewState; } }

		void IStateManager.TrackViewState()
		{
			if (this.ownBag)
				((IStateManager)this.bag).TrackViewState();
		}

		object IStateManager.SaveViewState()
		{
			return this.ownBag ? ((IStateManager)this.bag).SaveViewState() : null;
		}

		void IStateManager.LoadViewState(object state)
		{
			if (this.ownBag && state != null)
				((IStateManager)this.bag).LoadViewState(state);
		}
	}

	/// <summary>
	/// Four distances around an element (top, right, bottom, left); base of <see cref="Padding"/> and <see cref="Margin"/>.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class Rectangle
	{
		private StateBag bag;
		private string name;

		internal Rectangle(StateBag bag, string name)
		{
			this.bag = bag;
			this.name = name;
		}

		private Unit Get(string side)
		{
			object o = this.bag[this.name + "." + side];
			return o == null ? Unit.Empty : (Unit)o;
		}

		private void Set(string side, Unit value)
		{
			this.bag[this.name + "." + side] = value;
		}

		/// <summary>Distance on the left.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Left { get { return Get("Left"); } set { Set("Left", value); } }

		/// <summary>Distance on the top.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Top { get { return Get("Top"); } set { Set("Top", value); } }

		/// <summary>Distance on the right.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Right { get { return Get("Right"); } set { Set("Right", value); } }

		/// <summary>Distance on the bottom.</summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Bottom { get { return Get("Bottom"); } set { Set("Bottom", value); } }

		/// <summary>
		/// True if none of the four distances is set.
		/// </summary>
		public bool IsEmpty()
		{
			return Left.IsEmpty && Top.IsEmpty && Right.IsEmpty && Bottom.IsEmpty;
		}

		/// <summary>
		/// Takes all four distances of another rectangle.
		/// </summary>
		public void Copy(Rectangle r)
		{
			this.Left = r.Left;
			this.Top = r.Top;
			this.Right = r.Right;
			this.Bottom = r.Bottom;
		}

		// Takes the distances set in source; with onlyUnset, only where this rectangle has none (merge).
		internal void Take(Rectangle source, bool onlyUnset)
		{
			if (!source.Left.IsEmpty && (!onlyUnset || Left.IsEmpty)) Left = source.Left;
			if (!source.Top.IsEmpty && (!onlyUnset || Top.IsEmpty)) Top = source.Top;
			if (!source.Right.IsEmpty && (!onlyUnset || Right.IsEmpty)) Right = source.Right;
			if (!source.Bottom.IsEmpty && (!onlyUnset || Bottom.IsEmpty)) Bottom = source.Bottom;
		}

		internal void Reset()
		{
			foreach (string side in new string[] { "Left", "Top", "Right", "Bottom" })
				this.bag.Remove(this.name + "." + side);
		}

		// The CSS property: "padding" or "margin".
		internal string CssName
		{
			get { return this.name.ToLowerInvariant(); }
		}

		/// <summary>
		/// Returns an empty string, so that the property grid shows no text for the object.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// The space between the border and the content of an element.
	/// </summary>
	public class Padding : Rectangle
	{
		internal Padding(StateBag bag) : base(bag, "Padding")
		{
		}
	}

	/// <summary>
	/// The space around the border of an element.
	/// </summary>
	public class Margin : Rectangle
	{
		internal Margin(StateBag bag) : base(bag, "Margin")
		{
		}
	}
}
