using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   public class TableColumn : Component
   {
   }
}
