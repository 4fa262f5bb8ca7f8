/*
 * View model of one ribbon tab: its identifier, header, selection flag and the groups that
 * MainFrameWorkspace fills while building the user environment.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Skeleton.Workspaces;

namespace Skeleton.Ribbons
{
    public class RibbonTabViewModel : WorkspaceBase
    {
        private Guid _id;
        private ObservableCollection<RibbonGroupViewModel> _groups;
        private string _header;
        private bool _isSelected;

        public RibbonTabViewModel() {
        }

        #region Properties

        public Guid Id
        {
            get { return _id; }
            set
            {
                // Setting an equal value returns early, so no change notification is raised.
                if (value == _id)
                {
                    return;
                }
                _id = value;
                // The running setter's method, set_Id here, is passed to OnPropertyChanged instead
                // of a property name string.
                OnPropertyChanged(MethodInfo.GetCurrentMethod());
            }
        }

        public string Header
        {
            get { return _header; }
            set
            {
                if (value == _header)
                {
                    return;
                }
                _header = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod());
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value == _isSelected)
                {
                    return;
                }
                _isSelected = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod());
            }
        }

        public ObservableCollection<RibbonGroupViewModel> Groups
        {
            get
            {
                // Groups has no setter. The lazily made collection is the only one, and it is
                // filled by adding to it.
                if (_groups == null)
                {
                    _groups = new ObservableCollection<RibbonGroupViewModel>();
                }
                return _groups;
            }
        }

        #endregion Properties
    }
}
