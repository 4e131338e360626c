using System;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{        
	/// <summary>
	/// <p class="body">Base class containing some properties common for all items that can be attached to a header cell.</p>
	/// <seealso cref="WebGroupTextBox"/>
	/// <seealso cref="Infragistics.WebUI.UltraWebGrid.WebDropDown"/>
	/// <seealso cref="Infragistics.WebUI.UltraWebGrid.WebImageButton"/>
	/// <seealso cref="Infragistics.WebUI.UltraWebGrid.WebTextEdit"/>
	/// </summary>
	public class SpecialBoxBase : WebComponentBase
	{



		/// <summary>
		/// Contructor
		/// </summary>
		public SpecialBoxBase()
		{
			
		}

		private GridItemStyle style = null;
		private GridItemStyle styleMerged = null;
		internal UltraGridLayout lo = null;



		/// <summary>
		/// Gets the reference to the style instance.
		/// </summary>
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)), PersistenceMode(PersistenceMode.InnerProperty), LocalizedDescription("LD_SpecialBoxBase_P_Style"), NotifyParentProperty(true)]
		public GridItemStyle Style
		{
			get
			{
				if (this.style == null)
				{
					// Passing IsTrackingViewState means a style created after tracking has begun
					// records its changes, so they reach SaveViewState.
					this.style = new GridItemStyle(this.IsTrackingViewState);
				}

				return this.style;
			}

			set 
			{
				this.style = value;
			}

		}




		/// <summary>
		/// This property returns the style that the control inherits from its host grid layout.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle StyleMerged
		{
			get
			{
				// The merged style is built once and cached. Later changes to Style or to the
				// layout are not picked up until a new value is assigned through the setter.
				if (this.styleMerged == null)
				{
					this.styleMerged = new GridItemStyle();
					if (this.HasStyle)
					{
						this.styleMerged.CopyFrom(this.Style);
					}
					// lo must be assigned before the first read, because it is dereferenced here.
					// Only the listed attributes are taken from the layout's frame style, and they
					// are merged after this control's own style has been copied in.
					if (lo.MergeStyles)
					{
						this.styleMerged.MergeWith(lo.FrameStyle, "background;font;color;cursor;text-align;vertical-align;white-space;text-overflow");
					}					
				}

				return this.styleMerged;
				
			}

			set 
			{
				this.styleMerged = value;
			}
		}


		/// <summary>
		/// ButtonConnectorColor property returns/sets a value indicating the color of the line connecting the button with column's cell.
		/// <seealso cref="ButtonConnectorColor">ButtonConnectorColor Property</seealso>
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(typeof(System.Drawing.Color),""), LocalizedDescription("LD_SpecialBoxBase_P_ButtonConnectorColor")]
		public System.Drawing.Color ButtonConnectorColor
		{
			get
			{
				object connectingLineColor = this.ViewState["ButtonConnectorColor"];
				if( connectingLineColor != null ) 
					return (System.Drawing.Color)connectingLineColor;
				// An unset value reads as Color.Empty, matching the DefaultValue attribute.
				return System.Drawing.Color.Empty; 
			}

			set
			{
				this.ViewState["ButtonConnectorColor"] = value;
			}

		}


		/// <summary>
		/// ButtonConnectorStyle property returns/sets a value indicating the style of the line connecting the button with column's cell.
		/// <seealso cref="ButtonConnectorStyle">ButtonConnectorStyle Property</seealso>
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet), LocalizedDescription("LD_SpecialBoxBase_P_ButtonConnectorStyle")]
		public System.Web.UI.WebControls.BorderStyle ButtonConnectorStyle
		{
			get
			{
				object connectingLineStyle = this.ViewState["ButtonConnectorStyle"];
				if( connectingLineStyle != null ) 
					return (System.Web.UI.WebControls.BorderStyle)connectingLineStyle;
				return BorderStyle.NotSet; 
			}

			set
			{
				this.ViewState["ButtonConnectorStyle"] = value;
			}

		}

		
		#region SpecialBoxBase Methods

		/// <summary>
		/// Boolean value indicating whether the component has any Style assigned to it
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasStyle
		{
			get
			{
				return (this.style != null);
			}
		}


		/// <summary>
		/// <P>Resets all properties to default values.</P>
		/// </summary>
		public override void Reset() 
		{
			// Dropping the style makes HasStyle false, so the next SaveViewState writes no style
			// state.
			this.style = null;		
				
			base.Reset();
		}

		/// <summary>
		/// <P>Copies property settings into the current object from an SpecialBoxBase object.</P>
		/// </summary>
		/// <param name="passin">SpecialBoxBase to copy</param>
		/// <returns>The object that is going to receive the copy.</returns>
		/// <example><code>gridObject.Activation.CopyFrom( templateTable.Activation ) ;</code></example>
		/// <example><code>gridObject.Behaviors.Activations.CopyFrom( myGrid.Behaviors.Activations ) ;</code></example>

		public virtual SpecialBoxBase CopyFrom( SpecialBoxBase passin )
		{
			// guard against copying from yourself
			if ( object.ReferenceEquals( passin, this ) )
			{
				return this ;
			}

			// Existing style settings are cleared first so that values absent from passin do not
			// survive the copy. If passin has no style, this object keeps an empty style object
			// rather than none.
			if (this.HasStyle)
				this.Style.Reset();

			// passin must not be null; only copying from itself is guarded above.
			if (passin.HasStyle)
				this.Style.CopyFrom(passin.Style);
		

			this.ButtonConnectorColor = passin.ButtonConnectorColor ;
			this.ButtonConnectorStyle = passin.ButtonConnectorStyle ;

			return this;
		}


		/// <summary>
		/// Loads the view state (persisted across page requests) of this instance. For internal use.
		/// </summary>
		/// <param name="savedState">An array of values to restore.</param>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override void LoadViewState(object savedState)
		{
			object[] myState = null ;

			if ( savedState == null )
				return;

			myState = (object[])savedState ;
			// The array must have the same layout SaveViewState produces: slot 0 holds the base
			// state and slot 1 the style state, and either may be null.
			if (myState.Length != 2)
			{
				throw new ArgumentException("Invalid ViewState");
			}
			if ( myState[0] != null)
				base.LoadViewState(myState[0]);

			if ( myState[1] != null )
			{
				((IStateManager)this.Style).LoadViewState( myState[1] );
			}
		}

		/// <summary>
		/// Saves the view state (persisted across page requests) of this instance. For internal use.
		/// </summary>
		/// <returns>An stateobject suitable for persistence.</returns>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override object SaveViewState()
		{
			object baseState = null;

			baseState = base.SaveViewState();

			// write in the states of our style objects...
			object styleState = null;
			
			// Note we need to follow the pattern of looking at the private variable
			// because the Style property will artificially create the object if
			// it's not already created which we don't want to do...
			if (this.HasStyle)
			{
				styleState = ((IStateManager)this.Style).SaveViewState();
			}
						
			// If we have a real underlying baseState, then create a new array
			// to hold the baseState as well as all of our states...
			if (baseState != null || styleState != null)
			{
				// Returning null when both parts are empty lets LoadViewState skip restoring
				// entirely.
				object[] savedState = new object[2];

				savedState[0] = baseState;
				savedState[1] = styleState;
				
				return savedState;
			}
		
			return null;
		}

		#endregion
	}
}
