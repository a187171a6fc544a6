/*
 * Backs a dialog that collects options for generating a web application: which programs to include
 * (none, a selected set or all), whether to create a route map or copy images, a menu, a folder
 * and a route target. The lists of menus, folders and route targets are read from the project's
 * element managers on first access and then cached. SelectedProgramsCollection is instead rebuilt
 * from the selected Isn list on every read. Setters that change the program choice raise
 * notifications for the properties derived from it, so bound views re-read the count and the list.
 * The constructor counts all web client programs once and picks the first route target as the
 * default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using TorriMex.Studio;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Menus;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication
{
    public class GenerateWebApplicationViewModel : INotifyPropertyChanged
    {
        private List<Folder> folderItems;

        private int allWebClientProgramsCount;

        private ObservableCollection<SelectedWebClientPrograms> selectedProgramsCollection;

        private bool createRouteMap;

        private List<string> menuItems;

        private ProgramType selectedProgramType;

        private List<int> selectedProgramsIsnCollection;

        private List<RouteTypeInfo> routeItems;

        public ObservableCollection<SelectedWebClientPrograms> SelectedProgramsCollection
        {
            get
            {
                // The same instance is cleared and refilled on every read, so bindings keep one
                // collection; for None or All it stays empty.
                selectedProgramsCollection.Clear();
                if (SelectedProgramType == ProgramType.Selected)
                {
                    // Walks the repository and keeps items whose Isn is in the list, so entries
                    // follow repository order. An Isn listed twice yields one entry, and an Isn
                    // with no matching program is skipped.
                    foreach (TaskHeader item in ((RepositoryBase)ProjectManager.Instance.MainComponent.GetElementManager(DllObjectType.Programs, createIfNeeded: true)).DataElementCollection.Items.Where((ITableElement x) => SelectedProgramsIsnCollection.Contains(x.Isn)))
                    {
                        Folder folder = item.GetFolder();
                        // A program without a folder shows an empty folder name.
                        string selectedWebClientProgramFolderName = string.Empty;
                        if (folder != null)
                        {
                            selectedWebClientProgramFolderName = folder.Name;
                        }
                        selectedProgramsCollection.Add(new SelectedWebClientPrograms
                        {
                            SelectedWebClientProgramName = item.Name,
                            SelectedWebClientProgramFolderName = selectedWebClientProgramFolderName
                        });
                    }
                }
                return selectedProgramsCollection;
            }
        }

        public bool IsCreateRoutingFromMenu { get; set; }

        public bool CreateRouteMap
        {
            get
            {
                return createRouteMap;
            }
            set
            {
                if (createRouteMap != value)
                {
                    createRouteMap = value;
                    OnPropertyChanged("CreateRouteMap");
                }
            }
        }

        public bool IsCopyImages { get; set; }

        public List<string> MenuItems
        {
            get
            {
                // Filled once on first read, so menus added to the project later do not appear in
                // this instance.
                if (menuItems == null)
                {
                    menuItems = new List<string>();
                    foreach (Menu item in ((MultipleElementManager)ProjectManager.Instance.MainComponent.GetElementManager(DllObjectType.Menus, createIfNeeded: true)).DataElementCollection)
                    {
                        menuItems.Add(item.Name);
                    }
                }
                return menuItems;
            }
        }

        public string SelectedMenu { get; set; }

        public ProgramType SelectedProgramType
        {
            get
            {
                return selectedProgramType;
            }
            set
            {
                if (selectedProgramType != value)
                {
                    selectedProgramType = value;
                    // The collection notification comes after the field is set, so a re-read of
                    // SelectedProgramsCollection already sees the new type.
                    OnPropertyChanged("SelectedProgramsCollection");
                    OnPropertyChanged("SelectedProgramType");
                    OnPropertyChanged("SelectedProgramsCount");
                }
            }
        }

        public List<int> SelectedProgramsIsnCollection
        {
            get
            {
                return selectedProgramsIsnCollection;
            }
            set
            {
                // This is a reference comparison: adding to the current list in place raises
                // nothing, so callers must assign a new list to refresh the count and collection.
                if (selectedProgramsIsnCollection != value)
                {
                    selectedProgramsIsnCollection = value;
                    OnPropertyChanged("SelectedProgramsCount");
                    OnPropertyChanged("SelectedProgramsCollection");
                }
            }
        }

        public int SelectedProgramsCount
        {
            get
            {
                // With Selected and three Isns the count is 3, even if some Isns match no program.
                // All uses the total counted in the constructor, and None gives 0.
                if (SelectedProgramType == ProgramType.Selected)
                {
                    return SelectedProgramsIsnCollection.Count;
                }
                if (SelectedProgramType == ProgramType.All)
                {
                    return allWebClientProgramsCount;
                }
                return 0;
            }
        }

        public List<Folder> FolderItems
        {
            get
            {
                if (folderItems == null)
                {
                    folderItems = new List<Folder>();
                    foreach (Folder item in ((RepositoryBase)ProjectManager.Instance.MainComponent.GetElementManager(DllObjectType.Programs, createIfNeeded: true)).FolderCollection)
                    {
                        folderItems.Add(item);
                    }
                }
                return folderItems;
            }
        }

        public RouteTypeInfo RouteItem { get; set; }

        public List<RouteTypeInfo> RouteItems
        {
            get
            {
                // RouteItems below returns this just-assigned field, so the self-reference does
                // not recurse.
                if (routeItems == null)
                {
                    routeItems = new List<RouteTypeInfo>();
                    // The two fixed entries use ids -1 and -2 and always come first, ahead of any
                    // folder entries.
                    RouteItems.Add(new RouteTypeInfo
                    {
                        Id = -1,
                        Desc = Resources.All_s
                    });
                    RouteItems.Add(new RouteTypeInfo
                    {
                        Id = -2,
                        Desc = Resources.Main_s
                    });
                    foreach (Folder item in ((RepositoryBase)ProjectManager.Instance.MainComponent.GetElementManager(DllObjectType.Programs, createIfNeeded: true)).FolderCollection)
                    {
                        // Only folders that are web modules and also load on demand become route
                        // targets.
                        if (item.IsWebModule && item.LoadOnDemand)
                        {
                            routeItems.Add(new RouteTypeInfo
                            {
                                Id = item.Isn,
                                Desc = item.Name
                            });
                        }
                    }
                }
                return routeItems;
            }
        }

        public Folder SelectedFolder { get; set; }

        public bool IsGenerateComponent
        {
            get
            {
                // None or an empty choice gives false. Otherwise the result is true unless the
                // count equals WebCommonUtil.SelectedOpenTitleNoProgramCount.
                if (SelectedProgramType != ProgramType.None && SelectedProgramsCount != 0)
                {
                    return SelectedProgramsCount != WebCommonUtils.WebCommonUtil.SelectedOpenTitleNoProgramCount;
                }
                return false;
            }
        }

        public GenerateWebApplicationViewModel()
        {
            // The total is taken once here, so the count for All does not follow later project
            // changes.
            allWebClientProgramsCount = WebCommonUtils.WebCommonUtil.GetAllWebclientProgramsISNs().Count;
            SelectedProgramsIsnCollection = new List<int>();
            // This must exist before any read of SelectedProgramsCollection, since the getter
            // clears it without a null check.
            selectedProgramsCollection = new ObservableCollection<SelectedWebClientPrograms>();
            // Defaults to index 0, the fixed All entry with id -1.
            RouteItem = RouteItems[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // With no subscribers nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, eventArgs);
            }
        }
    }
}
