namespace Infragistics.WebUI.UltraWebGrid
{
	public partial class ValidatorsCollectionEditor
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - creates and lays out the form's controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.availvalslabel = new System.Windows.Forms.Label();
			this.addedvalslabel = new System.Windows.Forms.Label();
			this.AvailValsList = new System.Windows.Forms.ListBox();
			this.AddedValsList = new System.Windows.Forms.ListBox();
			this.addone = new System.Windows.Forms.Button();
			this.addall = new System.Windows.Forms.Button();
			this.removeone = new System.Windows.Forms.Button();
			this.removeall = new System.Windows.Forms.Button();
			this.MoveUpButton = new System.Windows.Forms.Button();
			this.MoveDownButton = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.apply = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(440, 16);
			this.label1.Text = "Choose the validators of the page that check this column's cells.";
			// 
			// availvalslabel
			// 
			this.availvalslabel.Location = new System.Drawing.Point(8, 32);
			this.availvalslabel.Name = "availvalslabel";
			this.availvalslabel.Size = new System.Drawing.Size(160, 16);
			this.availvalslabel.Text = "Available validators:";
			// 
			// addedvalslabel
			// 
			this.addedvalslabel.Location = new System.Drawing.Point(232, 32);
			this.addedvalslabel.Name = "addedvalslabel";
			this.addedvalslabel.Size = new System.Drawing.Size(160, 16);
			this.addedvalslabel.Text = "Column validators:";
			// 
			// AvailValsList
			// 
			this.AvailValsList.Location = new System.Drawing.Point(8, 52);
			this.AvailValsList.Name = "AvailValsList";
			this.AvailValsList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.AvailValsList.Size = new System.Drawing.Size(176, 160);
			this.AvailValsList.SelectedIndexChanged += new System.EventHandler(this.AvailValsList_SelectedIndexChanged);
			// 
			// AddedValsList
			// 
			this.AddedValsList.Location = new System.Drawing.Point(232, 52);
			this.AddedValsList.Name = "AddedValsList";
			this.AddedValsList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.AddedValsList.Size = new System.Drawing.Size(176, 160);
			this.AddedValsList.SelectedIndexChanged += new System.EventHandler(this.AddedValsList_SelectedIndexChanged);
			// 
			// addone
			// 
			this.addone.Enabled = false;
			this.addone.Location = new System.Drawing.Point(192, 60);
			this.addone.Name = "addone";
			this.addone.Size = new System.Drawing.Size(32, 24);
			this.addone.Text = ">";
			this.addone.Click += new System.EventHandler(this.addone_Click);
			// 
			// addall
			// 
			this.addall.Enabled = false;
			this.addall.Location = new System.Drawing.Point(192, 92);
			this.addall.Name = "addall";
			this.addall.Size = new System.Drawing.Size(32, 24);
			this.addall.Text = ">>";
			this.addall.Click += new System.EventHandler(this.addall_Click);
			// 
			// removeone
			// 
			this.removeone.Enabled = false;
			this.removeone.Location = new System.Drawing.Point(192, 140);
			this.removeone.Name = "removeone";
			this.removeone.Size = new System.Drawing.Size(32, 24);
			this.removeone.Text = "<";
			this.removeone.Click += new System.EventHandler(this.removeone_Click);
			// 
			// removeall
			// 
			this.removeall.Enabled = false;
			this.removeall.Location = new System.Drawing.Point(192, 172);
			this.removeall.Name = "removeall";
			this.removeall.Size = new System.Drawing.Size(32, 24);
			this.removeall.Text = "<<";
			this.removeall.Click += new System.EventHandler(this.removeall_Click);
			// 
			// MoveUpButton
			// 
			this.MoveUpButton.Enabled = false;
			this.MoveUpButton.Location = new System.Drawing.Point(416, 92);
			this.MoveUpButton.Name = "MoveUpButton";
			this.MoveUpButton.Size = new System.Drawing.Size(32, 24);
			this.MoveUpButton.Text = "Up";
			this.MoveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
			// 
			// MoveDownButton
			// 
			this.MoveDownButton.Enabled = false;
			this.MoveDownButton.Location = new System.Drawing.Point(416, 124);
			this.MoveDownButton.Name = "MoveDownButton";
			this.MoveDownButton.Size = new System.Drawing.Size(32, 24);
			this.MoveDownButton.Text = "Dn";
			this.MoveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(208, 228);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(75, 24);
			this.ok.Text = "OK";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(291, 228);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(75, 24);
			this.cancel.Text = "Cancel";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// apply
			// 
			this.apply.Enabled = false;
			this.apply.Location = new System.Drawing.Point(374, 228);
			this.apply.Name = "apply";
			this.apply.Size = new System.Drawing.Size(75, 24);
			this.apply.Text = "Apply";
			this.apply.Click += new System.EventHandler(this.apply_Click);
			// 
			// ValidatorsCollectionEditor
			// 
			this.AcceptButton = this.ok;
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(458, 262);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label1, this.availvalslabel, this.addedvalslabel, this.AvailValsList, this.AddedValsList,
				this.addone, this.addall, this.removeone, this.removeall, this.MoveUpButton, this.MoveDownButton,
				this.ok, this.cancel, this.apply});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ValidatorsCollectionEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Validators";
			this.Load += new System.EventHandler(this.ValidatorsCollectionEditor_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
