using System.Windows.Forms;

namespace DorneTra.Groups
{
    // A dialog of the group page: shown modally, then on OK it writes its values to the selected groups.
    public interface IGroupDialog
    {
        DialogResult ShowModal();

        void UpdateDataSource();
    }
}
