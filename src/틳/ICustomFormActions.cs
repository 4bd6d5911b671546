using System.Windows.Forms;

namespace 틳
{
    /// <summary>
    /// A dialog of a page: shown modally, then on OK it writes its values to the selected objects.
    /// </summary>
    public interface ICustomFormActions
    {
        DialogResult ShowCustomDialog();

        void UpdateDataSource();
    }
}
