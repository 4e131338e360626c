// Stand-in for ig_WebGrid_dl.js, the down-level grid's file of the maker's client script library for UltraWebGrid
// (not in this repository).
// It defines the functions that the down-level grid's links call. Each posts with ASP.NET's __doPostBack: commands that
// UltraWebGrid.RaisePostBackEvent reads (Toggle:, SelectRow:, Edit:, Update:, CellButtonClick:), and for changes that
// have no command (cell values, added and deleted rows) StateChanges in the grid's hidden field, which LoadPostData reads.

var igtbl_changes = {};

// The UniqueID that __doPostBack needs, from the grid's name gn (its id with $ : _ turned into x): the string of the
// GridProps array or of a postback link on the page that gives gn; else gn itself.
function igtbl_uniqueId(gn)
{
	var p = window["igtbl_" + gn + "_GridProps"] || [], a = document.links, m, i;
	for (i = 0; i < p.length; i++)
		if (typeof p[i] == "string" && p[i].replace(/[$:_]/g, "x") == gn)
			return p[i];
	for (i = 0; i < a.length; i++)
		if ((m = /doPostBack\('([^']+)'/.exec(a[i].getAttribute("href"))) && m[1].replace(/[$:_]/g, "x") == gn)
			return m[1];
	return gn;
}

function igtbl_doPostBack(uniqueId, arg)
{
	__doPostBack(uniqueId, arg);
}

function igtbl_post(gn, arg)
{
	igtbl_doPostBack(igtbl_uniqueId(gn), arg);
}

// Appends a StateChange to the grid's hidden field, in the form LoadPostData reads (values percent-encoded twice,
// a literal + as %2b-, an empty value as %01).
function igtbl_recordChange(gn, type, level, value)
{
	igtbl_changes[gn] = (igtbl_changes[gn] || "") + "<StateChange Type=\"" + type + "\"" +
		(level != null ? " Level=\"" + level + "\"" : "") +
		(value != null ? " Value=\"" + escape(value === "" ? "\x01" : value).replace(/\+/g, "%2b-") + "\"" : "") + "></StateChange>";
	document.getElementsByName(gn)[0].value = escape("<DisplayLayout><StateChanges>" + igtbl_changes[gn] + "</StateChanges></DisplayLayout>");
}

function igtbl_initGrid(gn)
{
	return { Id: gn, UniqueID: igtbl_uniqueId(gn), recordChange: function(type, obj, value) { igtbl_recordChange(gn, type, obj == null ? null : obj.Level, value); } };
}

function igtbl_expandRow(gn, level, command)
{
	igtbl_post(gn, command || "Toggle:" + level);
}

function igtbl_collapseRow(gn, level, command)
{
	igtbl_post(gn, command || "Toggle:" + level);
}

function igtbl_selectRow(gn, level)
{
	igtbl_post(gn, "SelectRow:" + level);
}

function igtbl_editRow(gn, level)
{
	igtbl_post(gn, "Edit:" + level);
}

// The edit inputs <gn>Cell<level>_<cellIndex> become ChangedCells (level without its leading _).
function igtbl_updateRow(gn, level, visibleColumns)
{
	var f = document.forms[0].elements, prefix = gn + "Cell" + level + "_";
	for (var i = 0; i < f.length; i++)
		if (f[i].name && f[i].name.indexOf(prefix) == 0 && /^\d+$/.test(f[i].name.substr(prefix.length)))
			igtbl_recordChange(gn, "ChangedCells", level.substr(1) + "_" + f[i].name.substr(prefix.length), f[i].type == "checkbox" ? String(f[i].checked) : f[i].value);
	igtbl_post(gn, "Update:" + level);
}

function igtbl_deleteRow(gn, level)
{
	igtbl_recordChange(gn, "DeletedRows", level.substr(1));
	igtbl_post(gn, "");
}

// level: the new row's level (parent path + _<index>).
function igtbl_addNew(gn, level)
{
	igtbl_recordChange(gn, "AddedRows", level.substr(1));
	igtbl_post(gn, "");
}

function igtbl_btnClick(gn, cellId)
{
	igtbl_post(gn, "CellButtonClick:" + cellId);
}
