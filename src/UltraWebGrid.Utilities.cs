namespace Infragistics.WebUI.UltraWebGrid {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Xml;
    using System.Xml.Schema;
    using System.Text;
    using System.IO;
    using System.ComponentModel.Design.Serialization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.WebUI.Shared;
    using Infragistics.WebUI.UltraWebGrid;
    using Infragistics.WebUI.UltraWebGrid.UltraCalc;

    using Infragistics.WebUI.UltraWebGrid.Design;
    
    using Infragistics.WebUI.Design;
	using Infragistics.WebUI.CalcEngine;

    /// <summary>
    ///    <para>Summary description for UltraWebGrid.</para>
    /// </summary>
	public partial class UltraWebGrid : 
		BaseDataList,
		IPostBackDataHandler,
		IPostBackEventHandler,
		IUltraLicensedComponent,
		INamingContainer,
		IGetClientSideEvents,
		IPlugInConsumer,
		IProvideDesignTimeHtml,
		ICanEditNavBar,
        Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization,
		IUltraCalcParticipant,
		IResolveStyles
    {
		#region UIUtils.CreateDataKeyArray
		object[] CreateDataKeyArray(UltraGridBand band, object[] o)
		{
			if (o != null && band != null && band.DataKeyField != null && band.DataKeyField.Length > 0)
			{
				// break up the DataKeyField entries
				string[] keys = band.DataKeyField.Split(new Char [] {','});

				// trim whitespace around field names
				for (int ia = 0; ia < keys.Length; ia++) {
					keys[ia] = keys[ia].Trim();
				}

				// if number of keys doesn't match the length of the row
				//	then abort -- missing bands in the hierarchy will/can
				//	offset this and the keys will not match
				if (keys.Length != o.Length) {
					return o;
				}

				object[] target = new object[o.Length];
				for (int i = 0; i < keys.Length; i++)
				{
					string type = band.Columns.FromKey(keys[i]).DataType;
					switch( type )
					{
						case "System.DateTime":
							try
							{
								target[i] = DateTime.Parse((string)o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Int16":
							try
							{
								target[i] = Convert.ToInt16(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.UInt16":
							try
							{
								target[i] = Convert.ToUInt16(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Int32":
							try
							{
								target[i] = Convert.ToInt32(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.UInt32":
							try
							{
								target[i] = Convert.ToUInt32(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Int64":
							try
							{
								target[i] = Convert.ToInt64(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.UInt64":
							try
							{
								target[i] = Convert.ToUInt64(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Single":
							try
							{
								target[i] = Convert.ToSingle(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Decimal":
							try
							{
								target[i] = Convert.ToDecimal(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Double":
							try
							{
								target[i] = Convert.ToDouble(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.SByte":
							try
							{
								target[i] = Convert.ToSByte(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Byte":
							try
							{
								target[i] = Convert.ToByte(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						default:
						case "System.String":
							target[i] = o[i];
							break;
						case "System.Guid":
							try
							{
								target[i] = new Guid((string)o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Boolean":
							try
							{
								target[i] = Convert.ToBoolean(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
						case "System.Char":
							try
							{
								target[i] = Convert.ToChar(o[i]);
							}
							catch
							{
								target[i] = o[i];
							}							
							break;
					}
				}
				return target;
			}
			return o;
		}
		#endregion //CreateDataKeyArray

		#region UIUtils.ExtractRowPath
		private string[] ExtractRowPath(string rowValue) 
		{
			string s = rowValue;
			string[] splitID = s.Split( (char)0x05 );

			string[] targetArray;
			if (splitID.Length > 1)
			{
				targetArray = splitID[1].Split('_');
				if (lo.Pager.AllowPaging && lo.EnableInternalRowsManagement && !lo.Pager.AllowCustomPaging && lo.Pager.CurrentPageIndex > 1)
				{
					targetArray[0] = ((int.Parse(targetArray[0])) + (lo.Pager.CurrentPageIndex - 1) * lo.Pager.PageSize).ToString();
				}
			}
			else 
			{
				targetArray = SplitName( splitID[0], lo.Name, new char[] {'_'} );
				// there wasn't a level attributes as a part of that id, it will
				//have the band number as the first elements so we must trim it off
				//'cause we don't care about it
				if (targetArray.Length < 3)
					return null;

				string[] temp = new string[targetArray.Length - 2];
				for (int i = 0, iLen = temp.Length; i < iLen; i++)
					temp[i] = targetArray[i + 2];

				targetArray = temp;
			}
			return targetArray;

		}
		#endregion //ExtractRowPath

		#region UIUtils.ValidateResolveParentRowPosition
		private bool ValidateResolveParentRowPosition(string[] rp1, string[] rp2)
		{
			if (rp2.Length != rp1.Length) return false;
			
			for (int i = 0; i < rp2.Length - 1; i++)
			{
				if (rp2[i] != rp1[i]) return false;
			}
			return true;
		}
		#endregion //ValidateResolveParentRowPosition

		#region UIUtils.ResolveRowPath
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraGridRow ResolveRowPath(string[] rp, bool fParent) {
			rowPath = rp;

			// validating pending insertions/deletions
			for (int i = 0; i < addedRowsLevels.Count; i += 2)
				if ((string)addedRowsLevels[i] == string.Join("_", rowPath))
					return (UltraGridRow)addedRowsLevels[i + 1];

			for (int i = 0; i < deletedRowsLevels.Count; i++)
				if (ValidateResolveParentRowPosition(rowPath, (string[])deletedRowsLevels[i]))
				{
					int r1 = int.Parse(rowPath[rowPath.Length - 1]);
					int r2 = int.Parse(((string[])deletedRowsLevels[i])[((string[])deletedRowsLevels[i]).Length - 1]);
					if (r1 >= r2 && r1 > 0)
						rowPath[rowPath.Length - 1] = (r1 - 1).ToString();
				}
			// END validating pending insertions/deletions

			int stackLevel = rowPath.Length;
			if (lo.Rows.Count == 0 && stackLevel > 1) return null;

			int bandPath = int.Parse(rowPath[0]);
			UltraGridRow bt = null;
			if (stackLevel > 1 || !fParent) {
				bt = lo.Rows[bandPath];
			}

			// traverse the rows
			for (int i = 1, iLen = stackLevel - (fParent?1:0); i < iLen; i++) {
				if (bt == null) break;
				bt = bt.Rows[int.Parse(rowPath[i])];
			}

			return bt;
		}
		#endregion //ResolveRowPath

		#region UIUtils.ResoveRowPath override
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraGridRow ResolveRowPath(string rowID, string levelAttribute, bool fParent) {

			if (levelAttribute != null) {
				rowID = rowID + (char)0x05 + levelAttribute;
			}
			
			// extract the row path from the id
			return ResolveRowPath(ExtractRowPath(rowID), fParent);
		}
		#endregion //ResoveRowPath override

		#region UIUtils.SortPendingDeletions
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public XmlNode SortPendingDeletions(XmlNode varAr)
		{
			if (varAr != null && varAr.Name.Equals("DeletedRows"))
			{
				XmlNodeList newDeletedRows = varAr.ChildNodes;
				bool	HasChanged;
				do
				{
					HasChanged = false;
					for (int j = 0, jLen = newDeletedRows.Count - 1; j < jLen; j++)
					{
						string[] a = ExtractRowPath(newDeletedRows[j].Name + 
							(newDeletedRows[j].Attributes["level"] != null ? (char)0x05 + newDeletedRows[j].Attributes["level"].Value : string.Empty));
						string[] b = ExtractRowPath(newDeletedRows[j + 1].Name + 
							(newDeletedRows[j + 1].Attributes["level"] != null ? (char)0x05 + newDeletedRows[j + 1].Attributes["level"].Value : string.Empty));

						if (a.Length < b.Length)
						{
							HasChanged = true;
							System.Xml.XmlNode removedChild = varAr.RemoveChild(newDeletedRows[j]);
							varAr.InsertAfter(removedChild, newDeletedRows[j]);

						}
						else if (a.Length == b.Length)
						{
							for (int i = 0; i < a.Length; i++)
							{
								if (int.Parse(a[i]) < int.Parse(b[i]))
								{
									HasChanged = true;
									System.Xml.XmlNode removedChild = varAr.RemoveChild(newDeletedRows[j]);
									varAr.InsertAfter(removedChild, newDeletedRows[j]);
									break;
								}
								else if (int.Parse(a[i]) > int.Parse(b[i]))
									break;
							}
						}
					}
				} while (HasChanged && newDeletedRows.Count > 1);
			}
			else
				varAr = null;
			return varAr;
		}
		#endregion //SortPendingDeletions

		#region UIUtils.ApplyPendingDeletion
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ApplyPendingDeletion(UltraGridRow row)
		{
			DataChanged dcOldState = row.DataChanged;
			row.DataChanged = DataChanged.Deleted;
			
			bool bCancel = false;
			//	Call the DeleteRow event first, then the batch event
			//	unless the first one canceled the deletion
			bCancel = OnDeleteRow(row, -1);
			if (!bCancel)
				bCancel = OnDeleteRowBatch(row, -1);
			
			if (!bCancel)			
			{
				if (lo.ActiveRow == row)
					lo.ActiveRow = null;

				if (lo.ActiveCell != null && lo.ActiveCell.Row == row)
					lo.ActiveCell = null;

				if (lo.SelectedRows.Contains(row))
					lo.SelectedRows.Remove(row);

				row.ParentCollection.Remove(row);
			}
			else
				row.DataChanged = dcOldState;
			
			return !bCancel;
		}
		#endregion //ApplyPendingDeletion

		#region UIUtils.ApplyPendingInsertion
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraGridRow ApplyPendingInsertion(UltraGridRow row, bool insOverride, int insIndex)
		{
			RowsCollection rows;

			bool fNotInClientCascade = false;;
			if (row == null)
				// if there is no parent row the the child row is a row in the
				//	highest level band
				rows = lo.Rows;
			else if (lo.Pager.AllowPaging)
			{
				fNotInClientCascade = (row.Band.Index == 0 && rowPath != null && rowPath.Length == 1 &&
					((lo.EnableInternalRowsManagement && row.Index > (lo.Pager.CurrentPageIndex * lo.Pager.PageSize) - 1) ||
					!lo.EnableInternalRowsManagement && row.Index > (lo.Pager.PageSize - 1) ));
				if (fNotInClientCascade)
					rows = lo.Rows;
				else
				{
					row.Expanded = true;
					rows = row.Rows;
				}
			}
			else
			{
				row.Expanded = true;
				rows = row.Rows;
			}

			UltraGridRow wgtNew = new UltraGridRow(lo.IsTrackingViewState);
			wgtNew.setParentCollection(rows);

			// set the child band of the new row's rows
			try
			{
				if (rows.Band.Index < lo.Bands.Count - 1)
					wgtNew.Rows.Band = lo.Bands[(int)rows.Band.Index + 1];
			}
			catch (NullReferenceException)
			{
				throw new System.InvalidOperationException(string.Format(SR.GetString("LE_InsertIntoNullBand"), SR.GetString("Band"), lo.Bands.Count));
			}
			for (int c = 0,cLen = rows.Band.Columns.Count; c < cLen; c++)
			{
				UltraGridCell cell = new UltraGridCell();
				wgtNew.Cells.Add(cell);
				cell.Value = cell.Column.DefaultValue;
				cell.DataChanged = true;
			}
			wgtNew.DataChanged = DataChanged.Added;

			if (fNotInClientCascade && row != null || insOverride)
				rows.Insert(insIndex == -1 ? row.Index : insIndex, wgtNew);
			else
				rows.Add(wgtNew, true, false);

			bool bCancel = false;
			int selIndex = wgtNew.Index;
			//	Call the AddRow event first, then the batch event
			//	unless the first one canceled the insertion
			bCancel = OnAddRow(wgtNew);
			if (!bCancel)
				bCancel = OnAddRowBatch(wgtNew);

			// canceled so undo
			if (bCancel)
			{
				rows.Remove(wgtNew);
				wgtNew = null;
				return null;
			}
			else
			{
				if (rows[selIndex] != wgtNew)
				{
					addedRowsLevels.Clear();
					wgtNew = rows[selIndex];
				}
				return wgtNew;
			}
		}

		private UltraGridRow ApplyPendingInsertion(UltraGridRow row)
        {
			try
			{
				return this.ApplyPendingInsertion(row, false, -1);
			}
			catch (System.InvalidOperationException)
			{
				return null;
			}
		}
		#endregion //ApplyPendingInsertion
		
		#region RaisePostDataChangedEvents
		// LoadPostData must be overwritten to handle updated data
		/// <summary>
		/// This method must be overwritten to handle the updated data and process the results. This routine raises this actual <code>XXXChanged</code> events. Please see the documentation of <code>IPostBackDataHandler</code> for more details.
		/// </summary>
		public virtual void RaisePostDataChangedEvent()
		{
			ProcessChanges(this.lo.StateChanges, true);

			if (this.oldSelRows.Count != this.lo.SelectedRows.Count)
				this.selRowsChanged = true;
			if (this.oldSelCells.Count != this.lo.SelectedCells.Count)
				this.selCellsChanged = true;
			if (this.oldSelCols.Count != this.lo.SelectedColumns.Count)
				this.selColsChanged = true;

			if (this.selColsChanged && OnSelectedColumnsChange(this.lo.SelectedColumns))
			{
				this.lo.SelectedColumns.Clear();
				foreach(UltraGridColumn ug in this.oldSelCols)

					ug.Selected = true;
			}
			if (this.selCellsChanged && OnSelectedCellsChange(this.lo.SelectedCells))
			{
				this.lo.SelectedCells.Clear();
				foreach(UltraGridCell ug in this.oldSelCells)
					ug.Selected = true;
			}
			if (this.selRowsChanged && OnSelectedRowsChange(this.lo.SelectedRows))
			{
				this.lo.SelectedRows.Clear();
				foreach(UltraGridRow ug in this.oldSelRows)
					ug.Selected = true;
			}
			if (this.gridUpdated)
				OnUpdateGrid(this);

		}
		#endregion RaisePostDataChangedEvents
		
		internal bool IsDesign
		{
			get
			{
				if ((this.Site != null && this.Site.DesignMode) 
					|| (this.Page != null &&  this.Page.Site != null && this.Page.Site.DesignMode))
					return true;
				return false;
			}
		}

		#region Export (IUltraGridExporter)

		/// <summary>
		/// Exports row data using the specified exporter.
		/// </summary>
		/// <param name="exporter">Object that implements IUltraGridExporter and performs the export operation.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void Export( IUltraGridExporter exporter )
		{
			if ( exporter == null )
				throw new ArgumentNullException( "exporter" );

			ReadyFooterFormulas( );

			exporter.BeginExport( this.DisplayLayout, this.Rows );
			bool result = !this.Rows.InternalTraverseRowsHelper( exporter );
			exporter.EndExport( result );
		}
		#endregion // Export (IUltraGridExporter)

		#region StyleResolver

		[EditorBrowsable(EditorBrowsableState.Never)]
		GridItemStyle IResolveStyles.Resolve( UltraGridCell cell )
		{
			return this.resolver.Resolve( cell );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		GridItemStyle IResolveStyles.Resolve( UltraGridColumn column )
		{
			return this.resolver.Resolve( column );
		}

		/// <summary>
		/// Set the context for retrieval of style properies. StyleContext.Data means, the property
		/// will be retrieved from the cell if it's set otherwise from row, otherwise from column.
		/// StyleContext.Layout means the property will be retrieved from the band level first and 
		/// if not set then retrieved from grid level.
		/// </summary>
		StyleContext IResolveStyles.Context
		{

			get
			{
				if ( null != this.resolver )
					return this.resolver.Context;

				return StyleContext.Default;
			}

			set
			{
				if ( null != this.resolver )
					this.resolver.Context = value;
			}
		}

		#endregion // StyleResolver

		#region Calc Functionality

		internal void OnCalcReferenceDirtied( object sender, UltraCalcReferenceEventArgs e )
		{
			Infragistics.WebUI.CalcEngine.IUltraCalcReference calcRef = e.Reference;
			
			// If it's RefUnAnchored then look at the unwrapped reference.
			// 
			if ( calcRef is RefUnAnchored )
				calcRef = ( (RefBase)(RefUnAnchored)calcRef ).WrappedReference;
			
			// Only references that belong to this grid are affected.
			//
			if ( calcRef is UltraWebGridRefBase
				&& this == ( (UltraWebGridRefBase)calcRef ).Grid )
			{
				if ( calcRef is FormulaRefBase )
				{
					FormulaRefBase formula = (FormulaRefBase)calcRef;
					formula.valueDirtyCounter++;
				}
				else if ( calcRef is FormulaTargetRefBase )
				{
					FormulaTargetRefBase firu = (FormulaTargetRefBase)calcRef;

					FormulaRefBase containingFormula = firu.ContainingFormulaRef;
					if ( null != containingFormula )
						firu.verifiedValueDirtyCounter = containingFormula.valueDirtyCounter - 1;
				}
			}
		}

		/// <summary>
		/// Readies the footer formulas. They are not readied when the grid is rendered,
		/// so this takes care of scenarios where the grid is exported.
		/// </summary>
		private void ReadyFooterFormulas( )
		{
			for ( int i = 0, bandCount = this.Bands.Count; i < bandCount; i++ )
			{
				ColumnsCollection cols = this.Bands[ i ].Columns;
				for ( int j = 0, count = cols.Count; j < count; j++ )
				{
					UltraGridColumn col = cols[ j ];
					if ( col.HasFooter )
					{
						ColumnFooter footer = col.Footer;
						bool hasFormula = footer.HasActiveFormula;
					}
				}
			}
		}

		internal void RegisterWithCalcManager( )
		{
			if ( this.lastCalcManagerGridRegisteredTo != this.calcManager )
			{
				this.UnRegisterFromCalcManager( );

				try
				{
					if ( null != this.calcManager )
					{
						this.calcManager.CalcEngineDirtyValue += new UltraCalcReferenceEventHandler( this.OnCalcReferenceDirtied );
						this.calcManager.AddParticipant( this );

						IUltraCalcReference calcRef = ((IUltraCalcParticipant)this).RootReference;
						if ( null != calcRef )
							this.calcManager.AddReference( calcRef );
					}

					if ( null != this.DisplayLayout )
						this.DisplayLayout.RehookWithCalcManager( this.lastCalcManagerGridRegisteredTo );	
				}
				finally
				{
					this.lastCalcManagerGridRegisteredTo = this.calcManager;
				}
			}
		}

		internal void UnRegisterFromCalcManager( )
		{
			if ( null != this.lastCalcManagerGridRegisteredTo )
			{
				IUltraCalcReference calcRef = ((IUltraCalcParticipant)this).RootReference;

				try
				{
					this.calcManager.CalcEngineDirtyValue -= new UltraCalcReferenceEventHandler( this.OnCalcReferenceDirtied );

					if ( null != calcRef )
						this.lastCalcManagerGridRegisteredTo.RemoveReference( calcRef );

					this.lastCalcManagerGridRegisteredTo.RemoveParticipant( this );
				}
				finally
				{
					this.lastCalcManagerGridRegisteredTo = null;
				}
			}
		}

		private void FindCalcManagerAndRegisterWithIt( Control container )
		{
			if ( null != container )
			{
				ControlCollection controls = container.Controls;
				int i = 0, count = controls.Count;
				bool found = false;

				// See if a calc manager is contained at the current control level.
				//
				for ( ; i < count && !found; i++ )
				{
					Control ctrl = controls[ i ];
					Type type = ctrl.GetType( );
					if ( type.Name.EndsWith( "UltraWebCalcManager" ) )
					{
						this.CalcManager = ctrl as IUltraCalcManager;
						found = true;
					}
				}

				if ( ! found )
				{
					container = container.Parent;
					this.FindCalcManagerAndRegisterWithIt( container );
				}
			}
		}

		private void FindCalcManagerAndRegisterWithIt( )
		{
			if ( null != this.Site && this.Site.DesignMode )
			{
				// If it's in design mode, then just look through the components contained
				// inside the form.
				//
				foreach ( IComponent comp in this.Site.Container.Components )
				{
					if ( comp.GetType( ).FullName.EndsWith( "UltraWebCalcManager" ) )
						this.CalcManager = comp as IUltraCalcManager;
				}
			}
			else
			{
				// Find the calc manager using the parent's controls collection.
				//
				FindCalcManagerAndRegisterWithIt( this.Parent );
			}
		}

		/// <summary>
		/// Retreives or sets the calculation manager object used for performing
		/// forumula calculations.
		/// </summary>
		[ Browsable( false ),
		  NotifyParentProperty( true ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IUltraCalcManager CalcManager
		{
			get
			{
				return this.calcManager;
			}

			set
			{
				if ( this.calcManager != value )
				{
					this.UnRegisterFromCalcManager( );
					this.calcManager = value;

					// When we haven't been initialized, don't RegisterWithCalcManager because the layout
					// may not be initialized yet.
					// 
					if ( ! this.Initializing )
						this.RegisterWithCalcManager( );
				}
			}
		}

		/// <summary>
		/// Returns true if the control hasn't been fully initialized yet.
		/// </summary>
		private bool Initializing
		{
			get
			{
				return ! this.bInitialized;
			}
		}

		/// <summary>
		/// Called by the calc manager to allow an object to recreate its referncing hierarchy.
		/// This method cannot be marked private becuase it is implementing an interface
		/// method which cannot be private.
		/// </summary>
		void IUltraCalcParticipant.RecreateReference( )
		{
			if ( null != this.lo && ! this.isDisposing )
				this.lo.RecreateCalcReference( );
		}

		/// <summary>
		/// Returns the root reference for this participant.
		/// This property cannot be marked private becuase it is implementing an interface
		/// property which cannot be private.
		/// </summary>
		IUltraCalcReference IUltraCalcParticipant.RootReference
		{
			get
			{
				if ( null == this.DisplayLayout )
					return null;

				return this.DisplayLayout.CalcReference;
			}
		}

		/// <summary>
		/// Returns true if the various calc settings (such as automatic calc setting, calc correlation id, etc...)
		/// on the workbook will not effect the control identified by this participant.
		/// </summary>
		bool IUltraCalcParticipant.SuppressCalcSettings
		{
			get
			{
				string name = this.GetType( ).FullName;
				if ( name.StartsWith( "Infragistics.WebUI" )
					&& name.EndsWith( "WebCombo" ) )
				{
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Called by the calc manager to determine references when the formula gets edited at design time.
		/// </summary>
		/// <param name="formulaProvider">The IFormulaProvider for which formula is being edited.</param>
		/// <returns>ReferenceNode that can be used to determine references that are used in the formula.</returns>
		ReferenceNode IUltraCalcParticipant.GetDesignerReferences( IFormulaProvider formulaProvider )
		{
			ReferenceNode result = null;
			
			if ( formulaProvider is UltraGridColumn )
				result = ((UltraGridColumn)formulaProvider).GetDesignerReferences( );
			else if ( formulaProvider is ColumnFooter )
				result = ( (ColumnFooter)formulaProvider ).GetDesignerReferences( );
			else if ( null != this.DisplayLayout && this.DisplayLayout.Bands.Count > 0 )
				result = UltraGridColumn.GetReferenceNode( this.DisplayLayout.Bands[ 0 ] );

			if ( null != result && null != this.DisplayLayout && null != this.DisplayLayout.CalcReference )
			{
				// Place the found references under the layout's calc reference.
				// 
				ReferenceNode rootNode = new ReferenceNode( );
				rootNode.Reference = this.DisplayLayout.CalcReference;
				rootNode.ChildReferences = new ReferenceNode[] { result };
				result = rootNode;
			}

			return result;
		}


		#endregion // Calc Functionality

		#region Utilities used for setting up WebUltraRichTextEditor and WebHtmlEditor
		internal UltraGridRow GetRowFromListIndex(string index)
		{
			return Rows.GetRowFromPath(index);
		}

		internal void RaiseComponentChanged()
		{
			PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(this);
			System.ComponentModel.PropertyDescriptor displayLayoutDescriptor = propertyDescriptors["DisplayLayout"];
			RaiseComponentChanged(displayLayoutDescriptor, null, null);
		}
		internal void RaiseComponentChanged(System.ComponentModel.PropertyDescriptor prop, object oldValue, object newValue)
		{
			if (this.Site == null || !this.Site.DesignMode)
				return;

            IComponentChangeService changeService = this.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            changeService.OnComponentChanged(this, prop, oldValue, newValue);
		}
		#endregion //Utilities used for setting up WebUltraRichTextEditor and WebHtmlEditor

		#region Design-time
		string IProvideDesignTimeHtml.GetDesignTimeHtml() {
			RenderDesignHTML renderer = null;
			bool bEmptyGrid = false, bEmptyTable = false, bDefaultRowsCreated = false;
			int rows = 5, cols = 3;

			if (lo.Version == null) {
				InitializeStyles();
				lo.Version = "4.00";
				RaiseComponentChanged();
			}

			UltraGridBand firstBand = Bands[0];
			
			if (Rows.Count == 0) {
				bEmptyGrid = true;

				if (lo.Pager.AllowPaging)
					rows = lo.Pager.PageSize;

				for (int i = 0; i < rows; i++) {
					UltraGridRow row = new UltraGridRow(lo.IsTrackingViewState);
					Rows.Add(row, true, true);
					row.setParentCollection(Rows);
					for (int j = 0; j < cols; j++) {
						bDefaultRowsCreated = true;
						UltraGridCell tempCell = new UltraGridCell();
						row.Cells.Add(tempCell);
						tempCell.Text = "abc";
					}
				}
			}
			else {
				// fill empty rows with empty cells to make the HTML table well-formed
				foreach (UltraGridRow tempRow in Rows) {
					tempRow.setParentCollection(Rows);
					if (tempRow.Cells.Count == 0) {
						if (Columns.Count == 0) {
							UltraGridColumn column = new UltraGridColumn();
							column.HeaderText = "Column 0";
							Columns.Add(column);
						}
						for (int j = 0; j < Columns.Count; j++) {
							UltraGridCell tempCell = new UltraGridCell();
							tempRow.Cells.Add(tempCell);
							tempCell.Text = "abc";
						}
					}
				}
			}

			//	The following code will populate a standard grid with some starter data.
			//
			if (Columns.Count == 0) {
				bEmptyTable = true;
				for (int i = 0; i < cols; i++) {
					UltraGridColumn column = new UltraGridColumn();
					column.HeaderText = "Column" + i.ToString();
					column.Width = new Unit("33%");
					Columns.Add(column);
				}
			}
			else {
				for (int i = 0; i < Columns.Count; i++) {
					Columns[i].setPrimaryCollection(Columns);
					foreach (UltraGridRow tempRow in Rows) {
						if (tempRow.Cells.Count < Columns.Count) {
							for (int j = 0; j < Columns.Count - tempRow.Cells.Count; j++) {
								UltraGridCell tempCell = new UltraGridCell();
								tempRow.Cells.Add(tempCell);
								Type cellType = Type.GetType(tempCell.Column.DataType);
								if (cellType == typeof(bool))
									tempCell.Value = false;
								else if (cellType == typeof(System.DateTime))
									tempCell.Value = System.DateTime.Now;
								else if (cellType == typeof(short) ||
									cellType == typeof(ushort) ||
									cellType == typeof(int) ||
									cellType == typeof(uint) ||
									cellType == typeof(long) ||
									cellType == typeof(ulong) ||
									cellType == typeof(decimal) ||
									cellType == typeof(sbyte) ||
									cellType == typeof(byte))
									tempCell.Value = 0;
								else if (cellType == typeof(string))
									tempCell.Value = "abc";
								else if (cellType == typeof(char))
									tempCell.Value = char.Parse("A");
								else
									tempCell.Value = "abc";
							}
						}
						else if (tempRow.Cells.Count > Columns.Count) {
							while (Columns.Count < tempRow.Cells.Count) {
								tempRow.Cells.RemoveAt(tempRow.Cells.Count - 1);
							}
						}
					}
				}
			}
			System.IO.Stream s = null;
            System.IO.StreamWriter f = null;
            System.IO.StreamReader r = null;
            HtmlTextWriter w = null;

			EnsureChildControls();

			try {
				s = new System.IO.MemoryStream();
				f = new System.IO.StreamWriter(s);
				w = new System.Web.UI.HtmlTextWriter(f);

				renderer = new RenderDesignHTML(lo);
				renderer.DesignTime = true;

				lo.FrameStyle.Width = this.Width;
				lo.FrameStyle.Height = this.Height;
				lo.Position = "absolute"; // For design time
				renderer.Render(w);
				lo.Position = null;  // For design time

				w.Flush();
				s.Flush();
			}
            catch ( NullReferenceException )
            {
				// LoadLayout routine will take care of this undefined
			}
            finally
            {
			}

			s.Seek(0, System.IO.SeekOrigin.Begin);
			r = new System.IO.StreamReader(s);

			string content = r.ReadToEnd();

			w.Close();
			s.Close();

			if (bDefaultRowsCreated)
			{
				foreach (UltraGridRow cRow in Rows)
				{
					cRow.Cells.Clear();
				}
			}
			if (bEmptyGrid)
			{
				foreach (UltraGridRow cRow in Rows)
				{
					cRow.Cells.Clear();
				}
				Rows.Clear();
			}
			if (bEmptyTable)
			{
				Columns.Clear();
			}
			
			return content;
		}
		
		#endregion //Design-time
	}
}
