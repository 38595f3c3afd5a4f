/*
 * Declares asynchronous Excel add-in register, repair and remove operations plus an Office repair.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IToolsService
    {
        Task RegisterExcelAddIn();
        Task RepairExcelAddIn();
        Task RemoveExcelAddIn();
        Task RunOfficeRepair();
    }
}
