using System;
using System.Drawing;
using System.ComponentModel;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Summary description for ExpandEffects.
	/// </summary>
	public class ExpandEffects : Infragistics.WebUI.Shared.WebComponentBase
	{
		/// <summary>
		/// Creates a new instance of the ExpandEffects
		/// </summary>
		public ExpandEffects()
		{
		}

		/// <summary>
		/// The type of effect (animation) to use when expanding a band or a column group.
		/// </summary>
		[DefaultValue(ExpandEffectType.NotSet), NotifyParentProperty(true)]
		[LocalizedDescription("LD_ExpandEffects_P_Type")]
		public ExpandEffectType Type
		{
			get
			{
				// A missing ViewState entry means the value was never set. The getter then falls
				// back to a default that must match the DefaultValue attribute, or the designer
				// will treat unset values as changed.
				object obj = ViewState["Type"];
				if(obj !=null)
					return (ExpandEffectType)obj;
				return ExpandEffectType.NotSet;
			}
			set
			{
				ViewState["Type"] = value;
			}
		}

		/// <summary>
		/// The duration of the expand effect. By default set to 300.
		/// </summary>
		[DefaultValue(300), NotifyParentProperty(true)]
		[LocalizedDescription("LD_ExpandEffects_P_Duration")]
		public int Duration
		{
			get
			{
				object obj = ViewState["Duration"];
				if(obj !=null)
					return (int)obj;
				// Keep this value equal to DefaultValue(300).
				return 300;
			}
			set
			{
				ViewState["Duration"] = value;
			}
		}


		/// <summary>
		/// Opacity of the elements during the color/size interpolations. By default set to 100, which means the elements are fully visible.
		/// </summary>
		[DefaultValue(100), NotifyParentProperty(true)]
		[LocalizedDescription("LD_ExpandEffects_P_Opacity")]
		public int Opacity
		{
			get
			{
				object obj = ViewState["Opacity"];
				if(obj !=null)
					return (int)obj;
				return 100;
			}
			set
			{
				ViewState["Opacity"] = value;
			}
		}

		/// <summary>
		/// Color of the shadow to be rendered when the blend effect is applied.
		/// </summary>
		[DefaultValue(typeof(Color), "LightGray"), NotifyParentProperty(true)]
		[LocalizedDescription("LD_ExpandEffects_P_ShadowColor")]
		public Color ShadowColor
		{
			get
			{
				object obj = ViewState["ShadowColor"];
				if(obj !=null)
					return (Color)obj;
				// This default must stay equal to the named-color DefaultValue above.
				return Color.LightGray;
			}
			set
			{
				ViewState["ShadowColor"] = value;
			}
		}

		/// <summary>
		/// The width of the shadow to be rendered when blend effect is applied. If set to 0, no shadow will be rendered.
		/// </summary>
		[DefaultValue(0), NotifyParentProperty(true)]
		[LocalizedDescription("LD_ExpandEffects_P_ShadowWidth")]
		public int ShadowWidth
		{
			get
			{
				object obj = ViewState["ShadowWidth"];
				if(obj !=null)
					return (int)obj;
				// A width of zero renders no shadow.
				return 0;
			}
			set
			{
				ViewState["ShadowWidth"] = value;
			}
		}

		/// <summary>
		/// The delay from the click event to the expansion animation (in milliseconds). Default is 0 milliseconds.
		/// </summary>
		[DefaultValue(0), NotifyParentProperty(true)]
		[LocalizedDescription("LD_ExpandEffects_P_Delay")]
		public int Delay
		{
			get
			{
				object obj = ViewState["Delay"];
				if(obj !=null)
					return (int)obj;
				return 0;
			}
			set
			{
				ViewState["Delay"] = value;
			}
		}

		/// <summary>
		/// Copies the properties from another ExpandEffects instance to this instance.
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public ExpandEffects CopyFrom( ExpandEffects source )
		{
			// Copying from itself changes nothing, so returning early skips rewriting every entry.
			if ( source == this )
				return this;

			// Each assignment goes through its setter. Every value, including a default read from
			// an unset source, is therefore written explicitly into this instance's ViewState.
			this.Type = source.Type;

			this.Duration = source.Duration;

			this.Opacity = source.Opacity;

			this.ShadowColor = source.ShadowColor;

			this.ShadowWidth = source.ShadowWidth;

			this.Delay = source.Delay;

			// Returns this instance so that calls can be chained.
			return this;
		}

		/// <summary>
		/// resets all properties. (calls parent class implementation.)
		/// </summary>
		public override void Reset()
		{
			// All state here lives in ViewState, so any clearing is left to the base reset.
			base.Reset ();
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Callers that display this object get no text instead of the type name.
			return "";
		}
	}
}
