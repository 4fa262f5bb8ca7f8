/*
 * A dialog holding an error message and its details, which are copied from a SkeletonError when
 * one is given.
 */
using Skeleton.Contracts;

namespace Skeleton.Dialogs {
    /// <summary>
    /// Chybový dialog
    /// </summary>
    public sealed class ErrorDialog : DialogBase {
        public ErrorDialog() {
        }
        /// <summary>
        /// Copies both texts once; later changes to the error do not reach the dialog.
        /// </summary>
        public ErrorDialog(SkeletonError error) : this() {
            Message = error.Message;
            Details = error.DetailedMessage;
        }
        /// <summary>
        /// Detaily
        /// </summary>
        public string Details { get; set; }
    }
}
