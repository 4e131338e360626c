using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>	
	/// ActivationObject defines the look and behavior associated with the <see cref="Activation">Activation</see> property.
	/// <seealso cref="Activation">Activation Property</seealso>
	/// <seealso cref="ActivationObject.AllowActivation">AllowActivation Property</seealso>
	/// <seealso cref="ActivationObject.BorderColor">BorderColor Property</seealso>
	/// <seealso cref="ActivationObject.BorderWidth">BorderWidth Property</seealso>
	/// <seealso cref="ActivationObject.BorderStyle">BorderStyle Property</seealso>
	/// <seealso cref="ActivationObject.BorderDetails">BorderDetails Property</seealso>
	/// <seealso cref="ActiveColumn">ActiveColumn Property</seealso>
	/// <seealso cref="ActiveRow">ActiveRow Property</seealso>
	/// <seealso cref="ActiveRowScrollRegion">ActiveRowScrollRegion Property</seealso>
	/// <seealso cref="ActiveCell">ActiveCell Property</seealso>
	/// </summary>
	public class ActivationObject : WebComponentBase
	{
        
		private Color borderColor;
		private Unit borderWidth;
		private BorderDetails borderDetails  = null;


		#region Properties

		/// <summary>
		/// Indicates whether putting an item into activate mode is allowed or not
		/// <seealso cref="AllowActivation">AllowActivation Property</seealso>
		/// </summary>
		[LocalizedDescription("LD_ActivationObject_P_AllowActivation")]
		[NotifyParentProperty(true), DefaultValue(true)]
		public bool AllowActivation
		{
			get
			{
				object active = this.ViewState["AllowActivation"];
				return (( active == null ) || (bool)active);
			}
			set
			{
				this.ViewState["AllowActivation"] = value;
			}
		}

		/// <summary>
		/// Gets or sets a values indicating the border style for activated items on the Web Grid. 
		/// <seealso cref="BorderStyle">BorderStyle Property</seealso>
		/// </summary>
		[DefaultValue(BorderStyle.Solid)]
		[NotifyParentProperty(true), LocalizedDescription("LD_ActivationObject_P_BorderStyle")]
		public BorderStyle BorderStyle
		{
			get
			{
				object borderStyle = this.ViewState["BorderStyle"];
				if( borderStyle != null ) 
					return (BorderStyle)borderStyle;
				return BorderStyle.Solid; 
			}

			set 
			{
				this.ViewState["BorderStyle"] = value;
			}

		}

		/// <summary>
		/// Sets or gets the Color used to draw the border around the activated cell.
		/// <seealso cref="BorderColor">BorderColor Property</seealso>
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(typeof(Color),"Black"), LocalizedDescription("LD_ActivationObject_P_BorderColor")]
		public Color BorderColor
		{
			get
			{
				object borderColor = this.ViewState["BorderColor"];
				if( borderColor != null ) 
					return (Color)borderColor;
				return Color.Black; 
			}

			set 
			{
				this.ViewState["BorderColor"] = value;
			}


		}

		/// <summary>
		/// Sets or gets the width of the border around the activated cell.
		/// <seealso cref="BorderWidth">BorderWidth Property</seealso>
		/// </summary>
		[DefaultValue(typeof(Unit), "1px"), LocalizedDescription("LD_ActivationObject_P_BorderWidth")]
		[NotifyParentProperty(true)]
		public Unit BorderWidth
		{
			get
			{
				object borderWidth = this.ViewState["BorderWidth"];
				if( borderWidth != null ) 
					return (Unit)borderWidth;
				return new Unit("1px");
			}

			set
			{
				this.ViewState["BorderWidth"] = value;
			}

		}
			

		
		/// <summary>
		/// Allows more granular control over the look of individual borders. You can set or reset the different border properties at the grid level, band level and object level.
		/// <seealso cref="BorderDetails">BorderDetails Property</seealso>
		/// </summary>
		[LocalizedDescription("LD_ActivationObject_P_BorderDetails"), PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true) ]
		public BorderDetails BorderDetails
		{
			get
			{
				if (this.borderDetails == null)
				{

					this.borderDetails = new BorderDetails() ;
					
					if (this.IsTrackingViewState)
						((IStateManager)this.borderDetails).TrackViewState();
				}

				return this.borderDetails;
			}

			set 
			{
				this.borderDetails = value;
			}



		}

		/// <summary>
		/// Boolean value indicating whether the component has any BorderDetails assigned to it
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasBorderDetails
		{
			get
			{
				return (this.borderDetails != null);
			}
		}


		#endregion

		#region Object Methods

		/// <summary>
		/// Retrieves the string representation of this object.
		/// </summary>
		/// <returns>String</returns>
		public override string ToString() 
		{
			return "";
		}

		/// <summary>
		/// Reset to factory settings.
		/// </summary>	
		public override void Reset()
		{
			// call base class Reset to remove any custom styles
			base.Reset();

			this.AllowActivation = true;
			this.BorderStyle = BorderStyle.Solid;
			this.BorderColor = Color.Black;
			this.BorderWidth = new Unit("1px");
		}

		/// <summary>
		/// <P>Copies property settings into the current object from an ActivationObject object.</P>
		/// </summary>
		/// <param name="passin">ActivationObject to copy</param>
		/// <returns>The object that is going to receive the copy.</returns>
		/// <example><code>gridObject.Activation.CopyFrom( templateTable.Activation ) ;</code></example>
		/// <example><code>gridObject.Behaviors.Activations.CopyFrom( myGrid.Behaviors.Activations ) ;</code></example>

		public ActivationObject CopyFrom( ActivationObject passin )
		{
			// guard against copying from yourself
			if ( object.ReferenceEquals( passin, this ) )
			{
				return this ;
			}

			this.AllowActivation	= passin.AllowActivation;

			this.BorderStyle		= passin.BorderStyle;
			this.BorderColor		= passin.BorderColor;
			this.BorderWidth		= passin.BorderWidth;
			
			return this;
		}

		///<summary>
		/// Returns a clone of this object
		///</summary>
		/// <seealso cref="Infragistics.WebUI.UltraWebGrid.UltraGridLayout"/>
		public ActivationObject Clone()
		{
			ActivationObject newObject = new ActivationObject() ;
			newObject.CopyFrom( this ) ;
			return newObject;
		}


		/// <summary>
		/// Begins tracking property changes to this instance. For internal use.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override void TrackViewState() 
		{
			base.TrackViewState();

			if (this.HasBorderDetails)
				((IStateManager)this.BorderDetails).TrackViewState();
	
		}

		/// <summary>
		/// Loads the view state (persisted across page requests) of this instance. For internal use.
		/// </summary>
		/// <param name="savedState">An array of values to restore.</param>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override void LoadViewState(object savedState)
		{
			object[] myState = null ;
			object myBaseState = null;

			if( savedState != null )
			{
				myState = (object[])savedState ;
				if (myState.Length != 2)
				{
					throw new ArgumentException("Invalid ViewState");
				}

				myBaseState = myState[0];
			}

			base.LoadViewState(myBaseState);

			if ( myState != null )
			{
				if ( myState[1] != null )
				{
					((IStateManager)this.BorderDetails).LoadViewState( myState[1] );
				}
				
			}

		}

		/// <summary>
		/// Saves the view state (persisted across page requests) of this instance. For internal use.
		/// </summary>
		/// <returns>An stateobject suitable for persistence.</returns>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override object SaveViewState()
		{
			object[] savedState = null;

			object baseState = null;
			object borderDetailsState = null;
			
	
			baseState = base.SaveViewState();

			if ( this.HasBorderDetails )
				borderDetailsState = ((IStateManager)this.BorderDetails).SaveViewState();
			
			
			if ( ( baseState != null ) ||
				 ( borderDetailsState != null ) )
			{
				savedState = new object[2];
				
				savedState[0]	= baseState ;
				savedState[1]	= borderDetailsState;
			}
		
			return savedState;
		}
		
		#endregion

	} // ActivationObject class
}
