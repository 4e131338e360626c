// Stand-in for Infragistics.WebUI.Shared (the maker's assembly, not in this repository): the small interfaces and enums
// that the grid names, written from their callers.
using System;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// An object whose settings can be backed up, and later kept or restored (used by the designers' undo).
	/// </summary>
	public interface ISupportRollback
	{
		/// <summary>
		/// Takes a copy of the current settings.
		/// </summary>
		void CreateBackup();

		/// <summary>
		/// Keeps the changes made since <see cref="CreateBackup"/>.
		/// </summary>
		void Commit();

		/// <summary>
		/// Returns to the settings copied by <see cref="CreateBackup"/>.
		/// </summary>
		void Rollback();
	}

	/// <summary>
	/// A control on the page that can serve as the editor of a grid column (named by the column's EditorControlID).
	/// </summary>
	public interface IProvidesEmbeddableEditor
	{
		/// <summary>
		/// True if the control can edit values of the given type.
		/// </summary>
		bool CanEditType(Type type);

		/// <summary>
		/// True if the control can turn values of the given type into display text.
		/// </summary>
		bool CanRenderType(Type type);

		/// <summary>
		/// The client-side id of the editor.
		/// </summary>
		string EditorClientID { get; }

		/// <summary>
		/// The display text of a value, as the editor would show it.
		/// </summary>
		string RenderValue(object value);
	}

	/// <summary>
	/// The mouse cursor shown over an element (<see cref="Style.Cursor"/>).
	/// </summary>
	public enum Cursors
	{
		/// <summary>Not set: no cursor is rendered.</summary>
		NotSet = 0,
		/// <summary>The browser's default arrow.</summary>
		Default = 1,
		/// <summary>The browser chooses from the context.</summary>
		Auto = 2,
		/// <summary>The hand (link) cursor.</summary>
		Hand = 3,
		/// <summary>The move cursor.</summary>
		Move = 4,
		/// <summary>The crosshair.</summary>
		Crosshair = 5,
		/// <summary>The text (I-beam) cursor.</summary>
		Text = 6,
		/// <summary>The busy cursor.</summary>
		Wait = 7,
		/// <summary>The help cursor.</summary>
		Help = 8
	}

	/// <summary>
	/// Editing options of the maker's web editors; the grid only names it in a using alias (src/Grid.jscript/Src/igtbl.cs).
	/// </summary>
	public enum WebEditOption
	{
	}
}
