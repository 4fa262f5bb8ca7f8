/*
 * Lists three named choices, Avaradge, Last and Sum, with no behaviour attached here.
 */
namespace Skeleton.Controls
{
    public enum GrapFunctionValues {
        Avaradge,
        Last,
        Sum
    }
}
