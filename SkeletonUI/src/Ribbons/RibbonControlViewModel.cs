/*
 * Holds the bindable display state of one ribbon control: its id, label, large and small images,
 * tooltip header and footer texts and images, command and key tip. Every property uses the same
 * pattern. The getter returns a backing field. The setter returns early when the new value equals
 * the stored one; otherwise it stores the value and raises a change notification through the
 * WorkspaceBase base class. Ribbon group and button view models derive from it and share this set
 * of properties.
 */
using System;
using Skeleton.Workspaces;
using System.Windows.Input;

namespace Skeleton.Ribbons
{
    /// <summary>
    /// Derives from WorkspaceBase, which supplies the OnPropertyChanged overload taking a
    /// MethodBase that every setter below calls.
    /// </summary>
    public class RibbonControlViewModel: WorkspaceBase
    {
        /// <summary>
        /// Every string, Uri and command field stays null until its setter assigns it.
        /// </summary>
        private Guid _id;
        private string _label;
        private Uri _largeImage;
        private Uri _smallImage;
        private string _toolTipTitle;
        private string _toolTipDescription;
        private Uri _toolTipImage;
        private string _toolTipFooterTitle;
        private string _toolTipFooterDescription;
        private Uri _toolTipFooterImage;
        private ICommand _command;
        private string _keyTip;

        public RibbonControlViewModel()
        {
        }

        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (value == _id) return;
                _id = value;
                // GetCurrentMethod yields this setter's accessor method, named set_Id, so the
                // notification identifies the property without a literal name string.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                // String == compares contents, so assigning an equal label held in a different
                // string instance raises no notification; null equals only null.
                if (value == _label) return;
                _label = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public Uri LargeImage
        {
            get
            {
                return _largeImage;
            }
            set
            {
                // Uri's == operator compares by value rather than by reference, so assigning an
                // equivalent, freshly parsed Uri raises no notification.
                if (value == _largeImage) return;
                _largeImage = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public Uri SmallImage
        {
            get
            {
                return _smallImage;
            }
            set
            {
                if (value == _smallImage) return;
                _smallImage = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public string ToolTipTitle
        {
            get
            {
                return _toolTipTitle;
            }
            set
            {
                if (value == _toolTipTitle) return;
                _toolTipTitle = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public string ToolTipDescription
        {
            get
            {
                return _toolTipDescription;
            }
            set
            {
                if (value == _toolTipDescription) return;
                _toolTipDescription = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public Uri ToolTipImage
        {
            get
            {
                return _toolTipImage;
            }
            set
            {
                if (value == _toolTipImage) return;
                _toolTipImage = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public string ToolTipFooterTitle
        {
            get
            {
                return _toolTipFooterTitle;
            }
            set
            {
                if (value == _toolTipFooterTitle) return;
                _toolTipFooterTitle = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public string ToolTipFooterDescription
        {
            get
            {
                return _toolTipFooterDescription;
            }
            set
            {
                if (value == _toolTipFooterDescription) return;
                _toolTipFooterDescription = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public Uri ToolTipFooterImage
        {
            get
            {
                return _toolTipFooterImage;
            }
            set
            {
                if (value == _toolTipFooterImage) return;
                _toolTipFooterImage = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public ICommand Command
        {
            get
            {
                return _command;
            }
            set
            {
                // ICommand is an interface, so == compares references here: any new command object
                // replaces the old one and notifies, even if it behaves the same.
                if (value == _command) return;
                _command = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        public string KeyTip
        {
            get
            {
                return _keyTip;
            }
            set
            {
                if (value == _keyTip) return;
                _keyTip = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod());
            }
        }
    }
}
