/*
 * View model for the layout dialog. It lists the six frame layout names and keeps the chosen name
 * as SelectedLayout, raising a change notification whenever that is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TorriMex.Studio.Program.FrameSets;
using com.torrimex.util;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Program.FrameSets
{
    public class FrameslayoutDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Built lazily on the first read of FramesLayoutTypes and kept from then on.
        /// </summary>
        List<String> _framesLayoutTypes;
        /// <summary>
        /// Holds one of the name strings, or null while nothing is chosen, as after the
        /// parameterless constructor.
        /// </summary>
        object _selectedLayout;

        /// <summary>
        /// Parameterless constructor 
        /// </summary>
        public FrameslayoutDialogViewModel()
        {
        }

        /// <summary>
        ///  Constructor with selected Layout parameter
        /// </summary>
        public FrameslayoutDialogViewModel(UInt16 selectedLayout)
        {
            // Turns the numeric layout into its enum name and picks the matching list entry. If
            // the number is not a defined member, GetName returns null, Find matches nothing, and
            // the selection stays null.
            SelectedLayout =
                this.FramesLayoutTypes.ToList().Find(x => x.Equals(Enum.GetName(typeof(FrameLayoutTypes), selectedLayout)));
        }

        /// <summary>
        /// Gets the collection of all Layout objects.
        /// </summary>
        public ObservableCollection<string> FramesLayoutTypes
        {
            get
            {
                // The list is built once, and its order fixes the order in which the dialog shows
                // the layouts.
                if (_framesLayoutTypes == null)
                {
                    _framesLayoutTypes = new List<string>();
                    _framesLayoutTypes.Add(Enum.GetName(typeof(FrameLayoutTypes), FrameLayoutTypes.HorizSplitCenter));
                    _framesLayoutTypes.Add(Enum.GetName(typeof(FrameLayoutTypes), FrameLayoutTypes.HorizSplitLeft));
                    _framesLayoutTypes.Add(Enum.GetName(typeof(FrameLayoutTypes), FrameLayoutTypes.HorizSplitRight));
                    _framesLayoutTypes.Add(Enum.GetName(typeof(FrameLayoutTypes), FrameLayoutTypes.VerticalSplitCenter));
                    _framesLayoutTypes.Add(Enum.GetName(typeof(FrameLayoutTypes), FrameLayoutTypes.VerticalSplitLeft));
                    _framesLayoutTypes.Add(Enum.GetName(typeof(FrameLayoutTypes), FrameLayoutTypes.VerticalSplitRight));
                }

                // Each read returns a new ObservableCollection copied from the cache. Changes to
                // the returned collection are not kept, and every read yields a different
                // instance.
                return new ObservableCollection<string>(_framesLayoutTypes);
            }
        }

        public object SelectedLayout
        {
            get 
            {
                return _selectedLayout;
            }
            set
            {
                _selectedLayout = value;
                // The notification is raised after the field is stored, so handlers read the new
                // value.
                OnPropertyChanged("SelectedLayout");
            }
         }
    }
}
