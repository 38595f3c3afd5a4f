/*
 * Enumerates process kinds with explicit numbers, so the stored values stay fixed; Undefined (0)
 * is the default.
 */
namespace UiPath.Models;

public enum ProcessType
{
    Undefined = 0,
    Process = 1,
    ProcessOrchestration = 2,
    WebApp = 3,
    Agent = 4,
    TestAutomationProcess = 5,
    Api = 6,
    MCPServer = 7,
    BusinessRules = 8,
    CaseManagement = 9,
    Flow = 10,
    Function = 11,
}
