/*
 * Concrete ribbon button view model that adds nothing to the shared ribbon control properties.
 */
namespace Skeleton.Ribbons
{
    public sealed class RibbonButtonViewModel : RibbonControlViewModel
    {
        public RibbonButtonViewModel() : base(){
        }
    }
}
