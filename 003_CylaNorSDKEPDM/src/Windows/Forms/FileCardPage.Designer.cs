namespace CylaNor.SDK.EPDM.Windows.Forms {
  partial class FileCardPage {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.lblVariablesToUpdate = new System.Windows.Forms.Label();
      this.dgvVariableMappings = new System.Windows.Forms.DataGridView();
      this.btnAddVariable = new System.Windows.Forms.Button();
      this.btnRemoveVariable = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dgvVariableMappings)).BeginInit();
      this.SuspendLayout();
      // 
      // lblVariablesToUpdate
      // 
      this.lblVariablesToUpdate.AutoSize = true;
      this.lblVariablesToUpdate.Location = new System.Drawing.Point(3, 8);
      this.lblVariablesToUpdate.Name = "lblVariablesToUpdate";
      this.lblVariablesToUpdate.Size = new System.Drawing.Size(210, 13);
      this.lblVariablesToUpdate.TabIndex = 0;
      this.lblVariablesToUpdate.Text = "Variables to update in the output file\'s card:";
      // 
      // dgvVariableMappings
      // 
      this.dgvVariableMappings.AllowUserToAddRows = false;
      this.dgvVariableMappings.AllowUserToDeleteRows = false;
      this.dgvVariableMappings.AllowUserToResizeColumns = false;
      this.dgvVariableMappings.AllowUserToResizeRows = false;
      this.dgvVariableMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dgvVariableMappings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dgvVariableMappings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvVariableMappings.Location = new System.Drawing.Point(6, 30);
      this.dgvVariableMappings.MultiSelect = false;
      this.dgvVariableMappings.Name = "dgvVariableMappings";
      this.dgvVariableMappings.RowHeadersVisible = false;
      this.dgvVariableMappings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvVariableMappings.Size = new System.Drawing.Size(541, 276);
      this.dgvVariableMappings.TabIndex = 1;
      this.dgvVariableMappings.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvVariableMappings_RowValidating);
      // 
      // btnAddVariable
      // 
      this.btnAddVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnAddVariable.Location = new System.Drawing.Point(3, 312);
      this.btnAddVariable.Name = "btnAddVariable";
      this.btnAddVariable.Size = new System.Drawing.Size(237, 30);
      this.btnAddVariable.TabIndex = 2;
      this.btnAddVariable.Text = "Add Variable";
      this.btnAddVariable.UseVisualStyleBackColor = true;
      this.btnAddVariable.Click += new System.EventHandler(this.btnAddVariableMapping_Click);
      // 
      // btnRemoveVariable
      // 
      this.btnRemoveVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnRemoveVariable.Location = new System.Drawing.Point(310, 312);
      this.btnRemoveVariable.Name = "btnRemoveVariable";
      this.btnRemoveVariable.Size = new System.Drawing.Size(237, 30);
      this.btnRemoveVariable.TabIndex = 3;
      this.btnRemoveVariable.Text = "Remove Variable";
      this.btnRemoveVariable.UseVisualStyleBackColor = true;
      this.btnRemoveVariable.Click += new System.EventHandler(this.btnRemoveVariableMapping_Click);
      // 
      // FileCardPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnRemoveVariable);
      this.Controls.Add(this.btnAddVariable);
      this.Controls.Add(this.dgvVariableMappings);
      this.Controls.Add(this.lblVariablesToUpdate);
      this.Name = "FileCardPage";
      this.Size = new System.Drawing.Size(550, 345);
      ((System.ComponentModel.ISupportInitialize)(this.dgvVariableMappings)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblVariablesToUpdate;
    private System.Windows.Forms.DataGridView dgvVariableMappings;
    private System.Windows.Forms.Button btnAddVariable;
    private System.Windows.Forms.Button btnRemoveVariable;
  }
}
