namespace com.torrimex.controls
{
   /// <summary>
   /// A table whose rows are not limited to a fixed number of items: they fill the whole height.
   /// </summary>
   public class TableControlUnlimitedItems : TableControl
   {
      public TableControlUnlimitedItems()
      {
         PaintDidvidersInEnd = true;
      }
   }
}
