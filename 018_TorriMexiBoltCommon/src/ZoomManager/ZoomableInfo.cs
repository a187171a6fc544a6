/*
 * Describes, as WPF dependency properties, what a zoom action should open and how. That covers an
 * expression path, a zoom type, component, group and label names, pick-list filters and file
 * selection details. As a DependencyObject, each value can be set from XAML or supplied by data
 * binding. Every registration passes null as its default metadata value.
 */
using System.Windows;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.ZoomManager
{
  public class ZoomableInfo: DependencyObject 
  {
    /// <summary>
    /// The registered name must match the ExpressionPropertyPath wrapper, because XAML and bindings
    /// find the property by that name.
    /// </summary>
    public static readonly DependencyProperty ExpressionPropertyPathProperty =
      DependencyProperty.Register("ExpressionPropertyPath", typeof(string), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    /// <summary>
    /// Keep each wrapper limited to GetValue and SetValue. WPF bindings and XAML set values through
    /// the DependencyProperty directly, so any extra logic placed in a wrapper would be skipped.
    /// </summary>
    public string ExpressionPropertyPath
    {
      get { return (string)GetValue(ExpressionPropertyPathProperty); }
      set { SetValue(ExpressionPropertyPathProperty, value); }
    }


    public static readonly DependencyProperty ZoomTypeProperty =
      DependencyProperty.Register("ZoomType", typeof(ZoomType), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public ZoomType ZoomType
    {
      get { return (ZoomType)GetValue(ZoomTypeProperty); }
      set { SetValue(ZoomTypeProperty, value); }
    }

    public static readonly DependencyProperty ComponentNameProperty =
      DependencyProperty.Register("ComponentName", typeof(string), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public string ComponentName
    {
      get { return (string)GetValue(ComponentNameProperty); }
      set { SetValue(ComponentNameProperty, value); }
    }

    public static readonly DependencyProperty GroupNameProperty =
      DependencyProperty.Register("GroupName", typeof(string), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public string GroupName
    {
      get { return (string)GetValue(GroupNameProperty); }
      set { SetValue(GroupNameProperty, value); }
    }

    /// <summary>
    /// "LableName" is spelled the same way in the registration string and in the wrapper; the two
    /// must stay identical for binding by name to work.
    /// </summary>
    public static readonly DependencyProperty LableNameProperty =
      DependencyProperty.Register("LableName", typeof(string), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public string LableName
    {
      get { return (string)GetValue(LableNameProperty); }
      set { SetValue(LableNameProperty, value); }
    }

    /// <summary>
    /// Filters defaults to null, so code reading it must handle the case where no filter object has
    /// been assigned.
    /// </summary>
    public static readonly DependencyProperty FiltersProperty =
      DependencyProperty.Register("Filters", typeof(PickListFilterExt), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public PickListFilterExt Filters
    {
      get { return (PickListFilterExt)GetValue(FiltersProperty); }
      set { SetValue(FiltersProperty, value); }
    }
    /// <summary>
    /// FilesFilter, BasePath and Filename are independent strings with null defaults; this class
    /// never combines them, so any joining of a base path and file name happens in the code that
    /// reads them.
    /// </summary>
    public static readonly DependencyProperty FilesFilterProperty =
      DependencyProperty.Register("FilesFilter", typeof(string), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public string FilesFilter
    {
      get { return (string)GetValue(FilesFilterProperty); }
      set { SetValue(FilesFilterProperty, value); }
    }

    public static readonly DependencyProperty BasePathProperty =
      DependencyProperty.Register("BasePath", typeof(string), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public string BasePath
    {
      get { return (string)GetValue(BasePathProperty); }
      set { SetValue(BasePathProperty, value); }
    }

    public static readonly DependencyProperty FilenameProperty =
      DependencyProperty.Register("Filename", typeof(string), typeof(ZoomableInfo),
      new UIPropertyMetadata(null));
    public string Filename
    {
      get { return (string)GetValue(FilenameProperty); }
      set { SetValue(FilenameProperty, value); }
    }

  }
}
