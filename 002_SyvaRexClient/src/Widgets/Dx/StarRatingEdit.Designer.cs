namespace SyvaRex.Client.Widgets.Dx
{
    partial class StarRatingEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox _Star1PictureBox;
        private System.Windows.Forms.PictureBox _Star2PictureBox;
        private System.Windows.Forms.PictureBox _Star4PictureBox;
        private System.Windows.Forms.PictureBox _Star3PictureBox;
        private System.Windows.Forms.PictureBox _Star5PictureBox;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StarRatingEdit));
            this._Star1PictureBox = new System.Windows.Forms.PictureBox();
            this._Star2PictureBox = new System.Windows.Forms.PictureBox();
            this._Star4PictureBox = new System.Windows.Forms.PictureBox();
            this._Star3PictureBox = new System.Windows.Forms.PictureBox();
            this._Star5PictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._Star1PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star2PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star4PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star3PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star5PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _Star1PictureBox
            // 
            this._Star1PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._Star1PictureBox.Image = global::SyvaRex.Client.Properties.Resources.Star_Y_empty;
            this._Star1PictureBox.Location = new System.Drawing.Point(-1, -2);
            this._Star1PictureBox.Name = "_Star1PictureBox";
            this._Star1PictureBox.Size = new System.Drawing.Size(16, 16);
            this._Star1PictureBox.TabIndex = 0;
            this._Star1PictureBox.TabStop = false;
            this._Star1PictureBox.Click += new System.EventHandler(this._Star1PictureBox_Click);
            // 
            // _Star2PictureBox
            // 
            this._Star2PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._Star2PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_Star2PictureBox.Image")));
            this._Star2PictureBox.Location = new System.Drawing.Point(21, -2);
            this._Star2PictureBox.Name = "_Star2PictureBox";
            this._Star2PictureBox.Size = new System.Drawing.Size(16, 16);
            this._Star2PictureBox.TabIndex = 1;
            this._Star2PictureBox.TabStop = false;
            this._Star2PictureBox.Click += new System.EventHandler(this._Star2PictureBox_Click);
            // 
            // _Star4PictureBox
            // 
            this._Star4PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._Star4PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_Star4PictureBox.Image")));
            this._Star4PictureBox.Location = new System.Drawing.Point(65, -2);
            this._Star4PictureBox.Name = "_Star4PictureBox";
            this._Star4PictureBox.Size = new System.Drawing.Size(16, 16);
            this._Star4PictureBox.TabIndex = 3;
            this._Star4PictureBox.TabStop = false;
            this._Star4PictureBox.Click += new System.EventHandler(this._Star4PictureBox_Click);
            // 
            // _Star3PictureBox
            // 
            this._Star3PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._Star3PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_Star3PictureBox.Image")));
            this._Star3PictureBox.Location = new System.Drawing.Point(43, -2);
            this._Star3PictureBox.Name = "_Star3PictureBox";
            this._Star3PictureBox.Size = new System.Drawing.Size(16, 16);
            this._Star3PictureBox.TabIndex = 2;
            this._Star3PictureBox.TabStop = false;
            this._Star3PictureBox.Click += new System.EventHandler(this._Star3PictureBox_Click);
            // 
            // _Star5PictureBox
            // 
            this._Star5PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._Star5PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_Star5PictureBox.Image")));
            this._Star5PictureBox.Location = new System.Drawing.Point(87, -2);
            this._Star5PictureBox.Name = "_Star5PictureBox";
            this._Star5PictureBox.Size = new System.Drawing.Size(16, 16);
            this._Star5PictureBox.TabIndex = 4;
            this._Star5PictureBox.TabStop = false;
            this._Star5PictureBox.Click += new System.EventHandler(this._Star5PictureBox_Click);
            // 
            // StarRatingEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Star5PictureBox);
            this.Controls.Add(this._Star4PictureBox);
            this.Controls.Add(this._Star3PictureBox);
            this.Controls.Add(this._Star2PictureBox);
            this.Controls.Add(this._Star1PictureBox);
            this.Name = "StarRatingEdit";
            this.Size = new System.Drawing.Size(103, 17);
            ((System.ComponentModel.ISupportInitialize)(this._Star1PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star2PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star4PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star3PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Star5PictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
