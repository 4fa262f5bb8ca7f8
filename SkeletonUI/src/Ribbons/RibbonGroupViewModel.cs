/*
 * A ribbon group: a ribbon control that also owns an observable collection of button view models.
 */
using System.Collections.ObjectModel;

namespace Skeleton.Ribbons
{
    public class RibbonGroupViewModel: RibbonControlViewModel
    {
        private ObservableCollection<RibbonButtonViewModel> _buttons;

        public RibbonGroupViewModel()
        {
        }

        /// <summary>
        /// Created on first read and never replaced, so callers add buttons to this same instance.
        /// </summary>
        public ObservableCollection<RibbonButtonViewModel> Buttons
        {
            get
            {
                if (_buttons == null)
                {
                    _buttons = new ObservableCollection<RibbonButtonViewModel>();
                }
                return _buttons;
            }
        }
    }
}
