/*
 * Draws a horizontal frame strip from five picture boxes: a corner image at each end, a centred
 * middle image, and two stretched border pieces that fill the gaps on either side of it.
 * SetImageDefinitions loads the images, sets the bar's height from the border image and forces a
 * layout. OnLayout then pins the right corner to the right edge and hands the three inner pieces
 * to SetUpHorizontalBorder, which centres the middle image and stretches the two border pieces to
 * meet it.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
	public class HorizontalBar : UserControl
	{
		private HorizontalBorderControls m_TopBorderControl;

		/// <summary>
		/// Built on first use from the picture boxes, so it must not be read before
		/// InitializeComponent has created them.
		/// </summary>
		private HorizontalBorderControls TopBorderControl
		{
			get
			{
				if (m_TopBorderControl == null)
				{
					m_TopBorderControl = new HorizontalBorderControls
						{
							Left = MiddleBorder1,
							Middle = Middle,
							Right = MiddleBorder2
						};
				}
				return m_TopBorderControl;
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private PictureBox LeftCorner;
		private PictureBox MiddleBorder1;
		private PictureBox Middle;
		private PictureBox MiddleBorder2;
		private PictureBox RightCorner;

		public HorizontalBar()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The corner and middle boxes are AutoSize, so their widths follow their images.
		/// BorderImage must not be null, because its height is read here. Setting the height chain
		/// runs right to left, so the first border piece, the bar and the second piece all take the
		/// border image's height.
		/// </summary>
		public void SetImageDefinitions(HorizontalBarImageDefinitions imageDefinitions)
		{
			SuspendLayout();
			LeftCorner.Image = imageDefinitions.LeftCornerImage;
			RightCorner.Image = imageDefinitions.RightCornerImage;
			Middle.Image = imageDefinitions.MiddleBorderImage;
			MiddleBorder1.BackgroundImage = MiddleBorder2.BackgroundImage = imageDefinitions.BorderImage;
			MiddleBorder2.Height = Height = MiddleBorder1.Height = MiddleBorder1.BackgroundImage.Height;
			ResumeLayout(true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.RightCorner = new System.Windows.Forms.PictureBox();
			this.MiddleBorder2 = new System.Windows.Forms.PictureBox();
			this.Middle = new System.Windows.Forms.PictureBox();
			this.MiddleBorder1 = new System.Windows.Forms.PictureBox();
			this.LeftCorner = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.RightCorner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Middle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftCorner)).BeginInit();
			this.SuspendLayout();
			// 
			// RightCorner
			// 
			this.RightCorner.BackColor = System.Drawing.Color.Black;
			this.RightCorner.Location = new System.Drawing.Point(256, 0);
			this.RightCorner.Name = "RightCorner";
			this.RightCorner.Size = new System.Drawing.Size(42, 20);
			this.RightCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.RightCorner.TabIndex = 4;
			this.RightCorner.TabStop = false;
			// 
			// MiddleBorder2
			// 
			this.MiddleBorder2.BackColor = System.Drawing.Color.Black;
			this.MiddleBorder2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MiddleBorder2.Location = new System.Drawing.Point(192, 0);
			this.MiddleBorder2.Name = "MiddleBorder2";
			this.MiddleBorder2.Size = new System.Drawing.Size(64, 97);
			this.MiddleBorder2.TabIndex = 3;
			this.MiddleBorder2.TabStop = false;
			// 
			// Middle
			// 
			this.Middle.BackColor = System.Drawing.Color.Black;
			this.Middle.Location = new System.Drawing.Point(128, 0);
			this.Middle.Name = "Middle";
			this.Middle.Size = new System.Drawing.Size(64, 97);
			this.Middle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.Middle.TabIndex = 2;
			this.Middle.TabStop = false;
			// 
			// MiddleBorder1
			// 
			this.MiddleBorder1.BackColor = System.Drawing.Color.Black;
			this.MiddleBorder1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MiddleBorder1.Location = new System.Drawing.Point(64, 0);
			this.MiddleBorder1.Name = "MiddleBorder1";
			this.MiddleBorder1.Size = new System.Drawing.Size(64, 97);
			this.MiddleBorder1.TabIndex = 1;
			this.MiddleBorder1.TabStop = false;
			// 
			// LeftCorner
			// 
			this.LeftCorner.BackColor = System.Drawing.Color.Black;
			this.LeftCorner.Location = new System.Drawing.Point(0, 0);
			this.LeftCorner.Name = "LeftCorner";
			this.LeftCorner.Size = new System.Drawing.Size(49, 20);
			this.LeftCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.LeftCorner.TabIndex = 0;
			this.LeftCorner.TabStop = false;
			// 
			// HorizontalBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.Controls.Add(this.RightCorner);
			this.Controls.Add(this.MiddleBorder2);
			this.Controls.Add(this.Middle);
			this.Controls.Add(this.MiddleBorder1);
			this.Controls.Add(this.LeftCorner);
			this.Name = "HorizontalBar";
			this.Size = new System.Drawing.Size(334, 97);
			((System.ComponentModel.ISupportInitialize)(this.RightCorner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Middle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftCorner)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// Keeps the right corner flush with the right edge whenever the width changes.
			RightCorner.Left = Width - RightCorner.Width;
			SetUpHorizontalBorder(TopBorderControl);
		}

		/// <summary>
		/// Example: Width 300, corners 49 and 42, middle 64 gives lineWidth 209, Middle.Left
		/// 49+145/2=121, Left.Width 72, Right.Left 185, Right.Width 73; the odd pixel goes to the
		/// right piece, which ends at 258, where the right corner begins.
		/// </summary>
		private void SetUpHorizontalBorder(HorizontalBorderControls borderControl)
		{
			int lineWidth = Width - LeftCorner.Width - RightCorner.Width;
			borderControl.Left.Left = LeftCorner.Width;
			borderControl.Middle.Left = borderControl.Left.Left + (lineWidth - borderControl.Middle.Width)/2;
			borderControl.Left.Width = borderControl.Middle.Left - borderControl.Left.Left;
			borderControl.Right.Left = borderControl.Middle.Left + borderControl.Middle.Width;
			borderControl.Right.Width = lineWidth - borderControl.Right.Left + LeftCorner.Width;
		}
	}
}
