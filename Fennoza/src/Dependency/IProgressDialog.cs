/*
 * Resolved through DependencyService to show and hide a progress dialog.
 */
namespace Fennoza.Dependency
{
    public interface IProgressDialog
    {
        void ProgressDialogShow();

        void ProgressDialogHide();
    }
}
