using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Controls.com.torrimex.controls.MgLine
{
   public class MgLine : Control
   {
   }
}
