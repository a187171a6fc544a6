/*
 * Draws a full device frame from picture boxes: four corners, top and bottom strips each split
 * into two stretched pieces around a centred middle image, and stretched left and right side
 * borders. SetImageDefinitions loads every image and sizes the strips and sides from them.
 * OnLayout anchors the corners to the control's edges, centres the top and bottom middle images
 * through one shared routine, and fills each side between its corners. The two strip groups are
 * built on first use, after InitializeComponent has created the boxes.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
	public class MobileFrame : UserControl
	{
		private HorizontalBorderControls topBorderControl;
		private HorizontalBorderControls bottomBorderControl;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private PictureBox TopBorder1;
		private PictureBox LeftBorder;
		private PictureBox RightBorder;
		private PictureBox TopLeftCorner;
		private PictureBox TopRightCorner;
		private PictureBox BottomRightCorner;
		private PictureBox BottomLeftCorner;
		private PictureBox TopBorder2;
		private PictureBox TopMiddleBorder;
		private PictureBox BottomMiddleBorder;
		private PictureBox BottomBorder2;
		private PictureBox BottomBorder1;
		private PictureBox MagicFormImage;

		public MobileFrame()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// Zeroes the starting positions and matches both top pieces to the top middle image's
			// height; OnLayout later moves RightBorder to the right edge.
			SuspendLayout();
			TopBorder1.Top = TopLeftCorner.Top = TopRightCorner.Top = 0;
			TopBorder1.Left = RightBorder.Left = BottomLeftCorner.Left = 0;
			TopBorder2.Height = TopBorder1.Height = TopMiddleBorder.Height;
			ResumeLayout();
		}

		private HorizontalBorderControls TopBorderControl
		{
			get
			{
				if (topBorderControl == null)
				{
					topBorderControl = new HorizontalBorderControls
						{
							Left = TopBorder1,
							Middle = TopMiddleBorder,
							Right = TopBorder2
						};
				}
				return topBorderControl;
			}
		}

		private HorizontalBorderControls BottomBorderControl
		{
			get
			{
				if (bottomBorderControl == null)
				{
					bottomBorderControl = new HorizontalBorderControls
						{
							Left = BottomBorder1,
							Middle = BottomMiddleBorder,
							Right = BottomBorder2
						};
				}
				return bottomBorderControl;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			TopRightCorner.Left = Width - TopRightCorner.Width;
			BottomRightCorner.Left = Width - BottomRightCorner.Width;
			// Both strips are centred with the top corners' widths, so the bottom strip lines up
			// only when the bottom corners are as wide as the top ones.
			SetUpHorizontalBorder(TopBorderControl);
			SetUpHorizontalBorder(BottomBorderControl);
			// Example: Height 369 with 60-pixel corners puts LeftBorder at 60 with height 249 and
			// the bottom-left corner at 309.
			LeftBorder.Top = TopLeftCorner.Height;
			LeftBorder.Height = Height - TopLeftCorner.Height - BottomLeftCorner.Height;
			BottomLeftCorner.Top = Height - BottomLeftCorner.Height;
			// The top strip stays at 0 from the constructor, while all three bottom pieces follow
			// the bottom-left corner's top edge.
			BottomBorderControl.Left.Top = BottomBorderControl.Middle.Top = BottomBorderControl.Right.Top = BottomLeftCorner.Top;
			RightBorder.Top = TopRightCorner.Height;
			RightBorder.Height = Height - TopRightCorner.Height - BottomRightCorner.Height;
			BottomRightCorner.Top = Height - BottomRightCorner.Height;
			RightBorder.Left = Width - RightBorder.Width;
		}

		/// <summary>
		/// Example: Width 369, 50-pixel corners, middle 74 gives lineWidth 269, Middle.Left
		/// 50+195/2=147, left width 97, Right.Left 221, right width 98; the right piece ends at
		/// 319, where the right corner begins.
		/// </summary>
		private void SetUpHorizontalBorder(HorizontalBorderControls borderControl)
		{
			int lineWidth = Width - TopLeftCorner.Width - TopRightCorner.Width;
			borderControl.Left.Left = TopLeftCorner.Width;
			borderControl.Middle.Left = borderControl.Left.Left + (lineWidth - borderControl.Middle.Width) / 2;
			borderControl.Left.Width = borderControl.Middle.Left - borderControl.Left.Left;
			borderControl.Right.Left = borderControl.Middle.Left + borderControl.Middle.Width;
			borderControl.Right.Width = lineWidth - borderControl.Right.Left + TopLeftCorner.Width;
		}

		/// <summary>
		/// LeftBorderImage must not be null. Both sides take its width, so the right border image
		/// is assumed to be as wide as the left one.
		/// </summary>
		internal void SetImageDefinitions(FrameImageDefinitions imageDefinitions)
		{
			TopLeftCorner.Image = imageDefinitions.TopLeftCornerImage;
			TopRightCorner.Image = imageDefinitions.TopRightCornerImage;
			BottomLeftCorner.Image = imageDefinitions.BottomLeftCornerImage;
			BottomRightCorner.Image = imageDefinitions.BottomRightCornerImage;
			TopMiddleBorder.Image = imageDefinitions.TopMiddleBorderImage;
			TopBorder1.BackgroundImage = TopBorder2.BackgroundImage = imageDefinitions.TopBorderImage;
			BottomBorder1.BackgroundImage = BottomBorder2.BackgroundImage = imageDefinitions.BottomBorderImage;
			BottomMiddleBorder.Image = imageDefinitions.BottomMiddleBorderImage;
			LeftBorder.BackgroundImage = imageDefinitions.LeftBorderImage;
			RightBorder.BackgroundImage = imageDefinitions.RightBorderImage;
			LeftBorder.Width = RightBorder.Width = LeftBorder.BackgroundImage.Width;
			// The middle boxes are AutoSize, so their heights already follow the images just
			// assigned, and the stretched pieces copy them.
			TopBorder1.Height = TopBorder2.Height = TopMiddleBorder.Height;
			BottomBorder1.Height = BottomBorder2.Height = BottomMiddleBorder.Height;
			// Collapses MagicFormImage to an empty rectangle at the origin.
			MagicFormImage.Bounds = new Rectangle();
		}

		#region Component Designer generated code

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TopBorder1 = new System.Windows.Forms.PictureBox();
			this.LeftBorder = new System.Windows.Forms.PictureBox();
			this.RightBorder = new System.Windows.Forms.PictureBox();
			this.TopLeftCorner = new System.Windows.Forms.PictureBox();
			this.TopRightCorner = new System.Windows.Forms.PictureBox();
			this.BottomRightCorner = new System.Windows.Forms.PictureBox();
			this.BottomLeftCorner = new System.Windows.Forms.PictureBox();
			this.TopBorder2 = new System.Windows.Forms.PictureBox();
			this.TopMiddleBorder = new System.Windows.Forms.PictureBox();
			this.BottomMiddleBorder = new System.Windows.Forms.PictureBox();
			this.BottomBorder2 = new System.Windows.Forms.PictureBox();
			this.BottomBorder1 = new System.Windows.Forms.PictureBox();
			this.MagicFormImage = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.TopBorder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftBorder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightBorder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopLeftCorner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRightCorner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRightCorner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomLeftCorner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopBorder2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopMiddleBorder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomMiddleBorder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomBorder2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomBorder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MagicFormImage)).BeginInit();
			this.SuspendLayout();
			// 
			// TopBorder1
			// 
			this.TopBorder1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.TopBorder1.Location = new System.Drawing.Point(48, 0);
			this.TopBorder1.Name = "TopBorder1";
			this.TopBorder1.Size = new System.Drawing.Size(96, 64);
			this.TopBorder1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.TopBorder1.TabIndex = 0;
			this.TopBorder1.TabStop = false;
			// 
			// LeftBorder
			// 
			this.LeftBorder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.LeftBorder.Location = new System.Drawing.Point(0, 24);
			this.LeftBorder.Name = "LeftBorder";
			this.LeftBorder.Size = new System.Drawing.Size(20, 288);
			this.LeftBorder.TabIndex = 2;
			this.LeftBorder.TabStop = false;
			// 
			// RightBorder
			// 
			this.RightBorder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.RightBorder.Location = new System.Drawing.Point(336, 56);
			this.RightBorder.Name = "RightBorder";
			this.RightBorder.Size = new System.Drawing.Size(24, 248);
			this.RightBorder.TabIndex = 3;
			this.RightBorder.TabStop = false;
			// 
			// TopLeftCorner
			// 
			this.TopLeftCorner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.TopLeftCorner.Location = new System.Drawing.Point(0, 0);
			this.TopLeftCorner.Name = "TopLeftCorner";
			this.TopLeftCorner.Size = new System.Drawing.Size(50, 60);
			this.TopLeftCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.TopLeftCorner.TabIndex = 5;
			this.TopLeftCorner.TabStop = false;
			// 
			// TopRightCorner
			// 
			this.TopRightCorner.Location = new System.Drawing.Point(312, 0);
			this.TopRightCorner.Name = "TopRightCorner";
			this.TopRightCorner.Size = new System.Drawing.Size(50, 60);
			this.TopRightCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.TopRightCorner.TabIndex = 6;
			this.TopRightCorner.TabStop = false;
			// 
			// BottomRightCorner
			// 
			this.BottomRightCorner.Location = new System.Drawing.Point(304, 304);
			this.BottomRightCorner.Name = "BottomRightCorner";
			this.BottomRightCorner.Size = new System.Drawing.Size(50, 60);
			this.BottomRightCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.BottomRightCorner.TabIndex = 7;
			this.BottomRightCorner.TabStop = false;
			// 
			// BottomLeftCorner
			// 
			this.BottomLeftCorner.Location = new System.Drawing.Point(-8, 312);
			this.BottomLeftCorner.Name = "BottomLeftCorner";
			this.BottomLeftCorner.Size = new System.Drawing.Size(50, 60);
			this.BottomLeftCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.BottomLeftCorner.TabIndex = 8;
			this.BottomLeftCorner.TabStop = false;
			// 
			// TopBorder2
			// 
			this.TopBorder2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.TopBorder2.Location = new System.Drawing.Point(216, 0);
			this.TopBorder2.Name = "TopBorder2";
			this.TopBorder2.Size = new System.Drawing.Size(96, 64);
			this.TopBorder2.TabIndex = 9;
			this.TopBorder2.TabStop = false;
			// 
			// TopMiddleBorder
			// 
			this.TopMiddleBorder.Location = new System.Drawing.Point(144, 0);
			this.TopMiddleBorder.Name = "TopMiddleBorder";
			this.TopMiddleBorder.Size = new System.Drawing.Size(74, 60);
			this.TopMiddleBorder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.TopMiddleBorder.TabIndex = 10;
			this.TopMiddleBorder.TabStop = false;
			// 
			// BottomMiddleBorder
			// 
			this.BottomMiddleBorder.Location = new System.Drawing.Point(140, 304);
			this.BottomMiddleBorder.Name = "BottomMiddleBorder";
			this.BottomMiddleBorder.Size = new System.Drawing.Size(56, 60);
			this.BottomMiddleBorder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.BottomMiddleBorder.TabIndex = 13;
			this.BottomMiddleBorder.TabStop = false;
			// 
			// BottomBorder2
			// 
			this.BottomBorder2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.BottomBorder2.Location = new System.Drawing.Point(200, 304);
			this.BottomBorder2.Name = "BottomBorder2";
			this.BottomBorder2.Size = new System.Drawing.Size(96, 64);
			this.BottomBorder2.TabIndex = 12;
			this.BottomBorder2.TabStop = false;
			// 
			// BottomBorder1
			// 
			this.BottomBorder1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.BottomBorder1.Location = new System.Drawing.Point(32, 304);
			this.BottomBorder1.Name = "BottomBorder1";
			this.BottomBorder1.Size = new System.Drawing.Size(96, 64);
			this.BottomBorder1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.BottomBorder1.TabIndex = 11;
			this.BottomBorder1.TabStop = false;
			// 
			// MagicFormImage
			// 
			this.MagicFormImage.BackColor = System.Drawing.Color.Lime;
			this.MagicFormImage.Location = new System.Drawing.Point(32, 64);
			this.MagicFormImage.Name = "MagicFormImage";
			this.MagicFormImage.Size = new System.Drawing.Size(304, 240);
			this.MagicFormImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.MagicFormImage.TabIndex = 14;
			this.MagicFormImage.TabStop = false;
			// 
			// MobileFrame
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.MagicFormImage);
			this.Controls.Add(this.BottomMiddleBorder);
			this.Controls.Add(this.BottomBorder2);
			this.Controls.Add(this.BottomBorder1);
			this.Controls.Add(this.TopMiddleBorder);
			this.Controls.Add(this.TopBorder2);
			this.Controls.Add(this.BottomLeftCorner);
			this.Controls.Add(this.BottomRightCorner);
			this.Controls.Add(this.TopRightCorner);
			this.Controls.Add(this.TopLeftCorner);
			this.Controls.Add(this.RightBorder);
			this.Controls.Add(this.LeftBorder);
			this.Controls.Add(this.TopBorder1);
			this.Name = "MobileFrame";
			this.Size = new System.Drawing.Size(369, 369);
			((System.ComponentModel.ISupportInitialize)(this.TopBorder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftBorder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightBorder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopLeftCorner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRightCorner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRightCorner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomLeftCorner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopBorder2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopMiddleBorder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomMiddleBorder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomBorder2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomBorder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MagicFormImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
