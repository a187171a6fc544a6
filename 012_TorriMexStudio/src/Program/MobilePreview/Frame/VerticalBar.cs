/*
 * Draws a vertical frame strip from five picture boxes: a corner image at the top and bottom, a
 * centred middle image, and two stretched border pieces that fill the gaps above and below it.
 * SetImageDefinitions loads the images, sets the bar's width from the border image and forces a
 * layout. OnLayout then pins the bottom corner to the bottom edge and hands the three inner pieces
 * to SetUpVerticalBorderControls, which centres the middle image and stretches the two border
 * pieces to meet it.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
	public class VerticalBar : UserControl
	{
		private VerticalBorderControls borderControl;

		/// <summary>
		/// Built on first use from the picture boxes, so it must not be read before
		/// InitializeComponent has created them.
		/// </summary>
		private VerticalBorderControls VerticalBorderControls
		{
			get
			{
				if (borderControl == null)
				{
					borderControl = new VerticalBorderControls
						{
							Top = MiddleBorder1,
							Middle = Middle,
							Bottom = MiddleBorder2
						};
				}
				return borderControl;
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private PictureBox TopCorner;
		private PictureBox MiddleBorder1;
		private PictureBox Middle;
		private PictureBox MiddleBorder2;
		private PictureBox BottomCorner;

		public VerticalBar()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public void SetImageDefinitions(VerticalElementImageDefinitions imageDefinitions)
		{
			SuspendLayout();
			TopCorner.Image = imageDefinitions.TopCornerImage;
			BottomCorner.Image = imageDefinitions.BottomCornerImage;
			Middle.Image = imageDefinitions.MiddleBorderImage;
			MiddleBorder1.BackgroundImage = MiddleBorder2.BackgroundImage = imageDefinitions.BorderImage;
			// BorderImage must not be null. The chain runs right to left, so both border pieces
			// and the bar take the border image's width.
			MiddleBorder2.Width = Width = MiddleBorder1.Width = MiddleBorder1.BackgroundImage.Width;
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
			this.BottomCorner = new System.Windows.Forms.PictureBox();
			this.MiddleBorder2 = new System.Windows.Forms.PictureBox();
			this.Middle = new System.Windows.Forms.PictureBox();
			this.MiddleBorder1 = new System.Windows.Forms.PictureBox();
			this.TopCorner = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.BottomCorner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Middle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopCorner)).BeginInit();
			this.SuspendLayout();
			// 
			// BottomCorner
			// 
			this.BottomCorner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.BottomCorner.Location = new System.Drawing.Point(0, 240);
			this.BottomCorner.Name = "BottomCorner";
			this.BottomCorner.Size = new System.Drawing.Size(42, 20);
			this.BottomCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.BottomCorner.TabIndex = 4;
			this.BottomCorner.TabStop = false;
			// 
			// MiddleBorder2
			// 
			this.MiddleBorder2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.MiddleBorder2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MiddleBorder2.Location = new System.Drawing.Point(0, 152);
			this.MiddleBorder2.Name = "MiddleBorder2";
			this.MiddleBorder2.Size = new System.Drawing.Size(64, 72);
			this.MiddleBorder2.TabIndex = 3;
			this.MiddleBorder2.TabStop = false;
			// 
			// Middle
			// 
			this.Middle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.Middle.Location = new System.Drawing.Point(0, 72);
			this.Middle.Name = "Middle";
			this.Middle.Size = new System.Drawing.Size(64, 97);
			this.Middle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.Middle.TabIndex = 2;
			this.Middle.TabStop = false;
			// 
			// MiddleBorder1
			// 
			this.MiddleBorder1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.MiddleBorder1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MiddleBorder1.Location = new System.Drawing.Point(0, 16);
			this.MiddleBorder1.Name = "MiddleBorder1";
			this.MiddleBorder1.Size = new System.Drawing.Size(64, 56);
			this.MiddleBorder1.TabIndex = 1;
			this.MiddleBorder1.TabStop = false;
			// 
			// TopCorner
			// 
			this.TopCorner.BackColor = System.Drawing.Color.Blue;
			this.TopCorner.Location = new System.Drawing.Point(0, 0);
			this.TopCorner.Name = "TopCorner";
			this.TopCorner.Size = new System.Drawing.Size(49, 20);
			this.TopCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.TopCorner.TabIndex = 0;
			this.TopCorner.TabStop = false;
			// 
			// VerticalBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.Controls.Add(this.BottomCorner);
			this.Controls.Add(this.MiddleBorder2);
			this.Controls.Add(this.Middle);
			this.Controls.Add(this.MiddleBorder1);
			this.Controls.Add(this.TopCorner);
			this.Name = "HorizontalElement";
			this.Size = new System.Drawing.Size(90, 280);
			((System.ComponentModel.ISupportInitialize)(this.BottomCorner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Middle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MiddleBorder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopCorner)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// Keeps the bottom corner flush with the bottom edge whenever the height changes.
			BottomCorner.Top = Height - BottomCorner.Height;
			SetUpVerticalBorderControls(VerticalBorderControls);
		}

		/// <summary>
		/// Example: Height 280, corners 20, middle 97 gives lineHeight 240, Middle.Top 20+143/2=91,
		/// Top.Height 71, Bottom.Top 188, Bottom.Height 72; the odd pixel goes to the lower piece,
		/// which ends at 260, where the bottom corner begins.
		/// </summary>
		private void SetUpVerticalBorderControls(VerticalBorderControls borderControl)
		{
			int lineHeight = Height - TopCorner.Height - BottomCorner.Height;
			borderControl.Top.Top = TopCorner.Height;
			borderControl.Middle.Top = borderControl.Top.Top + (lineHeight - borderControl.Middle.Height) / 2;
			borderControl.Top.Height = borderControl.Middle.Top - borderControl.Top.Top;
			borderControl.Bottom.Top = borderControl.Middle.Top + borderControl.Middle.Height;
			borderControl.Bottom.Height = lineHeight - borderControl.Bottom.Top + TopCorner.Height;
		}
	}

	/// <summary>
	/// Holds the three stacked pieces that SetUpVerticalBorderControls positions: the upper
	/// stretched piece, the centred middle image and the lower stretched piece.
	/// </summary>
	public class VerticalBorderControls
	{
		public Control Top { get; set; }
		public Control Middle { get; set; }
		public Control Bottom { get; set; }
	}
}
